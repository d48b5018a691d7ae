/*
 * Holds key/Transform pairs in a growable array and finds them by linear search over the first
 * Count entries, returning the first match or null.
 */
namespace UnityEngine
{
	public class TransformCacheList
	{
		private static int DefaultSize = 10;

		private static int DefaultIncrement = 25;

		private KeyTransformPair[] InternalList;

		private int CurrentSize;

		public int Count;

		public TransformCacheList()
		{
			Clear();
		}

		public void Clear()
		{
			InternalList = new KeyTransformPair[DefaultSize];
			Count = 0;
		}

		public void Add(KeyTransformPair ktp)
		{
			// CurrentSize is the capacity this method tracks; it starts at 0, so the first Add
			// allocates 25 slots, and each later full array grows by another 25 after its entries
			// are copied across.
			if (Count >= CurrentSize)
			{
				KeyTransformPair[] array = new KeyTransformPair[CurrentSize + DefaultIncrement];
				for (int i = 0; i < CurrentSize; i++)
				{
					array[i] = InternalList[i];
				}
				InternalList = array;
				CurrentSize += DefaultIncrement;
			}
			InternalList[Count] = ktp;
			Count++;
		}

		public Transform this[int key]
		{
			get
			{
				for (int i = 0; i < Count; i++)
				{
					if (InternalList[i].k == key)
					{
						return InternalList[i].t;
					}
				}
				return null;
			}
		}

		public bool ContainsKey(int key)
		{
			for (int i = 0; i < Count; i++)
			{
				if (InternalList[i].k == key)
				{
					return true;
				}
			}
			return false;
		}
	}
}
