// A plain stand-in for TextMeshPro's text components and NaughtyAttributes' inspector button,
// written for this project.
namespace TMPro
{
    public class TMP_Text : UnityEngine.Behaviour
    {
        public string text;
        public float alpha = 1;

        /// <summary>Keeps the alpha it fades to; there is nothing to draw.</summary>
        public void CrossFadeAlpha(float alpha, float duration, bool ignoreTimeScale)
        {
            this.alpha = alpha;
        }
    }

    public class TextMeshProUGUI : TMP_Text
    {
    }

    public class TextMeshPro : TMP_Text
    {
    }
}

namespace NaughtyAttributes
{
    /// <summary>Puts a method on a button in the editor; it does nothing off the editor.</summary>
    public class ButtonAttribute : System.Attribute
    {
    }
}
