// Stand-in for Unity's RaycastHit (UnityEngine): real math, no engine.
using System;

namespace UnityEngine
{
	// The collider is added by the physics stand-in in its own part.
	public partial struct RaycastHit
	{
		public Vector3 point { get; set; }
		public Vector3 normal { get; set; }
		public float distance { get; set; }
	}
}
