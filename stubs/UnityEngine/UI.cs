// Stand-in for the Unity engine's UI module (UnityEngine.UI, UnityEngine.EventSystems) and the
// scene-management namespace: Text holds its settings and measures itself plainly (width: longest
// line's characters x fontSize x 0.5; height: lines x fontSize x 1.15, lines wrapped at spaces
// to the RectTransform's width when horizontalOverflow is Wrap); nothing is drawn.
using System;

namespace UnityEngine
{
	public enum TextAnchor { UpperLeft, UpperCenter, UpperRight, MiddleLeft, MiddleCenter, MiddleRight, LowerLeft, LowerCenter, LowerRight }

	public enum HorizontalWrapMode { Wrap = 0, Overflow = 1 }

	public enum VerticalWrapMode { Truncate = 0, Overflow = 1 }

	public enum FontStyle { Normal = 0, Bold = 1, Italic = 2, BoldAndItalic = 3 }

	public sealed class Canvas : Behaviour { }
}

namespace UnityEngine.EventSystems
{
	public class UIBehaviour : MonoBehaviour { }
}

namespace UnityEngine.SceneManagement
{
	public static class SceneManager { }
}

namespace UnityEngine.UI
{
	public enum CanvasUpdate { Prelayout = 0, Layout = 1, PostLayout = 2, PreRender = 3, LatePreRender = 4 }

	[RequireComponent(typeof(RectTransform))]
	public class Graphic : EventSystems.UIBehaviour
	{
		public Color color { get; set; } = Color.white;
		public Material material { get; set; }
		public RectTransform rectTransform { get { return transform as RectTransform; } }
		public virtual void Rebuild(CanvasUpdate update) { }
	}

	public class Text : Graphic
	{
		public string text { get; set; } = "";
		public Font font { get; set; }
		public int fontSize { get; set; } = 14;
		public FontStyle fontStyle { get; set; }
		public TextAnchor alignment { get; set; }
		public HorizontalWrapMode horizontalOverflow { get; set; }
		public VerticalWrapMode verticalOverflow { get; set; }
		public bool resizeTextForBestFit { get; set; }
		public int resizeTextMinSize { get; set; } = 10;
		public int resizeTextMaxSize { get; set; } = 40;
		public bool supportRichText { get; set; } = true;
		public float lineSpacing { get; set; } = 1f;
		public float flexibleWidth { get { return -1f; } }
		public float flexibleHeight { get { return -1f; } }

		string[] Lines { get { return (text ?? "").Split('\n'); } }

		public float preferredWidth
		{
			get
			{
				int longest = 0;
				foreach (string line in Lines) longest = Math.Max(longest, line.Length);
				return longest * fontSize * 0.5f;
			}
		}

		public float preferredHeight
		{
			get
			{
				float wrapWidth = horizontalOverflow == HorizontalWrapMode.Wrap && rectTransform != null ? rectTransform.sizeDelta.x : 0f;
				int lines = 0;
				foreach (string line in Lines) lines += WrappedLines(line, wrapWidth);
				return lines * fontSize * 1.15f * lineSpacing;
			}
		}

		// Lines taken by one line of text wrapped at spaces to the width (0: no wrapping); a word
		// wider than the width is broken.
		int WrappedLines(string line, float width)
		{
			float charW = fontSize * 0.5f;
			if (width <= 0f || line.Length * charW <= width) return 1;
			int lines = 1;
			float used = 0f;
			foreach (string word in line.Split(' '))
			{
				float w = word.Length * charW;
				float need = used > 0f ? used + charW + w : w;
				if (need <= width) { used = need; continue; }
				if (used > 0f) lines++;
				if (w > width)
				{
					int extra = (int)Math.Ceiling(w / width) - 1;
					lines += extra;
					w -= extra * width;
				}
				used = w;
			}
			return lines;
		}
	}

	public class Shadow : EventSystems.UIBehaviour
	{
		public Color effectColor { get; set; } = new Color(0f, 0f, 0f, 0.5f);
		public Vector2 effectDistance { get; set; } = new Vector2(1f, -1f);
	}
}
