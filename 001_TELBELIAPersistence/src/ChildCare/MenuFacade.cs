/*
 * Caches all menus in a static dictionary keyed by id. Load clears and refills it from the
 * database, and GetById and Menus read it, so Load has to run first.
 */
using System.Collections.Generic;
using System.Data;
using System.Linq;
using DBMapper;
using TELBELIA.DomainModel.ChildCare;

namespace TELBELIA.Persistence.ChildCare
{
    public class MenuFacade : BaseFacadeWC<Menu>
    {
        private static MenuFacade instance_;
        private static Dictionary<uint, Menu> menu_;

        private static MenuFacade Instance => instance_ ?? (instance_ = new MenuFacade());

        public static Menu GetById(uint id)
        {
            // An id that is not in the cache gives null.
            return menu_.ContainsKey(id) ? menu_[id] : null;
        }

        public static List<Menu> Menus => menu_.Values.ToList();

        public static void Load(IDbConnection conn = null)
        {
            if (menu_ == null)
                menu_ = new Dictionary<uint, Menu>();

            menu_.Clear();

            var list = Instance.List(conn);

            list.ForEach(c => menu_[c.Id] = c);
        }
    }
}
