/*
 * Maps the cloud's user, role and user-role tables of telbelia_global, each with its id column as
 * identity.
 */
using DBMapper;

namespace TELBELIA.DomainModel.Cloud.Common
{
    /// <summary>
    /// User of the cloud
    /// </summary>
    public class User
    {
        public int UserId { get; set; }
        public string Name { get; set; }
        public string Email { get; set; }
        public string Password { get; set; }
        public string Initials { get; set; }
        public bool IsActive { get; set; }

        public class UserMap : BaseMap<User>
        {
            public UserMap()
            {
                Table("telbelia_global.user");
                Map(x => x.UserId).Identity();
                MapAll();
            }
        }
    }

    /// <summary>
    /// Role of the cloud users; a role without department is for all departments
    /// </summary>
    public class Role
    {
        public int RoleId { get; set; }
        public string Name { get; set; }
        public string Uniqueid { get; set; }
        public int? DepartmentId { get; set; }

        public class RoleMap : BaseMap<Role>
        {
            public RoleMap()
            {
                Table("telbelia_global.role");
                Map(x => x.RoleId).Identity();
                MapAll();
            }
        }
    }

    /// <summary>
    /// Each row links one cloud user to one role by their ids.
    /// </summary>
    public class UserRoleIndex
    {
        public int UserRoleIndexId { get; set; }
        public int UserId { get; set; }
        public int RoleId { get; set; }

        public class UserRoleIndexMap : BaseMap<UserRoleIndex>
        {
            public UserRoleIndexMap()
            {
                Table("telbelia_global.userroleindex");
                Map(x => x.UserRoleIndexId).Identity();
                // Only the two link columns are mapped beside the identity, unlike the other maps
                // here, which use MapAll.
                Map(x => x.UserId, x => x.RoleId);
            }
        }
    }
}
