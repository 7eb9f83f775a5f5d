/*
 * Moves nurse visits between this application and the cloud database. It uploads a batch with
 * insert-or-update and downloads visits by status. It also writes back the SV form, the Closed
 * status or deletions. Each write method passes its whole batch to a single TransactorWC.Run call
 * on the caller's connection.
 */
using DBMapper;
using DBMapper.Helper;
using DBMapper.Model;
using DBMapper.Service;
using TELBELIA.DomainModel.Cloud.PCS;
using TELBELIA.DomainModel.Common;
using TELBELIA.Persistence.Cloud;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Runtime.Remoting.Messaging;
using Utils;

namespace TELBELIA.Persistence.Facade.Cloud.PCS
{
    public class NurseVisitFacade : BaseFacadeWC<NurseVisit>
    {
        private static NurseVisitFacade instance_;
        /// <summary>
        /// Created on first access and reused afterwards.
        /// </summary>
        public static NurseVisitFacade Instance => instance_ ?? (instance_ = new NurseVisitFacade());
        public void SendVisits(List<NurseVisit> visits, IDbConnection conn, string username, IProgressForm progress)
        {
            // An empty list returns before any transaction is started.
            if (!visits.Any())
                return;

            // Each timestamp comes from its own DateTime.Now call, so DateCreate and DateUpdate
            // may differ by a few ticks.
            visits.ForEach(x =>
            {
                x.UserCreate = username;
                x.UserUpdate = username;
                x.DateCreate = DateTime.Now;
                x.DateUpdate = DateTime.Now;
            });

            TransactorWC.InTranProcess inTran = (tConn, tran) =>
                    SaverWC.FastInsertOnDuplicateUpdate(visits, tConn, tran, 1, progress, 
                    x=>x.PreviousSVForm,
                    x=>x.EMail
                    );

            TransactorWC.Run(conn, inTran);
        }

        public List<NurseVisit> DownloadCompleted(IDbConnection conn)
        {
            // Compares Status with NurseVisitStatus.Completed cast to int, since the status is
            // held as an int.
            SQLQuery<NurseVisit> query = new SQLQuery<NurseVisit>(null).Where(x => x.Status == (int)NurseVisitStatus.Completed);

            return this.List(conn, query,
                x => x.Id,
                x => x.VisitId,
                x => x.SVForm,
                x => x.Medicaid,
                x => x.VisitDate);
        }

        public static void SaveSVForm(NurseVisit item, string svForm, IDbConnection conn)
        {
            TransactorWC.InTranProcess inTran = (tConn, tran) =>
            {
                // The item is changed inside the transaction, and only SVForm is passed to Update.
                item.SVForm = svForm;
                SaverWC.Update(item, tConn, tran,
                    x => x.SVForm);
            };

            TransactorWC.Run(conn, inTran);
        }

        public static void Close(List<NurseVisit> items, IDbConnection conn)
        {
            TransactorWC.InTranProcess inTran = (tConn, tran) =>
            {
                foreach (var item in items)
                {
                    // Status is set on each object before its update, so it stays Closed in memory
                    // even if a later step throws.
                    item.Status = (int)NurseVisitStatus.Closed;
                    SaverWC.Update(item, tConn, tran,
                        x => x.Status);
                }
            };

            TransactorWC.Run(conn, inTran);
        }

        public static void Delete(List<NurseVisit> items, IDbConnection conn)
        {
            TransactorWC.InTranProcess inTran = (tConn, tran) =>
            {
                foreach (var item in items)
                {
                    // Each delete goes through the singleton, using the transaction's connection
                    // and transaction.
                    Instance.Delete(tConn, tran, item);
                }
            };

            TransactorWC.Run(conn, inTran);
        }

        public List<NurseVisit> DownloadInitial(IDbConnection conn, string Medicaid)
        {
            // The non-empty check means an empty Medicaid argument never matches any visit.
            SQLQuery<NurseVisit> query = new SQLQuery<NurseVisit>(null).Where(x => x.Status == (int)NurseVisitStatus.Initial && x.Medicaid == Medicaid && x.Medicaid != "");

            return this.List(conn, query);
        }
    }
}
