/*
 * Caches all groups in a static dictionary keyed by id, which Load fills or refreshes. The lookups
 * resolve ids to groups and group names from that cache. GetById is an instance method reached
 * through Instance, while the other lookups are static.
 */
using System.Collections.Generic;
using System.Data;
using System.Linq;
using DBMapper;
using TELBELIA.DomainModel.ChildCare;

namespace TELBELIA.Persistence.ChildCare
{
    public class GroupFacade : BaseFacadeWC<Group>
    {
        private static GroupFacade instance_;
        private static Dictionary<uint, Group> group_;

        public static GroupFacade Instance => instance_ ?? (instance_ = new GroupFacade());

        public Group GetById(uint id)
        {
            return group_.ContainsKey(id) ? group_[id] : null;
        }

        public static List<Group> Groups => group_.Values.ToList();

        public static void Load(IDbConnection conn = null)
        {
            if (group_ == null)
                group_ = new Dictionary<uint, Group>();

            group_.Clear();

            var list = Instance.List(conn);

            list.ForEach(c => group_[c.Id] = c);
        }

        public static Group NullValue => new Group();

        public static Group Find(uint id)
        {
            return Groups.FirstOrDefault(x => x.Id == id);
        }

        public static string FindName(uint group)
        {
            var g = Find(group);

            // An unknown id gives an empty string, not null.
            return g == null ? "" : g.Name;
        }

        /// <summary>
        /// Ids with no cached group are skipped. For ids 1 and 9 where only 1 is cached, the result
        /// is group 1's name alone with no separator, and an empty list gives an empty string.
        /// </summary>
        public static string FindName(List<uint> groups)
        {
            var list = new List<string>();

            foreach (var id in groups)
            {
                var g = Find(id);

                if (g != null) list.Add(g.Name);
            }

            return string.Join(", ", list.ToArray());
        }
    }
}
