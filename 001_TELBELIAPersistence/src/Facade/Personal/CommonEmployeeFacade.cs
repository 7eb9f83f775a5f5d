/*
 * Declares three facades with no members of their own, so CommonEmployee, CommonEmployeeEnroll and
 * CommonEmployeeApplication use only what BaseFacadeWC provides.
 */
using DBMapper;
using DBMapper.Service;
using TELBELIA.DomainModel.Personal;

namespace TELBELIA.Persistence.Facade.Personal
{
    public class CommonEmployeeFacade : BaseFacadeWC<CommonEmployee>
    {
    }


    public class CommonEmployeeEnrollFacade : BaseFacadeWC<CommonEmployeeEnroll>
    {
    }

    public class CommonEmployeeApplicationFacade : BaseFacadeWC<CommonEmployeeApplication>
    {
    }

}
