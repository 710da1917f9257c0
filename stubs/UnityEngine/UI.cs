// Stands in for the Unity engine: the two UI components the game's scripts set.
namespace UnityEngine.UI
{
    public sealed class Text : Component
    {
        public string text { get; set; }
    }

    public sealed class Image : Component
    {
        public float fillAmount { get; set; } = 1;
    }
}
