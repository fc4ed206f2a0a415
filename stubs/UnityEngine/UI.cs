// Stand-in for the Unity engine's UI, TextMesh Pro and event system (not their code): the fields
// the scripts set and read, buttons with their click lists, and drag and drop dispatch.
using System;
using System.Collections.Generic;

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    /// <summary>
    /// The click list of a button.
    /// </summary>
    [Serializable]
    public class UnityEvent
    {
        List<UnityAction> _listeners = new List<UnityAction>();

        public void AddListener(UnityAction action)
        {
            _listeners.Add(action);
        }

        public void Invoke()
        {
            foreach (UnityAction action in _listeners.ToArray())
            {
                action();
            }
        }
    }
}

namespace UnityEngine.UI
{
    public class Image : Behaviour
    {
        public Sprite sprite;
        public Color color = Color.white;
        public bool raycastTarget = true;
        float _fillAmount = 1f;

        public float fillAmount
        {
            get { return _fillAmount; }
            set { _fillAmount = Mathf.Clamp(value, 0f, 1f); }
        }

        public void SetNativeSize()
        {
        }
    }

    public class Text : Behaviour
    {
        public string text = "";
    }

    public class Button : Behaviour
    {
        public bool interactable = true;
        public Events.UnityEvent onClick = new Events.UnityEvent();
    }

    public class CanvasGroup : Component
    {
        public bool interactable = true;
    }
}

namespace TMPro
{
    public class TextMeshProUGUI : UnityEngine.Behaviour
    {
        public string text = "";
    }
}

namespace UnityEngine.EventSystems
{
    public interface IEventSystemHandler
    {
    }

    public interface IBeginDragHandler : IEventSystemHandler
    {
        void OnBeginDrag(PointerEventData eventData);
    }

    public interface IDragHandler : IEventSystemHandler
    {
        void OnDrag(PointerEventData eventData);
    }

    public interface IEndDragHandler : IEventSystemHandler
    {
        void OnEndDrag(PointerEventData eventData);
    }

    public interface IDropHandler : IEventSystemHandler
    {
        void OnDrop(PointerEventData eventData);
    }

    public class BaseEventData
    {
    }

    public class PointerEventData : BaseEventData
    {
    }

    public static class ExecuteEvents
    {
        public delegate void EventFunction<T>(T handler, BaseEventData eventData);

        /// <summary>
        /// Calls the handlers of that interface on the object; false when it has none. A handler's
        /// exception is printed and the event goes on, as in the engine.
        /// </summary>
        public static bool Execute<T>(GameObject target, BaseEventData eventData, EventFunction<T> functor) where T : IEventSystemHandler
        {
            T[] handlers = target.GetComponents<T>();
            foreach (T handler in handlers)
            {
                if (!(handler is Behaviour b) || b.isActiveAndEnabled)
                {
                    try
                    {
                        functor(handler, eventData);
                    }
                    catch (System.Exception e)
                    {
                        System.Console.WriteLine("exception: " + e.GetType().Name + " in " + handler.GetType().Name + "." + typeof(T).Name + ": " + e.Message);
                    }
                }
            }
            return handlers.Length > 0;
        }

        /// <summary>
        /// Calls the handlers on the nearest object, up from target through its parents, that has
        /// one, and returns that object.
        /// </summary>
        public static GameObject ExecuteHierarchy<T>(GameObject target, BaseEventData eventData, EventFunction<T> functor) where T : IEventSystemHandler
        {
            for (Transform t = target.transform; t; t = t.parent)
            {
                if (Execute(t.gameObject, eventData, functor))
                {
                    return t.gameObject;
                }
            }
            return null;
        }
    }
}
