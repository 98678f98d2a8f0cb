// Stand-in for Unity's UI (UnityEngine.UI) and TextMeshPro (TMPro): the fields the game's scripts
// set, each shown on the host's screen.
using UnityEngine;

namespace UnityEngine.UI {
    public class Graphic : Behaviour {
        public Color color = Color.white;
    }

    public class Text : Graphic {
        public string text = "";
        internal override string Describe() => base.Describe() + (text == "" ? "" : " \"" + text + "\"");
    }

    public class Image : Graphic {
        public float fillAmount = 1;
        internal override string Describe() => base.Describe() + (fillAmount < 1 ? " fill " + fillAmount.ToString("0.00") : "");
    }

    /// <summary>
    /// Button here has no onClick event, unlike Unity's, whose onClick listeners run when it is
    /// clicked.
    /// </summary>
    public class Button : Behaviour { }

    public class Slider : Behaviour {
        public float value;
        internal override string Describe() => base.Describe() + " value " + value.ToString("0.00");
    }
}

namespace TMPro {
    public class TMP_Text : Behaviour {
        public string text = "";
        internal override string Describe() => base.Describe() + (text == "" ? "" : " \"" + text + "\"");
    }

    public class TextMeshPro : TMP_Text { }
    public class TextMeshProUGUI : TMP_Text { }
}
