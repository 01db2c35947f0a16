// Stand-in for UnityEngine.SceneManagement.Scene (Unity engine): the active scene's name and root objects.
using System.Collections.Generic;

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        readonly string m_name;

        internal Scene(string name)
        {
            m_name = name;
        }

        public string name
        {
            get { return m_name; }
        }

        public GameObject[] GetRootGameObjects()
        {
            var roots = new List<GameObject>();
            foreach (GameObject go in EngineHost.s_objects)
            {
                if (!go.m_destroyed && go.transform.m_parent == null && !go.m_dontDestroy)
                    roots.Add(go);
            }
            return roots.ToArray();
        }
    }
}
