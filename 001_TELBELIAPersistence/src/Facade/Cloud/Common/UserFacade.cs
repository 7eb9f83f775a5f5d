/*
 * Keeps all users and their roles in static memory for role and department checks, while
 * GetByEmail and GetRoles read the database directly. init loads users by UserId and, in the same
 * step, each user's roles from UserRoleIndex rows resolved through RoleFacade.Get. All and GetById
 * call init. The Has checks read roles_ without calling init, so they depend on one of those
 * having run first. Reset clears only the user map, which makes the next init reload both maps.
 */
using DBMapper;
using TELBELIA.DomainModel.Cloud.Common;
using System.Collections.Generic;
using System.Linq;

namespace TELBELIA.Persistence.Facade.Cloud.Common
{
    public class UserFacade : BaseReadFacade<User>
    {
        static Dictionary<int, User> list_;
        static Dictionary<int, List<Role>> roles_;
        public static void Add(User item)
        {
            // When the cache is not loaded yet, the item is ignored; roles_ is left as it is.
            if (list_ != null)
                list_[item.UserId] = item;
        }
        public static void Reset()
        {
            list_ = null;
        }
        public static List<User> All
        {
            get
            {
                init();
                return list_.Values.OrderBy(x => x.Name).ToList();
            }
        }
        static void init()
        {
            if (list_ == null)
            {
                list_ = Reader.List().ToDictionary(x => x.UserId, x => x);
                // Users with no UserRoleIndex rows get no entry, which is why the checks below
                // test ContainsKey first.
                roles_ = BaseReadFacade<UserRoleIndex>.Reader.List().GroupBy(x => x.UserId).ToDictionary(x => x.Key, x => x.Select(d=>RoleFacade.Get(d.RoleId)).ToList());
            }
        }
        public static User GetById(int id)
        {
            init();
            return list_.ContainsKey(id) ? list_[id] : null;
        }
        public static User GetByEmail(string email, int? remoteUserId)
        {
            var q = Reader.Query;
            // The remote id is checked first, so the email is passed to Where only when no remote
            // id is given.
            if ( remoteUserId .HasValue)
                q.Where(x => x.UserId == remoteUserId.Value);
            else if (!string.IsNullOrEmpty(email))
                q.Where(x => x.Email == email);
            return Reader.List(q).FirstOrDefault();
        }

        public static List<User> GetUsersForDepartment(int departmentId)
        {
            return All.Where(x => x.IsActive && HasAnyDepartmentRole(x, departmentId)).ToList();
        }
        public static List<User> GetUsersWithRole(string role, int? departmentId)
        {
            if (!departmentId.HasValue)
                return All.Where(x => x.IsActive && HasRole(x, role)).ToList();
            else
                return All.Where(x => x.IsActive && HasDepartmentRole(x, role, departmentId.Value, true)).ToList();
        }
        public static List<Role> GetRoles(User user)
        {
            if (user == null)
                return new List<Role>();

            SQLQuery<UserRoleIndex> q = BaseReadFacade<UserRoleIndex>.Reader.Query.Where(x => x.UserId == user.UserId);
            return BaseReadFacade<UserRoleIndex>.Reader.List(q).Select(x => RoleFacade.Get(x.RoleId)).ToList();
        }
        public static bool HasRole(User user, string role)
        {
            if(!roles_.ContainsKey(user.UserId)) return false;
            return roles_[user.UserId].Any(x => x.Uniqueid == role);
        }

        public static bool HasAnyDepartmentRole(User user, int departmentId)
        {
            if (!roles_.ContainsKey(user.UserId))
               return false;
            // A SUPER_ADMIN role counts for every department.
            return roles_[user.UserId].Any(x => x.DepartmentId == departmentId ||  x.Uniqueid == "SUPER_ADMIN"); 
        }

        public static bool HasDepartmentRole(User user, string role, int departmentId, bool skipAdmin)
        {
            if (!roles_.ContainsKey(user.UserId))
                return false;
            return roles_[user.UserId].Any(x => (x.DepartmentId == departmentId && x.Uniqueid == role) || (!skipAdmin &&  x.Uniqueid == "SUPER_ADMIN"));
        }
    }
}
