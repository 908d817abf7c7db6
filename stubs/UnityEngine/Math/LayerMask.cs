// Stand-in for Unity's LayerMask (UnityEngine): real math, no engine.
using System;

namespace UnityEngine
{
	public struct LayerMask
	{
		// Unity's built-in layers; any other name gets the next free index from 8 up.
		private static readonly string[] s_Names = { "Default", "TransparentFX", "Ignore Raycast", null, "Water", "UI", null, null,
			null, null, null, null, null, null, null, null, null, null, null, null, null, null, null, null, null, null, null, null, null, null, null, null };
		private static readonly object s_Lock = new object();

		private int m_Mask;

		public int value { get { return m_Mask; } set { m_Mask = value; } }

		public static implicit operator int(LayerMask mask) { return mask.m_Mask; }
		public static implicit operator LayerMask(int intVal) { LayerMask mask = new LayerMask(); mask.m_Mask = intVal; return mask; }

		// -1 for an empty name or when all 32 layers are taken.
		public static int NameToLayer(string layerName)
		{
			if (string.IsNullOrEmpty(layerName)) return -1;
			lock (s_Lock)
			{
				int index = Array.IndexOf(s_Names, layerName);
				if (index >= 0) return index;
				for (int i = 8; i < s_Names.Length; i++)
				{
					if (s_Names[i] == null) { s_Names[i] = layerName; return i; }
				}
				return -1;
			}
		}

		public static string LayerToName(int layer)
		{
			if (layer < 0 || layer >= s_Names.Length) return "";
			lock (s_Lock) return s_Names[layer] ?? "";
		}

		public static int GetMask(params string[] layerNames)
		{
			int mask = 0;
			foreach (string name in layerNames)
			{
				int layer = NameToLayer(name);
				if (layer != -1) mask |= 1 << layer;
			}
			return mask;
		}
	}
}
