/*
 * Ties LookupValue objects to rows of the telbelia_global.lookupvalue table through a nested
 * BaseMap subclass, which names the table and marks the key column.
 */
using DBMapper;
using System;

namespace TELBELIA.DomainModel.LocalCloud
{
    public class LookupValue
    {
        public virtual int LookupValueId { get; set; }
        public virtual int LookupTypeId { get; set; }
        public virtual String Value { get; set; }
        public virtual String Abbreviation { get; set; }
        public virtual Nullable<int> Sort { get; set; }
        public virtual Nullable<int> DepartmentId { get; set; }
        /// <summary>
        /// Sort, DepartmentId and ParentLookupValueId are nullable, so a row may leave them empty.
        /// </summary>
        public virtual Nullable<int> ParentLookupValueId { get; set; }
        public class LookupValueMap : BaseMap<LookupValue>
        {
            public LookupValueMap()
            {
                this.Table("telbelia_global.lookupvalue");
                // The key is mapped explicitly with Identity() before MapAll() handles the rest.
                Map(x => x.LookupValueId).Identity();
                MapAll();
            }
        }
    }
}
