/*
 * Loads the value rows that belong to a DForm through a connection the caller supplies.
 */
using DBMapper;
using TELBELIA.DomainModel;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using Utils;

namespace TELBELIA.Persistence.Facade.Cloud.Common
{
    public class DFormValueFacade : BaseFacadeWC<DFormValue>
    { }

    public class DFormFacade : BaseFacadeWC<DForm>
    {
        public static List<DFormValue> Load(IDbConnection conn, int? dFormId)
        {
            // A null id returns an empty list without running a query.
            if (!dFormId.HasValue)
                return new List<DFormValue>();

            SQLQuery<DFormValue> query = BaseFacadeWC<DFormValue>.Instance.Query.Where(x => x.DFormId == dFormId.Value);
            return BaseFacadeWC<DFormValue>.Instance.List(conn, query);
        }
    }
}
