/*
 * Describes a kind of form, keyed by GroupCode and FormCode, with a title and an active flag. It
 * also holds flags named for packages, effective and expired dates, required and list behaviour,
 * plus nullable parent, reference and package ids. All properties are virtual. The nested map
 * names telbelia_global.dataformdefinition, calls Identity on DataFormDefinitionId, and lists
 * every property explicitly.
 */
using System;
using System.Linq.Expressions;
using System.Data.Linq.Mapping;
using DBMapper;

namespace TELBELIA.DomainModel.Cloud.Common
{
    public class DataFormDefinition
    {
        public virtual int DataFormDefinitionId { get; set; }

        public virtual string GroupCode { get; set; }
        public virtual string FormCode { get; set; }

        public virtual string Title { get; set; }
        public virtual bool IsActive { get; set; }

        public virtual bool IsPackage { get; set; }
        /// <summary>
        /// A nullable self-reference to another DataFormDefinitionId, so a definition can have no
        /// parent.
        /// </summary>
        public virtual int? ParentDefinitionId { get; set; }

        public virtual bool UseEffectiveDate { get; set; }
        public virtual bool UseExpiredDate { get; set; }
        public virtual bool IsRequired { get; set; }

        public virtual bool IsList { get; set; }
        /// <summary>
        /// Both ids are nullable, and each is mapped as its own column.
        /// </summary>
        public virtual int? ReferenceId { get; set; }
        public virtual int? PackageId { get; set; }

        public virtual DateTime DateCreate { get; set; }
        public virtual DateTime DateUpdate { get; set; }
        public virtual string UserCreate { get; set; }
        public virtual string UserUpdate { get; set; }

        public class DataFormDefinitionMap : BaseMap<DataFormDefinition>
        {
            public DataFormDefinitionMap()
            {
                Table("telbelia_global.dataformdefinition");
                Map(x => x.DataFormDefinitionId).Identity();

                Map(c => c.GroupCode);
                Map(c => c.FormCode);
                Map(c => c.Title);
                Map(c => c.IsActive);

                Map(c => c.IsPackage);
                Map(c => c.ParentDefinitionId);

                Map(c => c.UseEffectiveDate);
                Map(c => c.UseExpiredDate);
                Map(c => c.IsRequired);

                Map(c => c.PackageId);

                Map(c => c.IsList);
                Map(c => c.ReferenceId);

                // The audit properties are mapped together in one call.
                Map(c => c.UserCreate, c => c.UserUpdate, c => c.DateCreate, c => c.DateUpdate);
            }
        }
    }
}
