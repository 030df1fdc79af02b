// Stand-in for the Unity engine's UnityEngine.Input: finger 0, and finger 1 for a pinch, fed by
// the host (EngineHost.TouchDown/TouchMove/TouchUp, screen pixels, origin bottom-left) and keys
// (EngineHost.PressKey). Each frame takes each finger's next queued change: Began, Moved
// (consecutive moves merged), Ended, otherwise Stationary while held. Finger 0 also drives mouse
// button 0, as the engine's simulated mouse does. Axes read 0.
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
			public int finger;
			public Vector2 pos;
		}

		// Finger 0, and finger 1 for a pinch.
		const int Fingers = 2;

		static readonly Queue<Event> s_Events = new Queue<Event>();
		static readonly List<KeyCode> s_KeyQueue = new List<KeyCode>();
		static readonly List<KeyCode> s_KeysDown = new List<KeyCode>();
		static readonly bool[] s_Held = new bool[Fingers];
		static readonly Touch[] s_Touches = new Touch[Fingers];
		static readonly float[] s_LastChange = new float[Fingers];
		static bool s_MouseDown, s_MouseUp;
		static Vector3 s_MousePosition;

		internal static void Queue(int kind, float x, float y, int finger)
		{
			Event e = new Event();
			e.kind = (Kind)kind;
			e.finger = finger;
			e.pos = new Vector2(x, y);
			s_Events.Enqueue(e);
		}

		internal static void QueueKey(KeyCode key) { s_KeyQueue.Add(key); }

		internal static void Reset()
		{
			s_Events.Clear();
			s_KeyQueue.Clear();
			s_KeysDown.Clear();
			for (int f = 0; f < Fingers; f++) s_Held[f] = false;
			s_MouseDown = s_MouseUp = false;
			s_MousePosition = Vector3.zero;
		}

		// Each finger takes at most one queued change a frame; the fingers change in the same
		// frame when their changes are queued one after the other.
		internal static void NewFrame()
		{
			s_MouseDown = s_MouseUp = false;
			bool[] changed = new bool[Fingers];
			for (int f = 0; f < Fingers; f++)
			{
				if (s_Held[f] && (s_Touches[f].phase == TouchPhase.Ended || s_Touches[f].phase == TouchPhase.Canceled)) s_Held[f] = false;
				s_Touches[f].deltaPosition = Vector2.zero;
			}

			while (s_Events.Count > 0 && !changed[s_Events.Peek().finger])
			{
				Event e = s_Events.Dequeue();
				int f = e.finger;
				Touch t = s_Touches[f];
				if (e.kind == Kind.Down)
				{
					t = new Touch();
					t.fingerId = f;
					t.position = e.pos;
					t.phase = TouchPhase.Began;
					// tapCount is always 1 here, while Unity on a device counts quick repeated
					// taps at the same spot.
					t.tapCount = 1;
					s_Held[f] = changed[f] = true;
					s_MouseDown |= f == 0;
				}
				else if (!s_Held[f])
				{
					if (f == 0) s_MousePosition = new Vector3(e.pos.x, e.pos.y, 0f);
				}
				else if (e.kind == Kind.Move)
				{
					Vector2 to = e.pos;
					while (s_Events.Count > 0 && s_Events.Peek().kind == Kind.Move && s_Events.Peek().finger == f) to = s_Events.Dequeue().pos;
					t.deltaPosition = to - t.position;
					t.position = to;
					t.phase = TouchPhase.Moved;
					changed[f] = true;
				}
				else
				{
					t.deltaPosition = e.pos - t.position;
					t.position = e.pos;
					t.phase = TouchPhase.Ended;
					changed[f] = true;
					s_MouseUp |= f == 0;
				}
				s_Touches[f] = t;
			}
			for (int f = 0; f < Fingers; f++)
			{
				if (!s_Held[f]) continue;
				if (changed[f])
				{
					s_Touches[f].deltaTime = Time.unscaledTime - s_LastChange[f];
					s_LastChange[f] = Time.unscaledTime;
				}
				else s_Touches[f].phase = TouchPhase.Stationary;
				if (f == 0) s_MousePosition = new Vector3(s_Touches[0].position.x, s_Touches[0].position.y, 0f);
			}

			s_KeysDown.Clear();
			while (s_KeyQueue.Count > 0 && !s_KeysDown.Contains(s_KeyQueue[0]))
			{
				s_KeysDown.Add(s_KeyQueue[0]);
				s_KeyQueue.RemoveAt(0);
			}
		}

		public static int touchCount { get { return touches.Length; } }

		public static Touch[] touches
		{
			get
			{
				List<Touch> held = new List<Touch>();
				for (int f = 0; f < Fingers; f++) if (s_Held[f]) held.Add(s_Touches[f]);
				return held.ToArray();
			}
		}

		public static Touch GetTouch(int index)
		{
			Touch[] held = touches;
			if (index < 0 || index >= held.Length) throw new UnityException("Index out of bounds.");
			return held[index];
		}

		public static Vector3 mousePosition { get { return s_MousePosition; } }

		public static bool GetMouseButtonDown(int button) { return button == 0 && s_MouseDown; }

		public static bool GetMouseButton(int button)
		{
			return button == 0 && s_Held[0] && s_Touches[0].phase != TouchPhase.Ended && s_Touches[0].phase != TouchPhase.Canceled;
		}

		public static bool GetMouseButtonUp(int button) { return button == 0 && s_MouseUp; }

		/// <summary>
		/// Every axis reads 0 here. Unity returns the axis value and throws an ArgumentException
		/// for an axis name that is not set up.
		/// </summary>
		public static float GetAxis(string axisName) { return 0f; }

		// A pressed key is down for one frame.
		public static bool GetKeyDown(KeyCode key) { return s_KeysDown.Contains(key); }

		/// <summary>
		/// This is the same test as GetKeyDown, so a key counts as held only in the one frame it is
		/// down. Unity's GetKey stays true for every frame the key is held.
		/// </summary>
		public static bool GetKey(KeyCode key) { return s_KeysDown.Contains(key); }
	}
}
