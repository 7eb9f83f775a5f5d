/*
 * Loads every role once on first use and keeps them in static memory, with a lookup by RoleId
 * built from that list; nothing here clears either cache.
 */
using DBMapper;
using TELBELIA.DomainModel.Cloud;
using TELBELIA.DomainModel.Cloud.Common;
using System.Collections.Generic;
using System.Linq;

namespace TELBELIA.Persistence.Facade.Cloud.Common
{
    public class RoleFacade : BaseReadFacade<Role>
    {
        static List<Role> all_;
        static Dictionary<int, Role> dict_;
        public static Role Get(int roleId)
        {
            if (dict_ == null)
                dict_ = All.ToDictionary(x => x.RoleId, x => x);
            // Unknown ids give null rather than throwing.
            return dict_.ContainsKey(roleId) ? dict_[roleId] : null;
        }
        public static List<Role> All
        {
            get
            {
                if (all_ == null)
                    all_ = Reader.List();
                return all_;
            }
        }
    }
}
