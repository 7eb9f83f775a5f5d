/*
 * A lookup category with an integer key, a string UniqueId and a Name, stored in
 * telbelia_global.lookuptype with LookupTypeId passed to Identity().
 */
using System.Linq.Expressions;
using DBMapper;

namespace TELBELIA.DomainModel.LocalCloud
{
    public class LookupType
    {
        public virtual int LookupTypeId {get; set;}
        public virtual string UniqueId { get; set; }
        public virtual string Name { get; set; }

        public class LookupTypeMap : BaseMap<LookupType>
        {
            public LookupTypeMap()
            {
                Table("telbelia_global.lookuptype");
                Map(x => x.LookupTypeId).Identity();
                MapAll();
            }
        }
    }
}
