/*
 * Caches every department read once from the reader. Finds a department by database name or by
 * unique id, ignoring case under the current culture, and returns null when none matches.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DBMapper;
using TELBELIA.DomainModel.LocalCloud;

namespace TELBELIA.Persistence.Facade.Cloud.Common
{
    public class DepartmentFacade:BaseReadFacade<Department>
    {
        private static List<Department> all_;
        public new static List<Department> All
        {
            get { return all_ ?? (all_ = Reader.List()); }
        }

        public static Department ById(string db)
        {
            // Departments with a null Database are skipped before comparing.
            return All.Where(x=>x.Database!=null).FirstOrDefault(x=>x.Database.Equals(db, StringComparison.CurrentCultureIgnoreCase));
        }


        public static Department ByUniqueId(string uniqueId)
        {
            return All.Where(x => !string.IsNullOrEmpty(x.UniqueId)).FirstOrDefault(x => x.UniqueId.Equals(uniqueId, StringComparison.CurrentCultureIgnoreCase));
        }
    }
}
