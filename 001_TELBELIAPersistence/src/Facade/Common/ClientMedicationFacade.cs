/*
 * Loads and saves a client's medications together with their lines on a shared connection and
 * transaction. Lines belong to a medication through ClientMedicationId, so saving and deleting go
 * through ClientMedicationLineFacade to keep both tables matched. ApplyTimestamp fills audit
 * fields before saving.
 */
using System.Data;
using DBMapper;
using TELBELIA.DomainModel;
using TELBELIA.DomainModel.Cloud.Common;
using System.Collections.Generic;
using TELBELIA.DomainModel.Views;
using System;

namespace TELBELIA.Persistence.Facade.Common
{
    public class ClientMedicationFacade : BaseFacadeWC<ClientMedication>
    {
        public static List<ClientMedication> LoadForClient(IDbConnection conn, ILocalClient client)
        {
            if (client == null || !client.RemoteId.HasValue)
                return new List<ClientMedication>();

            return Load(conn, new List<int> { client.RemoteId.Value });
        }
        public static void DeleteMedication(IDbConnection conn, IDbTransaction tran, ClientMedication item)
        {
            // Lines go first so no line is left pointing at a removed medication.
            ClientMedicationLineFacade.DeleteByMedication(conn, tran, item.ClientMedicationId);
            Instance.Delete(conn, tran, item);
        }
        public static void ApplyTimestamp(ClientMedication item, string username)
        {
            // Ids of zero or less mean the medication is new, so only then are creator and
            // creation time recorded.
            if (item.ClientMedicationId<=0)
            {
                item.UserCreate = username;
                item.DateCreate = System.DateTime.Now;
            }
            item.UserUpdate = username;
            item.DateUpdate = System.DateTime.Now;
        }

        public static void SaveMedication(IDbConnection conn, IDbTransaction tran, ClientMedication item)
        {
            Instance.Save(conn, tran, item);
            // Existing lines are wiped and the whole list rewritten, so edits need no diff; for a
            // medication whose id is still zero the delete is skipped.
            ClientMedicationLineFacade.DeleteByMedication(conn, tran, item.ClientMedicationId);
            // Runs after the header save so every line carries the medication's id as it stands
            // once saved.
            item.Lines.ForEach(l => l.ClientMedicationId = item.ClientMedicationId);
            ClientMedicationLineFacade.Instance.Save(conn, tran, item.Lines);
        }
    }
}
