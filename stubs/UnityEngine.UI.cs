// Stand-in for the UnityEngine.UI members this game calls; nothing is drawn.
namespace UnityEngine.UI
{
    public class Text : Component
    {
        public string text = string.Empty;
    }

    public class Image : Component
    {
        public Color color = Color.white;
        public Sprite sprite;
        public Sprite overrideSprite;

        public void SetNativeSize() { }
    }
}
