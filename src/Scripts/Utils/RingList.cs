using System.Collections.Generic;

namespace Scripts.Utils
{
	/// <summary>
	/// Player ids in seat order with the one whose turn it is; Next wraps around.
	/// </summary>
	public class RingList : List<int>
	{
		public int Index;

		public int Current { get { return this[Index]; } }

		public int Next()
		{
			Index = (Index + 1) % Count;
			return Current;
		}

		/// <summary>
		/// All ids, starting from the current one.
		/// </summary>
		public List<int> FromCurrent()
		{
			var list = new List<int>();
			for (var i = 0; i < Count; ++i)
			{
				list.Add(this[(Index + i) % Count]);
			}
			return list;
		}
	}
}
