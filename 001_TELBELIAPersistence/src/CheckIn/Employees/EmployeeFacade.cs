/*
 * Lazily creates and caches a facade for Employee records; all persistence behaviour is inherited
 * from BaseFacade.
 */
using DBMapper;
using TELBELIA.DomainModel.CheckIn.Employees;

namespace TELBELIA.Persistence.CheckIn.Employees
{
    public class EmployeeFacade : BaseFacade<Employee>
    {
        private static EmployeeFacade instance_ = null;

        public static new EmployeeFacade Instance
        {
            get { return instance_ ?? (instance_ = new EmployeeFacade()); }
        }
    }
}
