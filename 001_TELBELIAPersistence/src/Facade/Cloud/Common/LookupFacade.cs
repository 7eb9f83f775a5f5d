/*
 * Loads every lookup value once and answers queries against that cached list: all values of one
 * lookup type, or a single value, its text or its abbreviation by id. The constants are lookup
 * type ids used as the filter in GetValues.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data;

using DBMapper;
using DBMapper.Linq;
using TELBELIA.DomainModel;
using TELBELIA.Persistence.Facade.Common;
using TELBELIA.DomainModel.Cloud.Common;
using LookupValue = TELBELIA.DomainModel.LocalCloud.LookupValue;

namespace TELBELIA.Persistence.Facade.Cloud.Common
{
    public class LookupFacade : BaseReadFacade<LookupValue>
    {
        #region Properties
        /// <summary>
        /// Lookup type ids passed to GetValues to select one category of values.
        /// </summary>
        public const int SexTypeId = 1;
        public const int MaritalTypeId = 2;
        public const int RaceTypeId = 3;
        public const int CountyId = 19;
        #endregion

        #region Private
        static List<LookupValue> values_;
        #endregion

        #region Public
        public static List<LookupValue> GetValues(int lookupTypeId, string emptyValue = null)
        {
            init();
            var values = values_.Where(x => x.LookupTypeId == lookupTypeId).ToList();
            if (emptyValue != null)
            {
                // The optional blank entry gets id -1 and is sorted together with the loaded
                // values, by Sort and then by Value.
                values.Add(new LookupValue() { Value = emptyValue, LookupValueId = -1 });
            }
            return values.OrderBy(x => x.Sort).ThenBy(x => x.Value).ToList();
        }

        static void init()
        {
            // Loaded once; nothing in this class clears it, so values stored later are not seen.
            if (values_ == null) values_ = Reader.List();
        }

        public static LookupValue Get(int? lookupValueId)
        {
            if (lookupValueId == null) return null;
            init();
            return values_.FirstOrDefault(x => x.LookupValueId == lookupValueId);
        }
        public static string GetValue(int? lookupValueId)
        {
            // Unlike Get, which returns null, the text helpers return an empty string for a null
            // or unknown id.
            if (lookupValueId == null) return string.Empty;
            init();
            var item = values_.FirstOrDefault(x => x.LookupValueId == lookupValueId);
            return item == null ? "" : item.Value;
        }

        public static string GetAbbreviation(int? lookupValueId)
        {
            if (lookupValueId == null) return string.Empty;
            init();
            var item = values_.FirstOrDefault(x => x.LookupValueId == lookupValueId);
            return item == null ? "" : item.Abbreviation;
        }
        #endregion
    }
}
