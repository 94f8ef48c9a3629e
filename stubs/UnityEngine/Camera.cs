// Stand-in for UnityEngine.Camera: an orthographic camera that maps screen pixels to the world.
namespace UnityEngine
{
    public class Camera : Component
    {
        public float orthographicSize = 5;

        /// <summary>The first active camera tagged "MainCamera".</summary>
        public static Camera main
        {
            get
            {
                foreach (GameObject g in Engine.objects)
                {
                    Camera c = g.GetComponent<Camera>();
                    if (c != null && g.tag == "MainCamera" && g.activeInHierarchy)
                    {
                        return c;
                    }
                }
                return null;
            }
        }

        float UnitsPerPixel
        {
            get { return orthographicSize * 2 / Screen.height; }
        }

        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            Vector3 centre = transform.position;
            return new Vector3(centre.x + (position.x - Screen.width / 2f) * UnitsPerPixel, centre.y + (position.y - Screen.height / 2f) * UnitsPerPixel, position.z);
        }

        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            Vector3 centre = transform.position;
            // The z here is always 0, unlike Unity, which gives the point's distance from the
            // camera; the camera's rotation is ignored as well.
            return new Vector3((position.x - centre.x) / UnitsPerPixel + Screen.width / 2f, (position.y - centre.y) / UnitsPerPixel + Screen.height / 2f, 0);
        }
    }
}
