/*
 * Adds no members; all behaviour for NotSignedPublishedDoc comes from its base.
 */
using DBMapper;
using TELBELIA.Persistence.Facade.Common;
using TELBELIA.DomainModel.Cloud.Common;

namespace TELBELIA.Persistence.Facade.Cloud.Common
{
    public class NotSignedPublishedDocFacade : BaseReadFacadeWC<NotSignedPublishedDoc>
    {
    }
}
