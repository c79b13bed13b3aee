using System.Collections.Generic;
using System.Linq;

namespace Scripts.Utils
{
	// Player ids in seat order with the one whose turn it is; Next wraps around.
	public class RingList : List<int>
	{
		public int Index;

		public int Current => this[Index];

		public int Next()
		{
			Index = (Index + 1) % Count;
			return Current;
		}

		// All ids, starting from the current one.
		public List<int> FromCurrent() => this.Skip(Index).Concat(this.Take(Index)).ToList();
	}
}
