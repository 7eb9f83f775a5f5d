/*
 * Reads data form definitions through one shared facade and caches the full list in memory.
 * Lookups by form code and by parent definition then filter that cached list.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DBMapper;
using TELBELIA.DomainModel.Cloud.Common;

namespace TELBELIA.Persistence.Facade.Cloud.Common
{
    public class DataFormDefinitionFacade : BaseFacadeWC<DataFormDefinition>
    {
        /// <summary>
        /// Filled on the first All call from whatever connection is passed then, and never cleared,
        /// so later calls ignore their connection argument.
        /// </summary>
        private static List<DataFormDefinition> all_;
        public static List<DataFormDefinition> All(System.Data.IDbConnection conn)
        {
            return all_ ?? (all_ = Instance.List(conn));
        }

        /// <summary>
        /// Collects the parent ids of the active definitions with this form code, then returns the
        /// active definitions having those ids; for example, parents 5 and 7 yield definitions 5
        /// and 7 if both are active.
        /// </summary>
        public static List<DataFormDefinition> GetParents(string formCode, System.Data.IDbConnection conn)
        {
            var packageDefinitionIds = ByFormCode(formCode, conn).Where(x => x.ParentDefinitionId.HasValue)
                .Select(x => x.ParentDefinitionId.Value).ToList();
            return All(conn).Where(x =>x.IsActive&& packageDefinitionIds.Contains(x.DataFormDefinitionId)).ToList();
        }

        public static List<DataFormDefinition> ByFormCode(string formCode, System.Data.IDbConnection conn)
        {
            return All(conn).Where(x => x.FormCode == formCode&&x.IsActive).ToList();
        }

        private static DataFormDefinitionFacade instance_;
        public static DataFormDefinitionFacade Instance
        {
            get { return instance_ ?? (instance_ = new DataFormDefinitionFacade()); }
        }
    }
}
