// Stand-in for UnityEngine.Color.
namespace UnityEngine
{
    public struct Color
    {
        public float r, g, b, a;

        public Color(float r, float g, float b, float a)
        {
            this.r = r;
            this.g = g;
            this.b = b;
            this.a = a;
        }

        public static Color white
        {
            get { return new Color(1, 1, 1, 1); }
        }

        public static Color gray
        {
            get { return new Color(0.5f, 0.5f, 0.5f, 1); }
        }

        public override string ToString()
        {
            // This gives a name or three parts, unlike Unity's RGBA text with alpha.
            return r == 1 && g == 1 && b == 1 ? "white" : r == 0.5f && g == 0.5f && b == 0.5f ? "gray" : "(" + r + ", " + g + ", " + b + ")";
        }
    }
}
