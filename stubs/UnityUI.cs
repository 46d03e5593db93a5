// Stand-in for Unity's UI (UnityEngine.UI, UnityEngine.EventSystems, UnityEngine.Events) and
// TextMeshPro (TMPro): the components hold their state and fire their events; nothing is drawn.
using System;
using System.Collections.Generic;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.Events
{
	public delegate void UnityAction();
	public delegate void UnityAction<T0>(T0 arg0);
	public delegate void UnityAction<T0, T1>(T0 arg0, T1 arg1);
	public delegate void UnityAction<T0, T1, T2>(T0 arg0, T1 arg1, T2 arg2);

	public class UnityEvent
	{
		readonly List<UnityAction> mCalls = new List<UnityAction>();
		public void AddListener(UnityAction call) { mCalls.Add(call); }
		public void RemoveListener(UnityAction call) { mCalls.Remove(call); }
		public void RemoveAllListeners() { mCalls.Clear(); }
		public void Invoke() { foreach (var c in mCalls.ToArray()) c(); }
	}

	public class UnityEvent<T0>
	{
		readonly List<UnityAction<T0>> mCalls = new List<UnityAction<T0>>();
		public void AddListener(UnityAction<T0> call) { mCalls.Add(call); }
		public void RemoveListener(UnityAction<T0> call) { mCalls.Remove(call); }
		public void RemoveAllListeners() { mCalls.Clear(); }
		public void Invoke(T0 arg0) { foreach (var c in mCalls.ToArray()) c(arg0); }
	}
}

namespace UnityEngine.EventSystems
{
	public class BaseEventData { }

	public class PointerEventData : BaseEventData
	{
		public enum InputButton { Left = 0, Right = 1, Middle = 2 }
		public InputButton button;
		public Vector2 position;
		public PointerEventData(EventSystem eventSystem = null) { }
	}

	public class EventSystem : MonoBehaviour { }

	public interface IEventSystemHandler { }
	public interface IPointerClickHandler : IEventSystemHandler { void OnPointerClick(PointerEventData eventData); }
	public interface IPointerEnterHandler : IEventSystemHandler { void OnPointerEnter(PointerEventData eventData); }
	public interface IPointerExitHandler : IEventSystemHandler { void OnPointerExit(PointerEventData eventData); }
}

namespace UnityEngine.UI
{
	public class Graphic : MonoBehaviour
	{
		public Color color = Color.white;
		public bool raycastTarget = true;
	}

	public class Image : Graphic
	{
		public Sprite sprite;
		float mFillAmount = 1;
		/// <summary>Clamped to 0..1, as in Unity.</summary>
		public float fillAmount { get => mFillAmount; set => mFillAmount = Mathf.Clamp01(value); }
	}

	public class Selectable : MonoBehaviour
	{
		public bool interactable = true;
	}

	public class Button : Selectable, IPointerClickHandler
	{
		public class ButtonClickedEvent : UnityEvent { }
		public ButtonClickedEvent onClick { get; } = new ButtonClickedEvent();
		public void OnPointerClick(PointerEventData eventData)
		{
			if (eventData.button == PointerEventData.InputButton.Left && isActiveAndEnabled && interactable) onClick.Invoke();
		}
	}

	public class Toggle : Selectable, IPointerClickHandler
	{
		public class ToggleEvent : UnityEvent<bool> { }
		public ToggleEvent onValueChanged { get; } = new ToggleEvent();
		ToggleGroup mGroup;
		bool mIsOn;

		public ToggleGroup group
		{
			get => mGroup;
			set { mGroup?.Unregister(this); mGroup = value; mGroup?.Register(this); if (mIsOn) mGroup?.NotifyToggleOn(this); }
		}

		/// <summary>As the prefab would have it, a toggle joins its parent's ToggleGroup when there is one.</summary>
		void Awake() { if (transform.parent != null && transform.parent.TryGetComponent(out ToggleGroup parentGroup)) group = parentGroup; }

		public bool isOn { get => mIsOn; set => Set(value, true); }
		public void SetIsOnWithoutNotify(bool value) { Set(value, false); }

		void Set(bool value, bool notify)
		{
			if (mIsOn == value) return;
			if (!value && mGroup != null && !mGroup.allowSwitchOff && mGroup.IsOnlyOn(this)) return;
			mIsOn = value;
			if (value) mGroup?.NotifyToggleOn(this, notify);
			if (notify) onValueChanged.Invoke(value);
		}

		public void OnPointerClick(PointerEventData eventData)
		{
			if (eventData.button == PointerEventData.InputButton.Left && isActiveAndEnabled && interactable) isOn = !isOn;
		}
	}

	public class ToggleGroup : MonoBehaviour
	{
		public bool allowSwitchOff;
		readonly List<Toggle> mToggles = new List<Toggle>();
		internal void Register(Toggle t) { if (!mToggles.Contains(t)) mToggles.Add(t); }
		internal void Unregister(Toggle t) { mToggles.Remove(t); }
		internal bool IsOnlyOn(Toggle t) { return mToggles.TrueForAll(o => o == t || !o.isOn); }
		public void NotifyToggleOn(Toggle toggle, bool sendCallback = true)
		{
			foreach (var t in mToggles.ToArray())
				if (t != toggle && t.isOn)
				{
					if (sendCallback) { bool keep = allowSwitchOff; allowSwitchOff = true; t.isOn = false; allowSwitchOff = keep; }
					else t.SetIsOnWithoutNotify(false);
				}
		}
		public void SetAllTogglesOff(bool sendCallback = true)
		{
			bool keep = allowSwitchOff;
			allowSwitchOff = true;
			foreach (var t in mToggles.ToArray()) if (sendCallback) t.isOn = false; else t.SetIsOnWithoutNotify(false);
			allowSwitchOff = keep;
		}
	}

	public class InputField : Selectable
	{
		public class OnChangeEvent : UnityEvent<string> { }
		public class SubmitEvent : UnityEvent<string> { }
		public OnChangeEvent onValueChanged { get; } = new OnChangeEvent();
		public SubmitEvent onEndEdit { get; } = new SubmitEvent();
		public bool wasCanceled;
		string mText = "";
		public string text { get => mText; set { value ??= ""; if (mText == value) return; mText = value; onValueChanged.Invoke(value); } }
		public void SetTextWithoutNotify(string value) { mText = value ?? ""; }
	}

	public class Slider : Selectable
	{
		public class SliderEvent : UnityEvent<float> { }
		public SliderEvent onValueChanged { get; } = new SliderEvent();
		public float minValue, maxValue = 1;
		float mValue;
		public float value
		{
			get => mValue;
			set { float v = Mathf.Clamp(value, minValue, maxValue); if (v == mValue) return; mValue = v; onValueChanged.Invoke(v); }
		}
	}

	/// <summary>
	/// A plain field here, so setting it neither clamps nor fires an event, whereas Unity's
	/// Scrollbar clamps to 0..1 and invokes onValueChanged.
	/// </summary>
	public class Scrollbar : Selectable { public float value; }

	public class ScrollRect : MonoBehaviour
	{
		public RectTransform content;
		public Scrollbar verticalScrollbar;
		/// <summary>
		/// Setting this moves nothing here, whereas in Unity it scrolls the content.
		/// </summary>
		public float verticalNormalizedPosition = 1;
		/// <summary>
		/// Empty here, whereas Unity's StopMovement sets the scroll velocity to zero.
		/// </summary>
		public void StopMovement() { }
	}

	public class LayoutElement : MonoBehaviour
	{
		public bool ignoreLayout;
		/// <summary>
		/// minHeight starts at 0 here, whereas Unity's LayoutElement starts it at -1, like the
		/// preferred sizes.
		/// </summary>
		public float minHeight, preferredWidth = -1, preferredHeight = -1;
	}
}

namespace TMPro
{
	using UnityEngine;
	using UnityEngine.UI;

	public class TMP_Text : Graphic
	{
		string mText = "";
		public virtual string text { get => mText; set => mText = value ?? ""; }

		public void SetText(string value) { text = value; }
		public void SetText(System.Text.StringBuilder value) { text = value.ToString(); }
		/// <summary>Fills {0}, {1}, {2} with the numbers, as TextMeshPro's SetText does.</summary>
		public void SetText(string format, float arg0, float arg1 = 0, float arg2 = 0)
		{
			// Only plain {0}, {1} and {2} are filled in here; a decimals suffix such as {1:2},
			// which TextMeshPro honours, is left in the text as it stands.
			text = format.Replace("{0}", arg0.ToString("0.##")).Replace("{1}", arg1.ToString("0.##")).Replace("{2}", arg2.ToString("0.##"));
		}
	}

	public class TextMeshProUGUI : TMP_Text { }

	public class TMP_InputField : Selectable
	{
		public class OnChangeEvent : UnityEngine.Events.UnityEvent<string> { }
		public class SubmitEvent : UnityEngine.Events.UnityEvent<string> { }
		public OnChangeEvent onValueChanged { get; } = new OnChangeEvent();
		public SubmitEvent onEndEdit { get; } = new SubmitEvent();
		public bool wasCanceled;
		string mText = "";
		public string text { get => mText; set { value ??= ""; if (mText == value) return; mText = value; onValueChanged.Invoke(value); } }
		public void SetTextWithoutNotify(string value) { mText = value ?? ""; }
	}
}
