/*
 * Offers a lazily created shared facade for DataForm records, plus a helper that stamps audit
 * fields on a RemoteFile before saving it on a caller-supplied connection.
 */
using DBMapper;
using DBMapper.Model;
using TELBELIA.DomainModel.Cloud.Common;
using System;
using System.Data;
using DBMapper.Service;

namespace TELBELIA.Persistence.Facade.Cloud.PCS {
    public class DataFormFacade : BaseFacadeWC<DataForm> {
        static DataFormFacade instance_;
        public static DataFormFacade Instance {
            get {
                return instance_ == null ? instance_ = new DataFormFacade() : instance_;
            }
        }

        public void CreateDocument(RemoteFile doc, IDbConnection conn, string username) {
            doc.UserCreate = username;
            doc.UserUpdate = username;
            // Each DateTime.Now call is separate, so the create and update times can differ
            // slightly.
            doc.DateCreate = DateTime.Now;
            doc.DateUpdate = DateTime.Now;
            // The file is saved through SaverWC using the connection the caller passed in.
            SaverWC.SaveInTransaction<RemoteFile>(doc, conn);
        }
    }
}
