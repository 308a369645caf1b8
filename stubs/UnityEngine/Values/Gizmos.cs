// Stand-in for UnityEngine.Gizmos and RenderSettings: editor drawing draws nothing; the ambient light is kept.
namespace UnityEngine
{
    public static class Gizmos
    {
        public static Color color { get; set; }

        public static void DrawLine(Vector3 from, Vector3 to)
        {
        }

        public static void DrawWireSphere(Vector3 center, float radius)
        {
        }
    }

    public static class RenderSettings
    {
        public static Color ambientLight { get; set; }
    }
}
