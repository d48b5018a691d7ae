// Stand-in for the engine's Random: uniform random numbers and points.
using System;

namespace UnityEngine
{
	public static class Random
	{
		static System.Random s_Generator = new System.Random(Environment.TickCount);

		// Setting the seed restarts the sequence, so the same seed gives the same numbers.
		public static int seed
		{
			set { s_Generator = new System.Random(value); }
		}

		// 0 to 1, both ends included.
		public static float value
		{
			get { return (float)(s_Generator.Next(0, 16777217) / 16777216.0); }
		}

		// min to max, both ends included.
		public static float Range(float min, float max)
		{
			return min + (max - min) * value;
		}

		// min included, max excluded; min when they are equal.
		public static int Range(int min, int max)
		{
			if (min < max)
			{
				return (int)(min + (long)(s_Generator.NextDouble() * ((long)max - min)));
			}
			if (min > max)
			{
				return (int)(min - (long)(s_Generator.NextDouble() * ((long)min - max)));
			}
			return min;
		}

		public static Vector3 insideUnitSphere
		{
			get
			{
				while (true)
				{
					Vector3 v = new Vector3(Range(-1f, 1f), Range(-1f, 1f), Range(-1f, 1f));
					if (v.sqrMagnitude <= 1f)
					{
						return v;
					}
				}
			}
		}

		public static Vector3 onUnitSphere
		{
			get
			{
				while (true)
				{
					Vector3 v = insideUnitSphere;
					float m = v.magnitude;
					if (m > 1e-3f)
					{
						return v / m;
					}
				}
			}
		}
	}
}
