/*
 * Form record for a client on a given date with a ServiceType, a remote id, an optional nurse and
 * employee, the nurse's name and a publish id. The map names pss.vsvform, calls Identity on the
 * 64-bit UID, and maps the rest across three calls.
 */
using System;
using System.Web;
using DBMapper;
using System.Data.Linq;
using System.Data.Linq.Mapping;
using System.Linq.Expressions;
using TELBELIA.DomainModel.Billing;

namespace TELBELIA.DomainModel.Cloud.PCS
{
    public class VSVForm
    {
        public ServiceType ServiceTypeId { get; set; }
        public int ClientId { get; set; }
        public int RemoteId { get; set; }
        public int? NurseId { get; set; }
        public DateTime Date { get; set; }
        public int? EmployeeId { get; set; }
        public string NurseName { get; set; }
        public string PublishId { get; set; }
        /// <summary>
        /// Int64, so the identity key holds values beyond the int range used by the other keys
        /// here.
        /// </summary>
        public Int64 UID { get; set; }
        
        public class VSVFormMap : BaseMap<VSVForm>
        {
            public VSVFormMap()
            {
                Table("pss.vsvform");
                Map(x => x.UID).Identity();
                Map(x => x.EmployeeId);
                Map(c => c.ClientId);
                Map(c => c.Date, c => c.NurseId, c => c.NurseName, c => c.RemoteId, c => c.PublishId, c => c.ServiceTypeId);
            }
        }  
    }
}
