// Stand-in for Unity's UI components that the game's code and the host use.
using System;
using System.Collections.Generic;

namespace UnityEngine.UI
{
    [RequireComponent(typeof(RectTransform))]
    public class Graphic : Behaviour
    {
        public Color color { get; set; } = new Color(1, 1, 1);
    }

    public class Text : Graphic
    {
        public string text { get; set; } = "";
        public int fontSize { get; set; } = 14;

        internal override string Shows() => Engine.Format($" text \"{text.Replace("\n", "\\n")}\" alpha {color.a:0.00}");
    }

    public class Image : Graphic
    {
        public float fillAmount { get; set; } = 1;

        internal override string Shows() => Engine.Format($" image alpha {color.a:0.00} fill {fillAmount:0.00}");
    }

    /// <summary>
    /// Unity's Button invokes onClick when clicked; this stub takes no input, so only calling
    /// Invoke runs it.
    /// </summary>
    public class Button : Behaviour
    {
        public ButtonClickedEvent onClick { get; set; } = new ButtonClickedEvent();

        public class ButtonClickedEvent
        {
            readonly List<Action> calls = new List<Action>();

            public void AddListener(Action call) => calls.Add(call);
            public void Invoke() => calls.ForEach(call => call());
        }
    }
}
