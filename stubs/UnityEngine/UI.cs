// Stand-in for the Unity engine (UnityEngine.UI): Text and Image keep what they would show.
namespace UnityEngine.UI {

    public class Text : MonoBehaviour {
        public string text = "";
        public Color color = new Color(1, 1, 1, 1);
        public int fontSize = 14;
    }

    public class Image : MonoBehaviour {
        public Sprite sprite;
        public Color color = new Color(1, 1, 1, 1);

        public RectTransform rectTransform {
            get { return transform as RectTransform; }
        }
    }
}
