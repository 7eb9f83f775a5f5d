#region Using Directives

using TELBELIA.DomainModel.Personal;

#endregion

namespace TELBELIA.Persistence.Facade.Personal
{
    /// <summary>Database read/write access for Employee objects</summary>
    public class EmployeeFacade : DBMapper.BaseFacade<Employee>
    {
    }
}
