using System;
using System.Linq;
using DBMapper;
using TELBELIA.DomainModel.Cloud.Common;

namespace TELBELIA.DomainModel.Common
{
    /// <summary>
    /// Local user of the department, matched to a cloud user
    /// </summary>
    public class CommonUser
    {
        public int UserId { get; set; }
        public string Name { get; set; }
        public string Password { get; set; }
        public string Email { get; set; }
        public string Initials { get; set; }
        /// <summary>
        /// Local roles, separated by commas
        /// </summary>
        public string Roles { get; set; }
        public int? RemoteUserId { get; set; }
        public bool IsHidden { get; set; }

        public User RemoteUser { get; set; }

        public bool HasRole(string role)
        {
            return (Roles ?? "").Split(new[] { ',', ';', ' ' }, StringSplitOptions.RemoveEmptyEntries)
                                .Any(x => x.Equals(role, StringComparison.InvariantCultureIgnoreCase));
        }

        /// <summary>
        /// маппинг к БД (the table is set from the settings)
        /// </summary>
        public class CommonUserMap : BaseMap<CommonUser>
        {
            public CommonUserMap()
            {
                Table("users");
                Map(x => x.UserId).Identity();
                MapAll();
            }
        }
    }
}
