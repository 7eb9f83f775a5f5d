/*
 * Loads every Location through Reader on first use into a static dictionary keyed by LocationId,
 * then serves lookups and name-sorted lists from it without reloading.
 */
using System.Collections.Generic;
using System.Data;
using System.Linq;
using DBMapper;
using TELBELIA.DomainModel.LocalCloud;

namespace TELBELIA.Persistence.Facade.LocalCloud
{
	public class LocationFacade : BaseReadFacade<Location>
	{
		static Dictionary<int, Location> list_;
		public static List<Location> All
		{
			get
			{
				init();
				return list_.Values.OrderBy(x => x.Name).ToList();
			}
		}

		static void init()
		{
			if (list_ == null)
				list_ = Reader.List().ToDictionary(x => x.LocationId, x => x);
		}

		public static Location GetById(int id)
		{
			init();
			return list_.ContainsKey(id) ? list_[id] : null;
		}

		/// <summary>
		/// A null id and an id with no loaded location both give an empty string.
		/// </summary>
		public static string LocationName(int? id)
		{
			var location = id.HasValue ? GetById(id.Value) : null;
			return location == null ? "" : location.Name;
		}
	}
}
