/*
 * Deletes the lines of one medication with a single query-based delete inside the caller's
 * transaction.
 */
using System.Data;
using System.Linq;
using DBMapper;
using TELBELIA.DomainModel;

namespace TELBELIA.Persistence.Facade.Common
{
    public class ClientMedicationLineFacade : BaseFacadeWC<ClientMedicationLine>
    {
        public static void DeleteByMedication(IDbConnection conn, IDbTransaction tran, int medicationId)
        {
            // Ids of zero or less belong to unsaved medications, so nothing is deleted.
            if (medicationId > 0)
            {
                var query = Instance.Query
                    .Where(x => x.ClientMedicationId == medicationId);
                Instance.Delete(conn, tran, query);
            }
        }
    }
}
