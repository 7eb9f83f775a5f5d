/*
 * Caches employee roles in a static dictionary keyed by employee id, filled by the first Get or by
 * an explicit Load and cleared by Reset. Get returns null for an employee without a role.
 */
using System.Collections.Generic;
using System.Data;
using System.Linq;
using DBMapper;
using TELBELIA.DomainModel.Personal;

namespace TELBELIA.Persistence.Facade.Personal
{
    public partial class EmployeeRoleFacade : BaseFacadeWC<EmployeeRole>
    {
        private static Dictionary<int, EmployeeRole> roles_ = null;

        public static EmployeeRole Get(int employeeId, IDbConnection conn)
        {
            Load(conn);
            return roles_.ContainsKey(employeeId) ? roles_[employeeId] : null;
        }

        public static void Reset()
        {
            roles_ = null;
        }

        public static void Load(IDbConnection conn)
        {
            if(roles_ == null)
            {
                // ToDictionary throws if two roles share an employee id.
                roles_ = LoadList(conn, null).ToDictionary(x => x.EmployeeId, x => x);
            }
        }
    }
}
