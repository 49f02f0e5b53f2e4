// A plain stand-in for the Unity engine, not Unity itself: the UI components, the event trigger
// through which the host delivers pointer events, and UnityEvent. Nothing is drawn.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.Events;

namespace UnityEngine.UI
{
    public class Image : Behaviour
    {
        public Sprite sprite;
        public Color color = Color.white;
        public Material material;
    }

    public class Text : Behaviour
    {
        public string text = "";
    }

    public class Slider : Behaviour
    {
        public float value;
        public bool interactable = true;
        public UnityEvent<float> onValueChanged = new UnityEvent<float>();
    }

    public class BaseMeshEffect : Behaviour
    {
    }
}

namespace UnityEngine.EventSystems
{
    public enum EventTriggerType
    {
        PointerDown,
        PointerUp,
        PointerClick,
        Drag,
        EndDrag
    }

    public class EventTrigger : Behaviour
    {
        public class Entry
        {
            public EventTriggerType eventID;
            public UnityEvent callback = new UnityEvent();
        }

        public List<Entry> triggers = new List<Entry>();

        /// <summary>
        /// Delivers one pointer event to the entries of that type; a disabled or destroyed trigger,
        /// or one on an inactive object, gets none.
        /// </summary>
        public void Deliver(EventTriggerType eventID)
        {
            if (!enabled || destroyed || !gameObject.activeInHierarchy)
            {
                return;
            }
            foreach (Entry entry in triggers.Where(e => e.eventID == eventID).ToArray())
            {
                entry.callback.Invoke();
            }
        }

        internal override void Remap(Dictionary<object, object> map)
        {
            triggers = triggers.Select(e => new Entry { eventID = e.eventID, callback = (UnityEvent)e.callback.Copy(map) }).ToList();
        }
    }
}

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    public delegate void UnityAction<T0>(T0 arg0);

    public abstract class UnityEventBase
    {
        /// <summary>A copy whose listeners on copied objects call the copies instead.</summary>
        internal abstract UnityEventBase Copy(Dictionary<object, object> map);

        protected static List<D> Rebind<D>(List<D> calls, Dictionary<object, object> map) where D : Delegate
        {
            return calls.Select(d => d.Target != null && map.TryGetValue(d.Target, out object twin) ? (D)Delegate.CreateDelegate(typeof(D), twin, d.Method) : d).ToList();
        }

        /// <summary>A listener's exception is logged and the others still run.</summary>
        protected static void Run(Action call)
        {
            try
            {
                call();
            }
            catch (Exception e)
            {
                Engine.LogException(e);
            }
        }
    }

    public class UnityEvent : UnityEventBase
    {
        List<UnityAction> calls = new List<UnityAction>();

        public void AddListener(UnityAction call) => calls.Add(call);

        public void Invoke()
        {
            foreach (UnityAction call in calls.ToArray())
            {
                Run(() => call());
            }
        }

        internal override UnityEventBase Copy(Dictionary<object, object> map) => new UnityEvent { calls = Rebind(calls, map) };
    }

    public class UnityEvent<T0> : UnityEventBase
    {
        List<UnityAction<T0>> calls = new List<UnityAction<T0>>();

        public void AddListener(UnityAction<T0> call) => calls.Add(call);

        public void Invoke(T0 arg0)
        {
            foreach (UnityAction<T0> call in calls.ToArray())
            {
                Run(() => call(arg0));
            }
        }

        internal override UnityEventBase Copy(Dictionary<object, object> map) => new UnityEvent<T0> { calls = Rebind(calls, map) };
    }
}
