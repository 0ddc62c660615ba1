// Stand-in for UnityEngine's Camera (the engine cannot be had): orthographic and perspective projection from the camera's transform.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Camera : Behaviour
    {
        // Unity's defaults for a new camera.
        public bool orthographic = false;
        public float orthographicSize = 5f;
        public float fieldOfView = 60f;
        public float nearClipPlane = 0.3f;
        public float farClipPlane = 1000f;
        public float depth = 0f;
        public int cullingMask = -1;
        public RenderTexture targetTexture;
        public Color backgroundColor = new Color(0.192f, 0.302f, 0.475f, 0.02f);

        // The first enabled camera on an active object tagged MainCamera.
        public static Camera main
        {
            get
            {
                foreach (Camera cam in Enabled())
                    if (cam.gameObject.tag == "MainCamera")
                        return cam;
                return null;
            }
        }

        internal static List<Camera> Enabled()
        {
            var list = new List<Camera>();
            foreach (Object o in FindObjectsOfType(typeof(Camera)))
            {
                var cam = (Camera)o;
                if (cam != null && cam.enabled && cam.gameObject.activeInHierarchy)
                    list.Add(cam);
            }
            return list;
        }

        public float pixelWidth
        {
            get { return Screen.width; }
        }

        public float pixelHeight
        {
            get { return Screen.height; }
        }

        public float aspect
        {
            get { return pixelWidth / pixelHeight; }
        }

        // Half the view's height at the given distance in front of the camera.
        private float HalfHeight(float distance)
        {
            if (orthographic)
                return orthographicSize;
            return distance * (float)Math.Tan(fieldOfView * Math.PI / 360.0);
        }

        // Screen pixels and z = distance in front of the camera, to world space.
        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            float h = HalfHeight(position.z);
            var local = new Vector3(
                (position.x / pixelWidth * 2f - 1f) * h * aspect,
                (position.y / pixelHeight * 2f - 1f) * h,
                position.z);
            return transform.position + transform.rotation * local;
        }

        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            Vector3 local = Quaternion.Inverse(transform.rotation) * (position - transform.position);
            float h = HalfHeight(local.z);
            return new Vector3(
                (local.x / (h * aspect) + 1f) * 0.5f * pixelWidth,
                (local.y / h + 1f) * 0.5f * pixelHeight,
                local.z);
        }

        // From the near plane: along the view for orthographic, away from the eye for perspective.
        public Ray ScreenPointToRay(Vector3 position)
        {
            Vector3 origin = ScreenToWorldPoint(new Vector3(position.x, position.y, nearClipPlane));
            Vector3 direction = orthographic
                ? transform.rotation * Vector3.forward
                : origin - transform.position;
            return new Ray(origin, direction);
        }
    }
}
