// Stand-in for the Unity engine (UnityEngine): instance IDs, a rect's corners, the camera and the
// Range attribute, as the map editor calls them. A canvas without a camera has screen = world.
using System;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
	public class Camera : Behaviour { }

	[AttributeUsage(AttributeTargets.Field)]
	public class RangeAttribute : Attribute
	{
		public readonly float min, max;
		public RangeAttribute(float min, float max) { this.min = min; this.max = max; }
	}

	public static class ObjectInstanceID
	{
		static readonly ConditionalWeakTable<Object, object> sIDs = new ConditionalWeakTable<Object, object>();
		static int sNext;

		/// <summary>A number of its own for each object, the same for its whole life.</summary>
		public static int GetInstanceID(this Object o) { return (int)sIDs.GetValue(o, _ => ++sNext); }

		/// <summary>Bottom-left, top-left, top-right, bottom-right of the rect around its position.</summary>
		public static void GetWorldCorners(this RectTransform rt, Vector3[] corners)
		{
			float x = rt.position.x - rt.pivot.x * rt.sizeDelta.x, y = rt.position.y - rt.pivot.y * rt.sizeDelta.y;
			corners[0] = new Vector3(x, y, 0);
			corners[1] = new Vector3(x, y + rt.sizeDelta.y, 0);
			corners[2] = new Vector3(x + rt.sizeDelta.x, y + rt.sizeDelta.y, 0);
			corners[3] = new Vector3(x + rt.sizeDelta.x, y, 0);
		}
	}

	public static class RectTransformUtility
	{
		public static Vector2 WorldToScreenPoint(Camera cam, Vector3 worldPoint) { return new Vector2(worldPoint.x, worldPoint.y); }
	}
}
