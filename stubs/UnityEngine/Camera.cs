// Stand-in for UnityEngine's Camera (Unity 4): Camera.main and WorldToViewportPoint for a perspective
// camera (field of view 60, aspect Screen.width / Screen.height).
using System;

namespace UnityEngine
{
    public class Camera : Behaviour
    {
        public float fieldOfView = 60f;

        public float aspect { get { return (float)Screen.width / Screen.height; } }

        /// <summary>The first enabled camera on an active object tagged "MainCamera".</summary>
        public static Camera main
        {
            get
            {
                foreach (Camera c in Engine.s_cameras)
                {
                    if (!c.m_destroyed && c.m_enabled && c.m_gameObject.tag == "MainCamera" && c.m_gameObject.activeInHierarchy)
                    {
                        return c;
                    }
                }
                return null;
            }
        }

        /// <summary>(0,0) bottom left to (1,1) top right; z is the distance along the camera's forward.</summary>
        public Vector3 WorldToViewportPoint(Vector3 position)
        {
            Vector3 p = Quaternion.Inverse(transform.rotation) * (position - transform.position);
            float tan = (float)Math.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad);
            return new Vector3(p.x / (p.z * tan * aspect) * 0.5f + 0.5f, p.y / (p.z * tan) * 0.5f + 0.5f, p.z);
        }
    }
}
