/*
 * One form instance. DataFormDefinitionId points to its definition, and ParentDataFormId and
 * PackageId can point to other rows. It has optional client, lock-in provider and department
 * links, receive, effective and expired dates, a caption, notes and audit fields. Every property
 * is virtual. The nested map names telbelia_global.dataform, calls Identity on DataFormId, and
 * lists every property by hand.
 */
using System;
using System.Linq.Expressions;
using System.Data.Linq.Mapping;
using DBMapper;

namespace TELBELIA.DomainModel.Cloud.Common
{
    public class DataForm
    {
        public virtual int DataFormId { get; set; }
        public virtual int DataFormDefinitionId { get; set; }
        public virtual bool IsActive { get; set; }
        
        /// <summary>
        /// These three links are nullable, so a form can exist without a client, provider or
        /// department.
        /// </summary>
        public virtual int? ClientId { get; set; }
        public virtual int? LockInProviderId { get; set; }
        public virtual int? DepartmentId { get; set; }

        public virtual DateTime? ReceiveDate { get; set; }
        public virtual DateTime? EffectiveDate { get; set; }
        public virtual DateTime? ExpiredDate { get; set; }

        public virtual string Caption { get; set; }
        public virtual string Notes { get; set; }

        public virtual int? ParentDataFormId { get; set; }
        /// <summary>
        /// The setter is protected, so code outside this class and its subclasses can read
        /// PackageId but not assign it. The map still lists the property.
        /// </summary>
        public virtual int? PackageId { get; protected set; }

        public virtual DateTime DateCreate { get; set; }
        public virtual DateTime DateUpdate { get; set; }
        public virtual string UserCreate { get; set; }
        public virtual string UserUpdate { get; set; }
        
        public class DataFormMap : BaseMap<DataForm>
        {
            public DataFormMap()
            {
                Table("telbelia_global.dataform");
                Map(x => x.DataFormId).Identity();
                Map(c => c.DataFormDefinitionId);
                Map(c => c.IsActive);

                Map(c => c.ClientId);
                Map(c => c.LockInProviderId);
                Map(c => c.DepartmentId);

                Map(c => c.ReceiveDate);
                Map(c => c.EffectiveDate);
                Map(c => c.ExpiredDate);

                Map(c => c.ParentDataFormId);
                Map(c => c.PackageId);

                Map(c => c.Caption);
                Map(c => c.Notes);

                // The four audit properties are passed to Map together in a single call.
                Map(c => c.UserCreate, c => c.UserUpdate, c => c.DateCreate, c => c.DateUpdate);
            }
        }
    }
}
