// Stand-in for Unity's UI package (UnityEngine.UI and UnityEngine.Events): canvas, images, texts and
// buttons whose click runs their listeners.
using System;
using System.Collections.Generic;

namespace UnityEngine {
    public class Canvas : Behaviour {
        public string sortingLayerName;
    }
}

namespace UnityEngine.Events {
    public class UnityEvent {
        readonly List<Action> listeners = new List<Action>();

        public void AddListener(Action call) => listeners.Add(call);
        public void Invoke() => listeners.ForEach(l => l());
    }
}

namespace UnityEngine.UI {
    public class Graphic : Behaviour {
        public RectTransform rectTransform => (RectTransform) transform;
    }

    public class Image : Graphic {
        public Sprite sprite;
    }

    public class Text : Graphic {
        public string text = "";
    }

    public class Button : Behaviour {
        public bool interactable = true;
        public ButtonClickedEvent onClick = new ButtonClickedEvent();

        public class ButtonClickedEvent : Events.UnityEvent {
        }
    }
}
