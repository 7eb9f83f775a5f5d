/*
 * Saves and deletes client lock-in provider records inside the caller's connection and
 * transaction, reporting failure as a false result with the exception message instead of throwing.
 * The instance save stamps the current department's service type and the audit fields before
 * passing the item to the base save.
 */
using System;
using System.Data.OleDb;
using System.Data;

using DBMapper;
using TELBELIA.DomainModel;
using TELBELIA.DomainModel.Billing;
using TELBELIA.DomainModel.Cloud.Common;

namespace TELBELIA.Persistence.Facade.Common
{
    public class ClientLockInProviderFacade : BaseFacadeWC<ClientLockInProvider>
    {
        #region Protected
        static ClientLockInProviderFacade instance_;
        protected static ClientLockInProviderFacade Instance
        {
            get
            {
                // Created on first access and reused afterwards.
                return instance_ ?? (instance_ = new ClientLockInProviderFacade());
            }
        }

        public static bool Save(IDbConnection conn, IDbTransaction tran, ClientLockInProvider provider, ref string err)
        {
            try
            {
                Instance.Save(conn, tran, provider, ApplicationService.Current.CurrentUserName);
                return true;
            }
            catch (Exception ex)
            {
                // err is only written on failure; on success it keeps whatever the caller passed
                // in.
                err = ex.Message;
            }
            return false;
        }

        public static bool Delete(IDbConnection conn, IDbTransaction tran, ClientLockInProvider provider, ref string err)
        {
            try
            {
                Instance.Delete(conn, tran, provider);
                return true;
            }
            catch (Exception ex)
            {
                err = ex.Message;
            }
            return false;
        }

        protected void Save(IDbConnection conn, IDbTransaction tran, ClientLockInProvider item, string username)
        {
            if (item != null)
            {
                // The current department type must have a value; reading Value throws otherwise,
                // and the static Save reports that through err.
                item.ServiceTypeId = ClientApplicationService.Current.DepartmentType.Value;

                // An id of zero or less marks a new record, so creation fields are set only then.
                if (item.ClientLockInProviderId <= 0)
                {
                    item.UserCreate = username;
                    item.DateCreate = DateTime.Now;
                }
                item.UserUpdate = username;
                item.DateUpdate = DateTime.Now;
            }

            base.Save(conn, tran, item);
        }
        #endregion
    }
}
