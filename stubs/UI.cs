// Stand-in for Unity's UI (UnityEngine.UI Image, Text, Button; UnityEngine.Events) and for its ads
// service (UnityEngine.Advertisements), which is not rebuilt: one empty type lets the namespace resolve.
using UnityEngine.Events;

namespace UnityEngine.UI
{
    public class Image : MonoBehaviour
    {
        public Sprite sprite;
        public Color color = new Color(1f, 1f, 1f);
        public float fillAmount = 1f;
    }

    public class Text : MonoBehaviour
    {
        public string text;
        public Color color;
    }

    public class Button : MonoBehaviour
    {
        public UnityEvent onClick = new UnityEvent();
    }
}

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    public class UnityEvent
    {
        UnityAction calls;

        public void AddListener(UnityAction call)
        {
            calls += call;
        }

        public void Invoke()
        {
            calls?.Invoke();
        }
    }
}

namespace UnityEngine.Advertisements
{
    public static class Advertisement
    {
    }
}
