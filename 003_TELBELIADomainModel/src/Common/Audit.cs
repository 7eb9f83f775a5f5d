/*
 * Maps audit records and their client links to tables in the telbelia_global schema through
 * DBMapper class maps. Each AuditClient row ties one AuditId to one ClientId, so one audit can be
 * linked to many clients.
 */
using DBMapper;
using Newtonsoft.Json.Linq;
using System;

namespace TELBELIA.DomainModel.Common
{
    public class Audit
    {
        public int Id { get; set; }
        public int DepartmentId { get; set; }
        public string Name { get; set; }

        public string UserCreate { get; set; }

        public string UserUpdate { get; set; }
        public DateTime DateCreate { get; set; }
        public DateTime DateUpdate { get; set; }

        public class AuditMap : BaseMap<Audit>
        {
            public AuditMap()
            {
                Table("telbelia_global.audit");
                Map(x => x.Id).Identity();
                // Besides Id, only the properties listed here are mapped, so a new property on
                // Audit must be added to this call to be stored.
                Map(x => x.DepartmentId, x => x.Name, x => x.UserCreate, x => x.UserUpdate, x => x.DateCreate, x => x.DateUpdate);
            }
        }
    }

    public class AuditClient
    {
        /// <summary>
        /// Surrogate key of the link row, separate from the audit and client ids it joins.
        /// </summary>
        public int Id { get; set; }
        public int AuditId { get; set; }
        public int ClientId { get; set; }
        
        public class AuditClientMap : BaseMap<AuditClient>
        {
            public AuditClientMap()
            {
                Table("telbelia_global.auditclient");
                Map(x => x.Id).Identity();
                Map(x => x.AuditId, x => x.ClientId);
            }
        }
    }
}
