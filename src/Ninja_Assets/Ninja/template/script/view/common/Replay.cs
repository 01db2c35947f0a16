using UnityEngine;

public class Replay : MonoBehaviour {

    public UIController uiController;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
    /// <summary>
    /// Needs a collider on this object for OnMouseDown to be called.
    /// </summary>
    void OnMouseDown() {
        uiController.replay();
    }
}
