// Stand-in for UnityEngine.UI.Image: sprite, colour and a fill clamped to 0..1; draws nothing.
using System;

namespace UnityEngine.UI
{
    public class Image : Component
    {
        float fill = 1;
        public Sprite sprite;
        public Color color = Color.white;

        public float fillAmount
        {
            get { return fill; }
            set { fill = Math.Clamp(value, 0f, 1f); }
        }
    }
}
