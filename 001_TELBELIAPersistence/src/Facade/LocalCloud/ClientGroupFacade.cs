/*
 * Loads every ClientGroup through Reader on first use into a static dictionary keyed by
 * ClientGroupId, then serves lookups and name-sorted lists from it without reloading.
 */
using System.Collections.Generic;
using System.Data;
using System.Linq;
using DBMapper;
using TELBELIA.DomainModel.LocalCloud;

namespace TELBELIA.Persistence.Facade.LocalCloud
{
	public class ClientGroupFacade : BaseReadFacade<ClientGroup>
	{
		static Dictionary<int, ClientGroup> list_;
		public static List<ClientGroup> All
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
				list_ = Reader.List().ToDictionary(x => x.ClientGroupId, x => x);
		}

		public static ClientGroup GetById(int id)
		{
			init();
			return list_.ContainsKey(id) ? list_[id] : null;
		}

		/// <summary>
		/// A null id and an id with no loaded group both give an empty string.
		/// </summary>
		public static string GroupName(int? id)
		{
			var group = id.HasValue ? GetById(id.Value) : null;
			return group == null ? "" : group.Name;
		}
	}
}
