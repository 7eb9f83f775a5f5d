/*
 * Reads and writes data forms. Single forms are looked up through the shared facade query, and the
 * latest forms per client come from a stored procedure. Forms are created in batches together with
 * their fields, inside one transactor run.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using DBMapper;
using DBMapper.Service;
using TELBELIA.DomainModel.Cloud.Common;
using sql;

namespace TELBELIA.Persistence.Facade.Cloud.Common
{
    public class DataFormFacade:BaseFacadeWC<DataForm>
    {
        private static DataFormFacade instance_;
        public static DataFormFacade Instance
        {
            get { return instance_ ?? (instance_ = new DataFormFacade()); }
        }

        public static DataForm GetById(System.Data.IDbConnection conn, int formId)
        {
            var q = Instance.Query.Where(x => x.DataFormId == formId);
            // FirstOrDefault returns null when no form has this id.
            return Instance.List(conn, q).FirstOrDefault();
        }


        public List<DataForm> GetLastFormsByEffectiveDate(System.Data.IDbConnection conn, List<int> clientIds,
            string formCode)
        {
            using (var cmd = conn.CreateCommand())
            {
                cmd.CommandType = System.Data.CommandType.StoredProcedure;
                cmd.CommandText = "telbelia_global.GetLastFormsByEffectiveDate";
                // Client ids are sent as one comma-joined string, so [3, 8] becomes "3,8"; a null
                // or empty list sends an empty string.
                database.AddParam(cmd, "clientIds", clientIds == null || !clientIds.Any() ? "" : string.Join(",", clientIds));
                database.AddParam(cmd, "formCode", formCode);
                return Loader.LoadList<DataForm>(cmd);
            }
        }

        public void CreateNewFormsWithFields(System.Data.IDbConnection conn, Dictionary<DataForm, List<DataFormField>> fields, List<int> removingFormIds=null)
        {
            var forms = fields.Keys.ToList();
            // Forms and fields all go through the connection and transaction that TransactorWC.Run
            // hands to this callback.
            var p = new TransactorWC.InTranProcess((c, t) =>
            {
                foreach (var form in forms)
                {
                    // Each form is saved before its fields copy its DataFormId, so the fields
                    // carry the id that the save leaves on the form.
                    Save(c, t, form);
                    fields[form].ForEach(f => f.DataFormId = form.DataFormId);
                }
                // Fields of all forms are flattened into one list and saved in a single call,
                // after every form has been saved.
                var all = fields.Values.SelectMany(x=>x).ToList();
                DataFormFieldFacade.Instance.FastSaveWidthoutId(c, t, all, 100);
            });
            TransactorWC.Run(conn, p);
        }

        /// <summary>
        /// Stamps the given user and the local time as creator and updater, then saves the file in
        /// a transaction.
        /// </summary>
        public void CreateDocument(RemoteFile doc,IDbConnection conn,string username)
        {
            doc.UserCreate = username;
            doc.UserUpdate = username;
            doc.DateCreate = DateTime.Now;
            doc.DateUpdate = DateTime.Now;
            SaverWC.SaveInTransaction(doc, conn);
        }
    }
}
