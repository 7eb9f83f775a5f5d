/*
 * Attaches dynamic-form data to care plans: it gathers the form id of each plan that has one,
 * fetches values for all of those ids in one call, then builds a DForm per plan.
 */
using System.Collections.Generic;
using System.Linq;
using System.Data;

using DBMapper;
using TELBELIA.DomainModel;

namespace TELBELIA.Persistence.Facade.CareView
{
    public class ClientCarePlanFacade : BaseFacadeWC<ClientCarePlan>
    {
        #region Public
        #region + LoadData 
        public static void LoadData(IDbConnection conn, ClientCarePlan plan)
        {
            if (plan == null) return;
            LoadData(conn, new List<ClientCarePlan>() { plan });
        }

        public static void LoadData(IDbConnection conn, List<ClientCarePlan> plans)
        {
            var ids = plans.Where(x => x.DFormId.HasValue).Select(x => x.DFormId.Value).ToList();
            var values = DFormFacade.Load(conn, ids);

            // Every plan's DForm is overwritten: a plan without an id, or whose id has no entry in
            // the loaded values, ends up with null.
            plans.ForEach(p => p.DForm = p.DFormId.HasValue && values.ContainsKey(p.DFormId.Value) ?
                new DForm()
                {
                    DFormId = p.DFormId.Value,
                    Values = values[p.DFormId.Value]
                } : null);
        }
        #endregion
        #endregion
    }
}
