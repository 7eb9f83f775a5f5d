/*
 * Provides a lazily created shared HDMClientInfoFacade and a private helper that runs an
 * SQLQuery<HDMClientInfo> through that instance.
 */
using TELBELIA.DomainModel.Common;
using System.Collections.Generic;
using System.Linq.Expressions;
using DBMapper;

namespace TELBELIA.Persistence.Common
{
    public class HDMClientInfoFacade : BaseFacade<HDMClientInfo>
    {
        private static HDMClientInfoFacade instance_;
        public static HDMClientInfoFacade Instance
        {
            get { return instance_ ?? (instance_ = new HDMClientInfoFacade()); }
        }

        #region Enums

        public enum ActivityFilter
        {
            All,
            Active,
            Inactive
        }

        #endregion

        #region Query

        /// <summary>
        /// Sets SelectOnlyMappedColumns on the caller's query object, which keeps that setting
        /// afterwards, then lists through the shared instance.
        /// </summary>
        private static List<HDMClientInfo> GetList(SQLQuery<HDMClientInfo> query)
        {
            query.SelectOnlyMappedColumns = true;
            return Instance.List(query);
        }
        #endregion
    }
}
