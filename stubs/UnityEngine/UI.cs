// A plain stand-in for the Unity engine's UI and audio: only the members that the game's scripts,
// the example and the tests call. Sprites and sounds are blank: nothing is drawn or heard.
namespace UnityEngine
{
    public sealed class Sprite : Object
    {
    }

    public sealed class AudioSource : Component
    {
        public float volume = 1f;

        public bool isPlaying { get; private set; }

        public void Play()
        {
            isPlaying = true;
        }
    }
}

namespace UnityEngine.UI
{
    public sealed class Text : Component
    {
        public string text;
    }

    public sealed class Image : Component
    {
        public Sprite overrideSprite;
    }

    public sealed class Button : Component
    {
        public Image image;
    }

    public sealed class Slider : Component
    {
        float current;

        /// <summary>
        /// Kept within the default range, 0 to 1.
        /// </summary>
        public float value
        {
            get => current;
            set => current = Mathf.Clamp(value, 0f, 1f);
        }
    }
}
