/*
 * Resolves lookup value ids to their text or abbreviation from a static list read once through
 * Reader.List() on first use and kept for the life of the process.
 */
using System.Collections.Generic;
using System.Linq;

using DBMapper;

using TELBELIA.DomainModel.LocalCloud;

namespace TELBELIA.Persistence.Facade.LocalCloud
{
    public class LookupFacade : BaseReadFacade<LookupValue>
    {
        private static List<LookupValue> values_ = null;
        /// <summary>
        /// Reads only while the cache is null, so values stored after the first load are not picked
        /// up.
        /// </summary>
        private static void init()
        {
            if (values_ == null)
                values_ = Reader.List();
        }
        public static string GetValue(int? lookupValueId )
        {
            if ( lookupValueId == null )
                return string.Empty;

            init();
            var value = values_.FirstOrDefault(x => x.LookupValueId == lookupValueId);
            // A null id gives an empty string, while an id with no match gives "???".
            return value == null ? "???" : value.Value;
        }
        public static string GetAbbreviation(int? lookupValueId) 
        {
            if (lookupValueId == null)
                return string.Empty;

            init();
            var value = values_.FirstOrDefault(x => x.LookupValueId == lookupValueId);
            return value == null ? "???" : value.Abbreviation;
        }
    }
}
