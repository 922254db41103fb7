// Stand-in for the engine's UI components, written from src/'s calls.
using System;
using System.Collections.Generic;

namespace UnityEngine.UI
{
    public class Graphic : Behaviour
    {
        public Color color = Color.white;
    }

    public class Image : Graphic
    {
        public Sprite sprite;
    }

    public class Text : Graphic { }

    public class Button : Behaviour
    {
        public ButtonClickedEvent onClick = new ButtonClickedEvent();

        public class ButtonClickedEvent
        {
            readonly List<Action> m_Listeners = new List<Action>();

            public void AddListener(Action call) => m_Listeners.Add(call);

            /// <summary>
            /// Calls only AddListener callbacks; Unity's event also calls listeners set in the
            /// Inspector.
            /// </summary>
            public void Invoke() => m_Listeners.ForEach(l => l());
        }
    }
}
