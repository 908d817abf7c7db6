// Stand-in for Unity's UI (UnityEngine.UI graphics and controls, Canvas, UnityEvent): data holders, nothing is drawn.
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.Events
{
	public delegate void UnityAction();
	public delegate void UnityAction<T0>(T0 arg0);
	public delegate void UnityAction<T0, T1>(T0 arg0, T1 arg1);

	// Listeners added at run time are not copied with the object that holds the event, as in Unity.
	[Serializable]
	public class UnityEvent
	{
		static readonly ConditionalWeakTable<UnityEvent, List<UnityAction>> s_Calls = new ConditionalWeakTable<UnityEvent, List<UnityAction>>();

		List<UnityAction> Calls() { return s_Calls.GetValue(this, e => new List<UnityAction>()); }

		public void AddListener(UnityAction call) { Calls().Add(call); }
		public void RemoveListener(UnityAction call) { Calls().Remove(call); }
		public void RemoveAllListeners() { Calls().Clear(); }

		public void Invoke()
		{
			foreach (UnityAction call in Calls().ToArray()) call();
		}
	}
}

namespace UnityEngine.EventSystems
{
	public abstract class UIBehaviour : MonoBehaviour
	{
	}
}

namespace UnityEngine
{
	public enum RenderMode
	{
		ScreenSpaceOverlay = 0,
		ScreenSpaceCamera = 1,
		WorldSpace = 2,
	}

	public sealed class Canvas : Behaviour
	{
		[SerializeField] Camera m_WorldCamera;
		[SerializeField] RenderMode m_RenderMode = RenderMode.ScreenSpaceOverlay;
		[SerializeField] int m_SortingOrder;

		public Camera worldCamera { get { return m_WorldCamera; } set { m_WorldCamera = value; } }
		public RenderMode renderMode { get { return m_RenderMode; } set { m_RenderMode = value; } }
		public int sortingOrder { get { return m_SortingOrder; } set { m_SortingOrder = value; } }
	}
}

namespace UnityEngine.UI
{
	public abstract class Graphic : UIBehaviour
	{
		[SerializeField] Color m_Color = Color.white;

		public Color color { get { return m_Color; } set { m_Color = value; } }

		// UI objects have a RectTransform: a plain Transform is replaced by one the first time.
		public RectTransform rectTransform
		{
			get
			{
				RectTransform rt = transform as RectTransform;
				if (rt == null) rt = gameObject.AddComponent<RectTransform>();
				return rt;
			}
		}
	}

	public abstract class MaskableGraphic : Graphic
	{
	}

	public class Image : MaskableGraphic
	{
		public enum Type
		{
			Simple = 0,
			Sliced = 1,
			Tiled = 2,
			Filled = 3,
		}

		[SerializeField] Sprite m_Sprite;
		[SerializeField] float m_FillAmount = 1f;
		[SerializeField] Type m_Type = Type.Simple;

		public Sprite sprite { get { return m_Sprite; } set { m_Sprite = value; } }
		public float fillAmount { get { return m_FillAmount; } set { m_FillAmount = Mathf.Clamp01(value); } }
		public Type type { get { return m_Type; } set { m_Type = value; } }
	}

	public class RawImage : MaskableGraphic
	{
		[SerializeField] Texture m_Texture;
		[SerializeField] Rect m_UVRect = new Rect(0f, 0f, 1f, 1f);

		public Texture texture { get { return m_Texture; } set { m_Texture = value; } }
		public Rect uvRect { get { return m_UVRect; } set { m_UVRect = value; } }
	}

	public class Text : MaskableGraphic
	{
		[SerializeField] string m_Text = "";
		[SerializeField] int m_FontSize = 14;
		[SerializeField] TextAnchor m_Alignment = TextAnchor.UpperLeft;

		public string text { get { return m_Text; } set { m_Text = value ?? ""; } }
		public int fontSize { get { return m_FontSize; } set { m_FontSize = value; } }
		public TextAnchor alignment { get { return m_Alignment; } set { m_Alignment = value; } }
	}

	public class Selectable : UIBehaviour
	{
		[SerializeField] bool m_Interactable = true;

		public bool interactable { get { return m_Interactable; } set { m_Interactable = value; } }
	}

	public class Slider : Selectable
	{
		[SerializeField] float m_MinValue;
		[SerializeField] float m_MaxValue = 1f;
		[SerializeField] bool m_WholeNumbers;
		[SerializeField] float m_Value;

		public float minValue { get { return m_MinValue; } set { m_MinValue = value; this.value = m_Value; } }
		public float maxValue { get { return m_MaxValue; } set { m_MaxValue = value; this.value = m_Value; } }
		public bool wholeNumbers { get { return m_WholeNumbers; } set { m_WholeNumbers = value; this.value = m_Value; } }

		// Kept within the range, and whole when wholeNumbers is set.
		public float value
		{
			get { return m_Value; }
			// Only the clamped and possibly rounded value is stored; Unity's Slider also raises
			// onValueChanged when the value changes, and this stub has no such event.
			set
			{
				float v = Mathf.Clamp(value, m_MinValue, m_MaxValue);
				m_Value = m_WholeNumbers ? Mathf.Round(v) : v;
			}
		}
	}

	public class InputField : Selectable
	{
		[SerializeField] string m_Text = "";
		bool m_Focused;

		public string text { get { return m_Text; } set { m_Text = value ?? ""; } }
		public bool isFocused { get { return m_Focused; } }

		/// <summary>
		/// Focus is set at once in this stub; Unity's InputField takes focus only on its next
		/// update, so there isFocused stays false until then.
		/// </summary>
		public void ActivateInputField() { m_Focused = true; }
		public void DeactivateInputField() { m_Focused = false; }
	}

	public class Button : Selectable
	{
		[Serializable]
		public class ButtonClickedEvent : UnityEvent
		{
		}

		[SerializeField] ButtonClickedEvent m_OnClick = new ButtonClickedEvent();

		public ButtonClickedEvent onClick { get { return m_OnClick; } set { m_OnClick = value; } }
	}
}
