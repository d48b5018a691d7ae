/*
 * Gives GameObject and CharacterController a transform lookup that caches results by instance ID
 * in one shared static TransformCacheDictionary, and adds a component-wise Vector3 dot product.
 */
using System;

namespace UnityEngine
{
	public static class GameObjectExtension
	{
		public static int TransformBuffer = 100;

		public static TransformCacheDictionary TransformTable = new TransformCacheDictionary();

		public static Transform transform(this GameObject t)
		{
			int instanceID = t.gameObject.GetInstanceID();
			if (!TransformTable.ContainsKey(instanceID))
			{
				// Once the table holds more than TransformBuffer entries (101 with the default of
				// 100), it is emptied completely before the new key is added, so the cache never
				// grows past that size.
				if (TransformTable.Count > TransformBuffer)
				{
					TransformTable.Clear();
				}
				TransformTable.Add(instanceID, t.transform);
			}
			return TransformTable[instanceID];
		}

		public static Transform transform(this CharacterController t)
		{
			int instanceID = t.gameObject.GetInstanceID();
			if (!TransformTable.ContainsKey(instanceID))
			{
				if (TransformTable.Count > TransformBuffer)
				{
					TransformTable.Clear();
				}
				TransformTable.Add(instanceID, t.transform);
			}
			return TransformTable[instanceID];
		}

		public static float Dot(this Vector3 t, Vector3 o)
		{
			return t.x * o.x + t.y * o.y + t.z * o.z;
		}
	}
}
