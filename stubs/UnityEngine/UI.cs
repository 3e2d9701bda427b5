// Stand-in for the Unity engine's UnityEngine.UI (Text, Image, Button, InputField, Canvas) and UnityEngine.Events.
using System;
using System.Collections.Generic;

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    public abstract class UnityEventBase
    {
        internal List<Delegate> listeners = new List<Delegate>();

        /// <summary>The listeners, as the inspector shows them.</summary>
        public IEnumerable<Delegate> Listeners() { return listeners.ToArray(); }

        /// <summary>
        /// Copies every listener, AddListener ones included, and rebinds any whose target is a key
        /// of map to its mapped object, whereas a Unity Instantiate copies only persistent
        /// listeners.
        /// </summary>
        internal UnityEventBase CloneWith(Dictionary<Object, Object> map)
        {
            var copy = (UnityEventBase)Activator.CreateInstance(GetType(), true);
            foreach (var l in listeners)
                copy.listeners.Add(l.Target is Object o && map.TryGetValue(o, out var mapped)
                    ? Delegate.CreateDelegate(l.GetType(), mapped, l.Method) : l);
            return copy;
        }
    }

    public class UnityEvent : UnityEventBase
    {
        public void AddListener(UnityAction call) { listeners.Add(call); }
        public void RemoveListener(UnityAction call) { listeners.Remove(call); }

        public void Invoke()
        {
            foreach (UnityAction l in listeners.ToArray()) l();
        }
    }
}

namespace UnityEngine.UI
{
    public class Text : Behaviour
    {
        public string text;
        public Color color = Color.white;
    }

    public class Image : Behaviour
    {
        public Sprite sprite;
    }

    public class Button : Behaviour
    {
        public class ButtonClickedEvent : Events.UnityEvent
        {
        }

        public ButtonClickedEvent onClick = new ButtonClickedEvent();
    }

    public class InputField : Behaviour
    {
        public string text = string.Empty;
    }
}

namespace UnityEngine
{
    public class Canvas : Behaviour
    {
    }
}
