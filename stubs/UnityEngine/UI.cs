// A stand-in for the Unity engine's UI, not the engine itself: the components that the game's
// scripts set, and a button whose click the start invokes.
using System;

namespace UnityEngine.UI
{
    public class Text : Behaviour
    {
        public string text;
    }

    public class Image : Behaviour
    {
        public Sprite sprite;
        public Color color;
    }

    public class Button : Behaviour
    {
        public Action onClick;
    }
}
