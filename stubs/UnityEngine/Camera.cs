// Stand-in for UnityEngine.Camera (Unity engine): an orthographic camera of size 5 converting between screen pixels and world units; it renders nothing.
namespace UnityEngine
{
    public sealed class Camera : Behaviour
    {
        public float orthographicSize { get; set; } = 5f;

        public float depth { get; set; }

        public static Camera main
        {
            get
            {
                // The first enabled camera on an active object is returned here, with no check of
                // the MainCamera tag that Unity requires.
                foreach (Component c in EngineHost.s_components)
                {
                    Camera camera = c as Camera;
                    if (camera != null && !camera.m_destroyed && camera.enabled && camera.gameObject.activeInHierarchy)
                        return camera;
                }
                return null;
            }
        }

        float unitsPerPixel
        {
            get { return orthographicSize * 2f / Screen.height; }
        }

        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            var local = new Vector3((position.x - Screen.width * 0.5f) * unitsPerPixel, (position.y - Screen.height * 0.5f) * unitsPerPixel, position.z);
            return transform.position + transform.rotation * local;
        }

        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            Vector3 local = Quaternion.Inverse(transform.rotation) * (position - transform.position);
            return new Vector3(local.x / unitsPerPixel + Screen.width * 0.5f, local.y / unitsPerPixel + Screen.height * 0.5f, local.z);
        }
    }
}
