// Stand-in for the Unity engine's UnityEngine.Input: one finger (id 0) fed by the host
// (EngineHost.TouchDown/TouchMove/TouchUp, screen pixels, origin bottom-left) and keys
// (EngineHost.PressKey). Each frame takes the next queued change: Began, Moved (consecutive moves
// merged), Ended, otherwise Stationary while held. The touch also drives mouse button 0, as the
// engine's simulated mouse does. Axes read 0.
using System.Collections.Generic;

namespace UnityEngine
{
	public enum TouchPhase { Began = 0, Moved = 1, Stationary = 2, Ended = 3, Canceled = 4 }

	public struct Touch
	{
		public int fingerId { get; set; }
		public Vector2 position { get; set; }
		public Vector2 deltaPosition { get; set; }
		public float deltaTime { get; set; }
		public int tapCount { get; set; }
		public TouchPhase phase { get; set; }
	}

	public enum KeyCode
	{
		None = 0,
		Escape = 27,
		Alpha0 = 48, Alpha1 = 49, Alpha2 = 50, Alpha3 = 51, Alpha4 = 52,
		Alpha5 = 53, Alpha6 = 54, Alpha7 = 55, Alpha8 = 56, Alpha9 = 57,
		RightBracket = 93,
		D = 100, M = 109, R = 114, T = 116,
		RightArrow = 275, LeftArrow = 276
	}

	public static class Input
	{
		enum Kind { Down, Move, Up }

		struct Event
		{
			public Kind kind;
			public Vector2 pos;
		}

		static readonly Queue<Event> s_Events = new Queue<Event>();
		static readonly List<KeyCode> s_KeyQueue = new List<KeyCode>();
		static readonly List<KeyCode> s_KeysDown = new List<KeyCode>();
		static bool s_HasTouch;
		static Touch s_Touch;
		static float s_LastChange;
		static bool s_MouseDown, s_MouseUp;
		static Vector3 s_MousePosition;

		internal static void Queue(int kind, float x, float y)
		{
			Event e = new Event();
			e.kind = (Kind)kind;
			e.pos = new Vector2(x, y);
			s_Events.Enqueue(e);
		}

		internal static void QueueKey(KeyCode key) { s_KeyQueue.Add(key); }

		internal static void Reset()
		{
			s_Events.Clear();
			s_KeyQueue.Clear();
			s_KeysDown.Clear();
			s_HasTouch = false;
			s_MouseDown = s_MouseUp = false;
			s_MousePosition = Vector3.zero;
		}

		internal static void NewFrame()
		{
			s_MouseDown = s_MouseUp = false;
			if (s_HasTouch && (s_Touch.phase == TouchPhase.Ended || s_Touch.phase == TouchPhase.Canceled)) s_HasTouch = false;

			Touch t = s_Touch;
			t.deltaPosition = Vector2.zero;
			bool changed = false;
			while (s_Events.Count > 0 && !changed)
			{
				Event e = s_Events.Dequeue();
				if (e.kind == Kind.Down)
				{
					t = new Touch();
					t.position = e.pos;
					t.phase = TouchPhase.Began;
					t.tapCount = 1;
					s_HasTouch = s_MouseDown = changed = true;
				}
				else if (!s_HasTouch)
				{
					s_MousePosition = new Vector3(e.pos.x, e.pos.y, 0f);
				}
				else if (e.kind == Kind.Move)
				{
					Vector2 to = e.pos;
					while (s_Events.Count > 0 && s_Events.Peek().kind == Kind.Move) to = s_Events.Dequeue().pos;
					t.deltaPosition = to - t.position;
					t.position = to;
					t.phase = TouchPhase.Moved;
					changed = true;
				}
				else
				{
					t.deltaPosition = e.pos - t.position;
					t.position = e.pos;
					t.phase = TouchPhase.Ended;
					s_MouseUp = changed = true;
				}
			}
			if (s_HasTouch)
			{
				if (changed)
				{
					t.deltaTime = Time.unscaledTime - s_LastChange;
					s_LastChange = Time.unscaledTime;
				}
				else t.phase = TouchPhase.Stationary;
				s_Touch = t;
				s_MousePosition = new Vector3(t.position.x, t.position.y, 0f);
			}

			s_KeysDown.Clear();
			while (s_KeyQueue.Count > 0 && !s_KeysDown.Contains(s_KeyQueue[0]))
			{
				s_KeysDown.Add(s_KeyQueue[0]);
				s_KeyQueue.RemoveAt(0);
			}
		}

		public static int touchCount { get { return s_HasTouch ? 1 : 0; } }

		public static Touch[] touches { get { return s_HasTouch ? new Touch[] { s_Touch } : new Touch[0]; } }

		public static Touch GetTouch(int index)
		{
			if (!s_HasTouch || index != 0) throw new UnityException("Index out of bounds.");
			return s_Touch;
		}

		public static Vector3 mousePosition { get { return s_MousePosition; } }

		public static bool GetMouseButtonDown(int button) { return button == 0 && s_MouseDown; }

		public static bool GetMouseButton(int button)
		{
			return button == 0 && s_HasTouch && s_Touch.phase != TouchPhase.Ended && s_Touch.phase != TouchPhase.Canceled;
		}

		public static bool GetMouseButtonUp(int button) { return button == 0 && s_MouseUp; }

		public static float GetAxis(string axisName) { return 0f; }

		// A pressed key is down for one frame.
		public static bool GetKeyDown(KeyCode key) { return s_KeysDown.Contains(key); }

		public static bool GetKey(KeyCode key) { return s_KeysDown.Contains(key); }
	}
}
