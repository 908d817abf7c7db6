// Stand-in for Unity's immediate-mode GUI (GUI, GUILayout, GUIStyle, GUISkin): draws nothing;
// a button returns false unless a host pressed it (GUI.hostPressedButton).
using System;

namespace UnityEngine
{
	public enum TextAnchor
	{
		UpperLeft = 0,
		UpperCenter = 1,
		UpperRight = 2,
		MiddleLeft = 3,
		MiddleCenter = 4,
		MiddleRight = 5,
		LowerLeft = 6,
		LowerCenter = 7,
		LowerRight = 8,
	}

	public enum FontStyle
	{
		Normal = 0,
		Bold = 1,
		Italic = 2,
		BoldAndItalic = 3,
	}

	[Serializable]
	public class GUIStyleState
	{
		[SerializeField] Color m_TextColor = Color.black;
		[SerializeField] Texture2D m_Background;

		public Color textColor { get { return m_TextColor; } set { m_TextColor = value; } }
		public Texture2D background { get { return m_Background; } set { m_Background = value; } }
	}

	[Serializable]
	public class GUIStyle
	{
		[SerializeField] int m_FontSize;
		[SerializeField] GUIStyleState m_Normal = new GUIStyleState();
		[SerializeField] TextAnchor m_Alignment = TextAnchor.UpperLeft;
		[SerializeField] FontStyle m_FontStyle = FontStyle.Normal;
		[SerializeField] bool m_WordWrap;

		public int fontSize { get { return m_FontSize; } set { m_FontSize = value; } }
		public GUIStyleState normal { get { return m_Normal; } set { m_Normal = value ?? new GUIStyleState(); } }
		public TextAnchor alignment { get { return m_Alignment; } set { m_Alignment = value; } }
		public FontStyle fontStyle { get { return m_FontStyle; } set { m_FontStyle = value; } }
		public bool wordWrap { get { return m_WordWrap; } set { m_WordWrap = value; } }
	}

	public class GUISkin : ScriptableObject
	{
		[SerializeField] GUIStyle m_Label = new GUIStyle();
		[SerializeField] GUIStyle m_Button = new GUIStyle();

		public GUIStyle label { get { return m_Label; } set { m_Label = value; } }
		public GUIStyle button { get { return m_Button; } set { m_Button = value; } }
	}

	[Serializable]
	public class GUIContent
	{
		[SerializeField] string m_Text = "";
		[SerializeField] Texture m_Image;

		public GUIContent() { }
		public GUIContent(string text) { m_Text = text ?? ""; }
		public GUIContent(Texture image) { m_Image = image; }

		public string text { get { return m_Text; } set { m_Text = value ?? ""; } }
		public Texture image { get { return m_Image; } set { m_Image = value; } }
	}

	public static class GUI
	{
		static GUISkin s_Skin;

		/// <summary>Host side: the next enabled button drawn with this text (or texture name) returns true, once.</summary>
		public static string hostPressedButton;

		public static Color color { get; set; } = Color.white;
		public static Color backgroundColor { get; set; } = Color.white;
		public static int depth { get; set; }
		public static bool enabled { get; set; } = true;

		public static GUISkin skin
		{
			get
			{
				if (s_Skin == null) s_Skin = ScriptableObject.CreateInstance<GUISkin>();
				return s_Skin;
			}
			set { s_Skin = value; }
		}

		internal static bool Pressed(string text)
		{
			if (!enabled || hostPressedButton == null || hostPressedButton != text) return false;
			hostPressedButton = null;
			return true;
		}

		public static bool Button(Rect position, string text) { return Pressed(text); }
		public static bool Button(Rect position, string text, GUIStyle style) { return Pressed(text); }
		public static bool Button(Rect position, Texture image) { return image != null && Pressed(image.name); }

		public static void Label(Rect position, string text) { }
		public static void Label(Rect position, string text, GUIStyle style) { }
		public static void Label(Rect position, Texture image) { }
		public static void Box(Rect position, string text) { }
		public static void DrawTexture(Rect position, Texture image) { }

		/// <summary>
		/// These return the value passed in, unlike Unity, where they return what the user typed,
		/// toggled or dragged to.
		/// </summary>
		public static string TextField(Rect position, string text) { return text; }
		public static bool Toggle(Rect position, bool value, string text) { return value; }
		public static float HorizontalSlider(Rect position, float value, float leftValue, float rightValue) { return value; }
	}

	public static class GUILayout
	{
		public static void Label(string text) { }
		public static bool Button(string text) { return GUI.Pressed(text); }
		public static void BeginHorizontal() { }
		public static void EndHorizontal() { }
		public static void BeginVertical() { }
		public static void EndVertical() { }
		public static void Space(float pixels) { }
	}
}
