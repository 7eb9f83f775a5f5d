/*
 * Gives UserRoleIndex rows the inherited read access of BaseReadFacade and adds nothing.
 */
using DBMapper;
using TELBELIA.DomainModel.Cloud.Common;

namespace TELBELIA.Persistence.Facade.Cloud.Common
{
    public class UserRoleIndexFacade : BaseReadFacade<UserRoleIndex>
    {
    }
}
