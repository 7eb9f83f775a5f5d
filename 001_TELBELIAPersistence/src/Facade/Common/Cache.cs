/*
 * Holds a dictionary keyed by ID that Clear empties and GetIds copies out as a new list.
 */
using System.Linq;
using System.Collections.Generic;

namespace TELBELIA.Persistence.Facade.Common
{
	public abstract class Cache<ID,T>
	{
		public void Clear()
		{
			all_.Clear();
		}

		public List<ID> GetIds()
		{
			return all_.Keys.ToList();
		}

		Dictionary<ID, T> all_ = new Dictionary<ID, T>();
	}
}
