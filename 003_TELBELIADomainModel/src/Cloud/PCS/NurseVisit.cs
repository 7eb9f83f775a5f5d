/*
 * Nurse visit record with the current and previous visit dates and SV forms, a Context string,
 * client identity fields, a numeric Status, an e-mail and audit fields. The map names
 * telbelia_global.nursevisit, calls Identity on Id, lists every property, and adds a unique index
 * on VisitId.
 */
using System;
using System.Web;
using DBMapper;
using System.Data.Linq;
using System.Data.Linq.Mapping;
using System.Linq.Expressions;

namespace TELBELIA.DomainModel.Cloud.PCS
{
    public class NurseVisit
    {
        public int Id { get; set; }
        public int VisitId { get; set; }
        public DateTime VisitDate { get; set; }
        /// <summary>
        /// Nullable, unlike VisitDate, so a visit with no earlier one can leave it null.
        /// </summary>
        public DateTime? PreviousVisitDate { get; set; }
        public string SVForm { get; set; }
        public string PreviousSVForm { get; set; }
        public string Context { get; set; }

        public string Medicaid { get; set; }
        public string Address { get; set; }
        public string FirstName { get; set; }
        public string LastName { get; set; }
        public string MiddleName { get; set; }
        /// <summary>
        /// A non-nullable DateTime, so an unset value is DateTime.MinValue, not null.
        /// </summary>
        public DateTime DOB { get; set; }
        
		public string UserCreate { get; set; }
		public DateTime DateCreate { get; set; }
		public string UserUpdate { get; set; }
		public DateTime DateUpdate { get; set; }
        public int Status { get; set; }

        public string EMail { get; set; }

        public class NurseVisitMap : BaseMap<NurseVisit>
        {
            public NurseVisitMap()
            {
                Table("telbelia_global.nursevisit");
                Map(x => x.Id).Identity();
                Map(x => x.Medicaid);
                Map(c => c.Address, c => c.FirstName, c => c.LastName, c => c.MiddleName, c => c.DOB);
                Map(c => c.VisitDate);
                Map(c => c.PreviousVisitDate);
                Map(c => c.PreviousSVForm, c => c.SVForm, c => c.Context);
                Map(c => c.UserCreate, c => c.UserUpdate, c => c.DateCreate, c => c.DateUpdate);
                Map(c => c.Status);
                Map(c => c.VisitId);
                Map(c => c.EMail);
                // VisitId gets a unique index, separate from the Identity key Id.
                AddUniqueIndex(c => c.VisitId);
            }
        }  
    }
}
