/*
 * Spawns ball or star prefabs as children of this object, then pauses or removes them in bulk
 * through that child list.
 */
using UnityEngine;

public class BallManager : MonoBehaviour {

    public Transform ballPrefab;
    public Transform starPrefab;
	
    void Start()
    {
    }
	
    public void createBall(float ballX, float ballY)
    {
        Transform prefab = ballPrefab;
        // Integer Range(0, 5) returns 0 to 4, so about one spawn in five is a star.
        if (Random.Range(0, 5) == 1)
        {
            prefab = starPrefab;
        }

        Transform ball = GameObject.Instantiate(prefab);
        ball.SetParent(transform);
        ball.position = new Vector3(ballX, ballY, ball.position.z);

    }

    public void SetPauseState(bool pauseState)
    {
        // This overload skips inactive children, so their pause state is left as it was.
        JumpBall[] balls = GetComponentsInChildren<JumpBall>();
        if( balls != null )
        {
            foreach(JumpBall ball in balls)
            {
                ball.pauseState = pauseState;
            }
        }
    }

    public void clearBalls()
    {
        for (int i = transform.childCount - 1; i >= 0; i--)
        {
            GameObject.Destroy(transform.GetChild(i).gameObject);
        }
    }

}
