// Stand-in for Unity's Random (UnityEngine): real math, no engine.
using System;

namespace UnityEngine
{
	public static class Random
	{
		// One shared generator; the lock keeps it sound when tests run in parallel.
		private static System.Random s_Random = new System.Random();
		private static readonly object s_Lock = new object();

		public static void InitState(int seed)
		{
			lock (s_Lock) s_Random = new System.Random(seed);
		}

		private static double Next01()
		{
			lock (s_Lock) return s_Random.NextDouble();
		}

		// 0..1 (Unity includes 1; here 1 comes only from float rounding).
		public static float value { get { return (float)Next01(); } }

		public static float Range(float min, float max) { return min + (max - min) * value; }

		// max is exclusive; returns min when max <= min.
		public static int Range(int min, int max)
		{
			if (max <= min) return min;
			lock (s_Lock) return s_Random.Next(min, max);
		}

		public static Vector2 insideUnitCircle
		{
			get
			{
				double angle = Next01() * 2.0 * Math.PI;
				double radius = Math.Sqrt(Next01());
				return new Vector2((float)(Math.Cos(angle) * radius), (float)(Math.Sin(angle) * radius));
			}
		}

		public static Vector3 onUnitSphere
		{
			get
			{
				double z = Next01() * 2.0 - 1.0;
				double angle = Next01() * 2.0 * Math.PI;
				double r = Math.Sqrt(1.0 - z * z);
				return new Vector3((float)(r * Math.Cos(angle)), (float)(r * Math.Sin(angle)), (float)z);
			}
		}

		public static Vector3 insideUnitSphere
		{
			get { return onUnitSphere * (float)Math.Pow(Next01(), 1.0 / 3.0); }
		}
	}
}
