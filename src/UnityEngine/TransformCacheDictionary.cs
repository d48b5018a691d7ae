/*
 * Maps integer keys to Transforms through a fixed array of buckets, each a TransformCacheList
 * created on first insert; a key's bucket is the absolute remainder of the key divided by
 * MaxBuckets.
 */
using System;

namespace UnityEngine
{
	public class TransformCacheDictionary
	{
		private static int MaxBuckets = 200;

		private TransformCacheList[] Buckets;

		public int Count;

		public TransformCacheDictionary()
		{
			Clear();
		}

		public bool ContainsKey(int key)
		{
			// Example: key -405 gives -405 % 200 = -5, so bucket 5; bucket indexes stay within 0
			// to 199, and an empty or missing bucket answers without a search.
			TransformCacheList transformCacheList = Buckets[Math.Abs(key % MaxBuckets)];
			if (transformCacheList == null || transformCacheList.Count == 0)
			{
				return false;
			}
			return transformCacheList.ContainsKey(key);
		}

		public void Add(int index, Transform tran)
		{
			KeyTransformPair keyTransformPair;
			keyTransformPair = new KeyTransformPair();
			keyTransformPair.k = index;
			keyTransformPair.t = tran;
			int bucket = Math.Abs(index % MaxBuckets);
			if (Buckets[bucket] == null)
			{
				Buckets[bucket] = new TransformCacheList();
			}
			Buckets[bucket].Add(keyTransformPair);
			// No duplicate check is made here, so the callers in GameObjectExtension test
			// ContainsKey first; Count counts every pair added.
			Count++;
		}

		public Transform this[int key]
		{
			get
			{
				TransformCacheList transformCacheList = Buckets[Math.Abs(key % MaxBuckets)];
				if (transformCacheList == null || transformCacheList.Count == 0)
				{
					return null;
				}
				return transformCacheList[key];
			}
		}

		public void Clear()
		{
			Buckets = new TransformCacheList[MaxBuckets + 1];
			Count = 0;
		}
	}
}
