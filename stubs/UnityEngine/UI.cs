// Stands in for the Unity engine's UI (UnityEngine.UI), UnityEvent (UnityEngine.Events) and pointer events (UnityEngine.EventSystems).
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.EventSystems;
using UnityEngine.Events;

namespace UnityEngine.Events
{
	public delegate void UnityAction();
	public delegate void UnityAction<T0>(T0 arg0);

	public abstract class UnityEventBase
	{
		protected List<Delegate> calls = new();
		internal UnityEventBase Clone() { var c = (UnityEventBase)MemberwiseClone(); c.calls = new List<Delegate>(calls); return c; }
		public void RemoveAllListeners() => calls.Clear();
	}

	public class UnityEvent : UnityEventBase
	{
		public void AddListener(UnityAction call) => calls.Add(call);
		/// <summary>
		/// Only the first matching entry is removed, so a listener added twice still fires once;
		/// Unity removes every match.
		/// </summary>
		public void RemoveListener(UnityAction call) => calls.Remove(call);
		public void Invoke() { foreach (UnityAction a in calls.ToArray()) a(); }
	}

	public class UnityEvent<T0> : UnityEventBase
	{
		public void AddListener(UnityAction<T0> call) => calls.Add(call);
		public void RemoveListener(UnityAction<T0> call) => calls.Remove(call);
		public void Invoke(T0 arg0) { foreach (UnityAction<T0> a in calls.ToArray()) a(arg0); }
	}
}

namespace UnityEngine.EventSystems
{
	public class EventSystem : MonoBehaviour { public static EventSystem current { get; set; } }
	public class BaseEventData { public BaseEventData(EventSystem eventSystem) { } }
	public class PointerEventData : BaseEventData { public PointerEventData(EventSystem eventSystem) : base(eventSystem) { } }
	public interface IPointerClickHandler { void OnPointerClick(PointerEventData eventData); }
	public enum EventTriggerType { PointerEnter, PointerExit, PointerDown, PointerUp, PointerClick }

	public class EventTrigger : MonoBehaviour, IPointerClickHandler
	{
		public class TriggerEvent : UnityEvent<BaseEventData> { }
		[Serializable] public class Entry { public EventTriggerType eventID = EventTriggerType.PointerClick; public TriggerEvent callback = new TriggerEvent(); }
		public List<Entry> triggers = new List<Entry>();
		/// <summary>
		/// Only click entries can fire, since this stub handles no other pointer event; Unity's
		/// EventTrigger also dispatches its enter, exit, down and up entries.
		/// </summary>
		public virtual void OnPointerClick(PointerEventData eventData)
		{
			foreach (var e in triggers.ToArray()) if (e.eventID == EventTriggerType.PointerClick) e.callback.Invoke(eventData);
		}
	}
}

namespace UnityEngine.UI
{
	public class Selectable : MonoBehaviour { public bool interactable = true; }

	public class Button : Selectable
	{
		public class ButtonClickedEvent : UnityEvent { }
		public ButtonClickedEvent onClick = new ButtonClickedEvent();
	}

	public class Graphic : MonoBehaviour { public Color color = Color.white; }
	public class Text : Graphic { public string text = ""; }

	public class Image : Graphic
	{
		public enum Type { Simple, Sliced, Tiled, Filled }
		public Sprite sprite;
		public Type type;
		public float fillAmount = 1;
	}

	public class Toggle : Selectable
	{
		public class ToggleEvent : UnityEvent<bool> { }
		public ToggleEvent onValueChanged = new ToggleEvent();
		[SerializeField] bool m_IsOn;
		[SerializeField] ToggleGroup m_Group;
		public ToggleGroup group { get => m_Group; set { m_Group = value; if (m_IsOn && value) value.TurnOthersOff(this); } }
		public bool isOn
		{
			get => m_IsOn;
			set
			{
				if (!value && m_Group && !m_Group.allowSwitchOff && !m_Group.Others(this).Any(t => t.isOn)) return;
				if (m_IsOn == value) return;
				m_IsOn = value;
				if (value && m_Group) m_Group.TurnOthersOff(this);
				onValueChanged.Invoke(value);
			}
		}
	}

	public class ToggleGroup : MonoBehaviour
	{
		public bool allowSwitchOff;
		internal IEnumerable<Toggle> Others(Toggle t) => FindObjectsOfType<Toggle>().Where(x => x.group == this && x != t);
		internal void TurnOthersOff(Toggle t) { foreach (var x in Others(t).ToArray()) if (x.isOn) x.isOn = false; }
	}

	public class InputField : Selectable
	{
		public class SubmitEvent : UnityEvent<string> { }
		public class OnChangeEvent : UnityEvent<string> { }
		public SubmitEvent onEndEdit = new SubmitEvent();
		public OnChangeEvent onValueChanged = new OnChangeEvent();
		[SerializeField] string m_Text = "";
		/// <summary>
		/// Unlike Unity's InputField, this setter applies no character limit, content type or
		/// line-type filtering.
		/// </summary>
		public string text { get => m_Text; set { value ??= ""; if (m_Text == value) return; m_Text = value; onValueChanged.Invoke(value); } }
	}

	public class ScrollRect : MonoBehaviour { public RectTransform content; }
}
