// Stand-in for UnityEngine.Camera and Canvas: an orthographic camera whose conversions are plain math from its position,
// orthographicSize, viewport rect and Screen.width/height; a Canvas that keeps its camera.
namespace UnityEngine
{
    public enum CameraClearFlags
    {
        Skybox = 1,
        SolidColor = 2,
        Depth = 3,
        Nothing = 4
    }

    public class Camera : Behaviour
    {
        [SerializeField]
        private float m_OrthographicSize = 5f;
        [SerializeField]
        private Rect m_Rect = new Rect(0f, 0f, 1f, 1f);

        public float nearClipPlane { get; set; } = 0.3f;
        public float farClipPlane { get; set; } = 1000f;
        public CameraClearFlags clearFlags { get; set; } = CameraClearFlags.Skybox;

        public float orthographicSize
        {
            get { return m_OrthographicSize; }
            set { m_OrthographicSize = value; }
        }

        public Rect rect
        {
            get { return m_Rect; }
            set { m_Rect = value; }
        }

        private Rect PixelRect()
        {
            return new Rect(m_Rect.x * Screen.width, m_Rect.y * Screen.height, m_Rect.width * Screen.width,
                m_Rect.height * Screen.height);
        }

        /// <summary>
        /// The camera is always treated as orthographic and unrotated, so the transform's rotation
        /// is ignored. Unity converts through the camera's full projection and rotation.
        /// </summary>
        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            var pixels = PixelRect();
            float halfHeight = m_OrthographicSize;
            float halfWidth = halfHeight * pixels.width / pixels.height;
            var origin = transform.position;
            float x = ((position.x - pixels.x) / pixels.width * 2f - 1f) * halfWidth;
            float y = ((position.y - pixels.y) / pixels.height * 2f - 1f) * halfHeight;
            return new Vector3(origin.x + x, origin.y + y, origin.z + position.z);
        }

        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            var pixels = PixelRect();
            float halfHeight = m_OrthographicSize;
            float halfWidth = halfHeight * pixels.width / pixels.height;
            var origin = transform.position;
            float x = pixels.x + ((position.x - origin.x) / halfWidth + 1f) * 0.5f * pixels.width;
            float y = pixels.y + ((position.y - origin.y) / halfHeight + 1f) * 0.5f * pixels.height;
            return new Vector3(x, y, position.z - origin.z);
        }
    }

    public class Canvas : Behaviour
    {
        public Camera worldCamera { get; set; }
    }
}
