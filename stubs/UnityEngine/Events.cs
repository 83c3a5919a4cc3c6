// Stand-in for the Unity engine: events and the event system's handler calls.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.Events
{
    public delegate void UnityAction();
    public delegate void UnityAction<T0>(T0 arg0);
    public delegate void UnityAction<T0, T1>(T0 arg0, T1 arg1);

    /// <summary>Listeners are called in the order they were added.</summary>
    public abstract class UnityEventBase { }

    public class UnityEvent : UnityEventBase
    {
        readonly List<UnityAction> __listeners = new List<UnityAction>();
        public void AddListener(UnityAction call) { __listeners.Add(call); }
        public void Invoke() { foreach (var l in __listeners.ToArray()) l(); }
    }

    public class UnityEvent<T0> : UnityEventBase
    {
        readonly List<UnityAction<T0>> __listeners = new List<UnityAction<T0>>();
        public void AddListener(UnityAction<T0> call) { __listeners.Add(call); }
        public void Invoke(T0 arg0) { foreach (var l in __listeners.ToArray()) l(arg0); }
    }

    public class UnityEvent<T0, T1> : UnityEventBase
    {
        readonly List<UnityAction<T0, T1>> __listeners = new List<UnityAction<T0, T1>>();
        public void AddListener(UnityAction<T0, T1> call) { __listeners.Add(call); }
        public void RemoveAllListeners() { __listeners.Clear(); }
        public void Invoke(T0 arg0, T1 arg1) { foreach (var l in __listeners.ToArray()) l(arg0, arg1); }
    }
}

namespace UnityEngine.EventSystems
{
    public interface IEventSystemHandler { }
    public interface IPointerClickHandler : IEventSystemHandler { void OnPointerClick(PointerEventData eventData); }
    public interface IBeginDragHandler : IEventSystemHandler { void OnBeginDrag(PointerEventData eventData); }
    public interface IDragHandler : IEventSystemHandler { void OnDrag(PointerEventData eventData); }
    public interface IDropHandler : IEventSystemHandler { void OnDrop(PointerEventData eventData); }

    public class EventSystem : MonoBehaviour
    {
        public static EventSystem current { get; set; }
    }

    public class BaseEventData
    {
        /// <summary>
        /// Ignores the event system, which Unity keeps.
        /// </summary>
        public BaseEventData(EventSystem eventSystem) { }
    }

    public class PointerEventData : BaseEventData
    {
        public PointerEventData(EventSystem eventSystem) : base(eventSystem) { }
    }

    /// <summary>Calls the handlers of a type on an object's active, enabled components.</summary>
    public static class ExecuteEvents
    {
        public delegate void EventFunction<T1>(T1 handler, BaseEventData eventData);

        static List<T> __Handlers<T>(GameObject target)
        {
            if (target == null || !target.activeInHierarchy) return new List<T>();
            return target.components.Where(c => !(c is Behaviour b) || b.enabled).OfType<T>().ToList();
        }

        public static bool CanHandleEvent<T>(GameObject go) where T : IEventSystemHandler { return __Handlers<T>(go).Count > 0; }

        public static bool Execute<T>(GameObject target, BaseEventData eventData, EventFunction<T> functor) where T : IEventSystemHandler
        {
            var handlers = __Handlers<T>(target);
            // A handler that throws stops the rest here, unlike Unity, which logs each exception
            // and goes on.
            foreach (T h in handlers) functor(h, eventData);
            return handlers.Count > 0;
        }

        /// <summary>
        /// Gives null for data of another type, unlike Unity, which throws ArgumentException.
        /// </summary>
        public static T ValidateEventData<T>(BaseEventData data) where T : class { return data as T; }

        public static EventFunction<IPointerClickHandler> pointerClickHandler { get { return (h, d) => h.OnPointerClick(ValidateEventData<PointerEventData>(d)); } }
        public static EventFunction<IBeginDragHandler> beginDragHandler { get { return (h, d) => h.OnBeginDrag(ValidateEventData<PointerEventData>(d)); } }
        public static EventFunction<IDragHandler> dragHandler { get { return (h, d) => h.OnDrag(ValidateEventData<PointerEventData>(d)); } }
        public static EventFunction<IDropHandler> dropHandler { get { return (h, d) => h.OnDrop(ValidateEventData<PointerEventData>(d)); } }
    }
}
