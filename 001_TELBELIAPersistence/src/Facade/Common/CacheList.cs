/*
 * Specializes Cache so that each ID maps to a list of T.
 */
using System.Collections.Generic;

namespace TELBELIA.Persistence.Facade.Common
{
	public abstract class CacheList<ID, T> : Cache<ID, List<T>>
	{
	}
}
