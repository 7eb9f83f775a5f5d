/*
 * A named group owned by one DepartmentId and carrying a string UniqueId besides its integer key;
 * the nested map targets telbelia_global.clientgroup and passes ClientGroupId to Identity().
 */
using System.Linq.Expressions;
using DBMapper;

namespace TELBELIA.DomainModel.LocalCloud
{
    public class ClientGroup
    {
        public int ClientGroupId { get; set; }
        public int DepartmentId { get; set; }
        public string UniqueId { get; set; }
        public string Name { get; set; }

        public class ClientGroupMap : BaseMap<ClientGroup>
        {
            public ClientGroupMap()
            {
                Table("telbelia_global.clientgroup");
                Map(x => x.ClientGroupId).Identity();
                MapAll();
            }
        }
    }
}
