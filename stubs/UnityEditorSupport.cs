// Stand-in for the Unity engine (UnityEngine): a rect's corners, the camera and the Range attribute,
// as the map editor calls them. A canvas without a camera has screen = world.
using System;

namespace UnityEngine
{
	public class Camera : Behaviour { }

	[AttributeUsage(AttributeTargets.Field)]
	public class RangeAttribute : Attribute
	{
		public readonly float min, max;
		public RangeAttribute(float min, float max) { this.min = min; this.max = max; }
	}

	public static class RectTransformExtensions
	{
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
