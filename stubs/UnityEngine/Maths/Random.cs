// Stand-in for the Unity engine's UnityEngine.Random: a plain xorshift128 generator, seeded from
// `seed`/InitState (from the clock until a seed is set).
using System;

namespace UnityEngine
{
	public static partial class Random
	{
		static uint s0, s1, s2, s3;
		static int s_Seed;

		static Random() { InitState(Environment.TickCount); }

		public static int seed
		{
			get { return s_Seed; }
			set { InitState(value); }
		}

		// Spreads the seed over the four state words (SplitMix32-style mixing), never all zero.
		public static void InitState(int seed)
		{
			s_Seed = seed;
			uint z = (uint)seed;
			s0 = Mix(ref z); s1 = Mix(ref z); s2 = Mix(ref z); s3 = Mix(ref z);
			if ((s0 | s1 | s2 | s3) == 0) s3 = 1;
		}

		static uint Mix(ref uint z)
		{
			z += 0x9E3779B9u;
			uint r = z;
			r = (r ^ (r >> 16)) * 0x85EBCA6Bu;
			r = (r ^ (r >> 13)) * 0xC2B2AE35u;
			return r ^ (r >> 16);
		}

		static uint Next()
		{
			uint t = s0 ^ (s0 << 11);
			s0 = s1; s1 = s2; s2 = s3;
			s3 = s3 ^ (s3 >> 19) ^ t ^ (t >> 8);
			return s3;
		}

		// In [0, 1], both ends included.
		public static float value { get { return (Next() & 0x7FFFFFu) / 8388607f; } }

		// min and max both included.
		public static float Range(float min, float max) { return min + (max - min) * value; }

		// max excluded; equal bounds give min.
		public static int Range(int min, int max)
		{
			if (min == max) return min;
			if (min < max) return (int)(min + (long)(Next() % (ulong)((long)max - min)));
			return (int)(min - (long)(Next() % (ulong)((long)min - max)));
		}
	}
}
