// Part of the stand-in for the Unity engine, not a Unity API: the plain text renderer
// (EngineHost.Look). It lists every active scene object that has an enabled UI.Text (its string)
// or an enabled Renderer (its object name) with its screen rectangle (x,y,w,h in pixels, origin
// bottom left, rounded; a text's is its preferred size, kept within its RectTransform when wrapped
// or truncated), seen through the enabled camera of highest depth whose culling mask holds the
// object's layer. Objects no camera sees, or wholly off screen or outside the clip planes, are
// left out. Sorted top of the screen first, then left to right.
// E.g. `text "PLAY" @ 412,300 200x60`, `sprite gBtnCog @ 40,1800 96x96`.
using System;
using System.Collections.Generic;
using System.Globalization;

namespace UnityEngine
{
	internal static class TextRenderer
	{
		sealed class Line
		{
			public string text;
			public float x, y, w, h;
		}

		internal static List<string> Look()
		{
			List<Camera> cams = new List<Camera>();
			foreach (Camera c in EngineCore.s_Cameras)
				if (!c.m_Destroyed && c.enabled && c.m_GameObject.inScene && c.m_GameObject.activeInHierarchy) cams.Add(c);
			cams.Sort((a, b) => b.depth.CompareTo(a.depth));

			List<Line> lines = new List<Line>();
			foreach (GameObject go in EngineCore.s_Objects)
			{
				if (go.m_Destroyed || !go.activeInHierarchy) continue;
				Camera cam = cams.Find(c => (c.cullingMask & (1 << go.layer)) != 0);
				if (cam == null) continue;
				foreach (Component comp in go.m_Components)
				{
					UI.Text text = comp as UI.Text;
					Renderer r = comp as Renderer;
					if (text != null && text.enabled && !string.IsNullOrEmpty(text.text))
					{
						RectTransform rt = text.rectTransform;
						Vector2 pivot = rt != null ? rt.pivot : new Vector2(0.5f, 0.5f);
						float w = text.preferredWidth, h = text.preferredHeight;
						// Wrapped or truncated text stays within its rectangle.
						if (rt != null && text.horizontalOverflow == HorizontalWrapMode.Wrap) w = Math.Min(w, rt.sizeDelta.x);
						if (rt != null && text.verticalOverflow == VerticalWrapMode.Truncate) h = Math.Min(h, rt.sizeDelta.y);
						Vector3 lo = new Vector3(-pivot.x * w, -pivot.y * h, 0f);
						Add(lines, cam, "text \"" + text.text.Replace("\n", "\\n") + "\"",
							new Vector3[] { go.transform.TransformPoint(lo), go.transform.TransformPoint(lo + new Vector3(w, h, 0f)) });
					}
					else if (r != null && r.enabled)
					{
						Bounds b = r.bounds;
						Vector3[] corners = new Vector3[8];
						for (int i = 0; i < 8; i++)
							corners[i] = b.center + Vector3.Scale(b.extents, new Vector3((i & 1) == 0 ? -1 : 1, (i & 2) == 0 ? -1 : 1, (i & 4) == 0 ? -1 : 1));
						Add(lines, cam, "sprite " + go.name, corners);
					}
				}
			}
			lines.Sort((a, b) =>
			{
				int c = Math.Round(b.y + b.h).CompareTo(Math.Round(a.y + a.h));
				return c != 0 ? c : a.x.CompareTo(b.x);
			});
			List<string> result = new List<string>();
			foreach (Line l in lines)
				result.Add(string.Format(CultureInfo.InvariantCulture, "{0} @ {1},{2} {3}x{4}", l.text, Math.Round(l.x), Math.Round(l.y), Math.Round(l.w), Math.Round(l.h)));
			return result;
		}

		static void Add(List<Line> lines, Camera cam, string text, Vector3[] worldPoints)
		{
			float minX = float.MaxValue, minY = float.MaxValue, maxX = float.MinValue, maxY = float.MinValue;
			float minZ = float.MaxValue, maxZ = float.MinValue;
			foreach (Vector3 p in worldPoints)
			{
				Vector3 s = cam.WorldToScreenPoint(p);
				if (!cam.orthographic && s.z <= 0f) return;
				minZ = Math.Min(minZ, s.z);
				maxZ = Math.Max(maxZ, s.z);
				minX = Math.Min(minX, s.x);
				minY = Math.Min(minY, s.y);
				maxX = Math.Max(maxX, s.x);
				maxY = Math.Max(maxY, s.y);
			}
			if (maxX < 0f || maxY < 0f || minX > Screen.width || minY > Screen.height) return;
			if (maxZ < cam.nearClipPlane || minZ > cam.farClipPlane) return;
			Line l = new Line();
			l.text = text;
			l.x = minX;
			l.y = minY;
			l.w = maxX - minX;
			l.h = maxY - minY;
			lines.Add(l);
		}
	}
}
