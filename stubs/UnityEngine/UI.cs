// Stand-in of the Unity engine, not Unity itself: the UI members the game's scripts call, and the
// pointer click that the engine's event system delivers to a button.
using System;
using System.Collections.Generic;
using UnityEngine.EventSystems;

namespace UnityEngine.EventSystems
{
    public interface IPointerClickHandler
    {
        /// <summary>
        /// In this stub the click carries no argument, unlike Unity, which passes a
        /// PointerEventData.
        /// </summary>
        void OnPointerClick();
    }
}

namespace UnityEngine.UI
{
    public class Button : Object, IPointerClickHandler
    {
        public ButtonClickedEvent onClick = new ButtonClickedEvent();
        public bool interactable = true;

        /// <summary>
        /// A click reaches the listeners only while the button is interactable.
        /// </summary>
        public void OnPointerClick()
        {
            // This stub checks only interactable; Unity's Button also ignores clicks while
            // inactive or from other than the left pointer button.
            if (interactable)
            {
                onClick.Invoke();
            }
        }

        public override string ToString()
        {
            return name + " interactable " + interactable;
        }

        public class ButtonClickedEvent
        {
            private readonly List<Action> listeners = new List<Action>();

            public void AddListener(Action call)
            {
                listeners.Add(call);
            }

            public void Invoke()
            {
                foreach (Action call in listeners.ToArray())
                {
                    call();
                }
            }
        }
    }

    public class Text : Object
    {
        public string text = "";

        public override string ToString()
        {
            return name + " text \"" + text + "\"";
        }
    }

    public class Image : Object
    {
        public bool enabled = true;
        public Sprite sprite;
        public Color color = new Color(1f, 1f, 1f);
        public float fillAmount = 1f;
        private RectTransform rect;

        public RectTransform rectTransform
        {
            get { return rect ??= new RectTransform { name = name }; }
        }

        public override string ToString()
        {
            Vector2 size = rectTransform.sizeDelta;
            return name + " enabled " + enabled + " sprite " + (sprite?.name ?? "none") + " fill " + fillAmount
                + " alpha " + color.a + " size " + size.x + "x" + size.y;
        }
    }

    public class RawImage : Object
    {
    }
}
