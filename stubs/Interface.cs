// Stand-in for Unity, not Unity: the UI controls and texts the scripts set, and the two imported
// namespaces from which nothing is called.
namespace UnityEngine.UI
{
    public class Slider : Component
    {
        public float value;
        public override string Estado => $"slider {value:0.###}";
    }

    public class Toggle : Component
    {
    }
}

namespace TMPro
{
    using UnityEngine;

    public enum TextAlignmentOptions
    {
        Left,
        Right
    }

    public class TextMeshProUGUI : Component
    {
        string texto = "";
        public TextAlignmentOptions alignment;

        public string text
        {
            get => texto;
            set
            {
                if (value != texto) Mundo.Escreve($"{gameObject.name}: \"{value}\"");
                texto = value;
            }
        }

        public override string Estado => $"texto ({alignment}) \"{texto}\"";
    }

    public class TMP_Dropdown : Component
    {
        public int value;
        public override string Estado => $"dropdown {value}";
    }
}

namespace UnityEngine.Events
{
}

namespace Unity.Cinemachine
{
}
