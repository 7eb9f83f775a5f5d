/*
 * Holds the medication names read once from the local connection, sorted, and lets new names be
 * appended without a reload.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using TELBELIA.DomainModel;
using DBMapper;

namespace TELBELIA.Persistence.Facade.Common
{
    public class VMedicationFacade : BaseFacadeWC<VMedication>
    {
        private static List<string> values_;
        public static bool Add(string name)
        {
            // The comparison ignores case, so a name differing only in capitals returns false;
            // calling All guarantees values_ is loaded.
            if (!All.Any(x => x.Equals(name, StringComparison.InvariantCultureIgnoreCase)))
            {
                values_.Add(name);
                values_ = values_.OrderBy(x => x).ToList();
                return true;
            }
            else
                return false;
        }
        public static List<string> All => values_ ?? (values_ = Instance.List(ApplicationService.Current.LocalConnection).Select(x => x.Name).OrderBy(x => x).ToList());
    }
}
