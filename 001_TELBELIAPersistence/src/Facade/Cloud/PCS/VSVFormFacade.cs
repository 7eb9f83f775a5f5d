/*
 * Database facade for VSVForm records; it adds no members.
 */
using DBMapper;
using TELBELIA.DomainModel.Billing;
using TELBELIA.DomainModel.Cloud.PCS;

namespace TELBELIA.Persistence.Facade.Cloud.PCS
{
    public class VSVFormFacade : BaseFacadeWC<VSVForm>
    {
    }
}
