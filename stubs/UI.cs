/*
 * Stand-in for the Unity engine's UI (UnityEngine.UI): an Image and a Text that only keep what they
 * are given. Not the engine: a plain replacement.
 */
using System;

namespace UnityEngine.UI
{
    public class Image : Behaviour
    {
        float fill = 1f;

        public Color color = Color.white;
        public Sprite sprite;

        public float fillAmount
        {
            get => fill;
            set => fill = Math.Clamp(value, 0f, 1f);
        }
    }

    public class Text : Behaviour
    {
        public string text = "";
    }
}
