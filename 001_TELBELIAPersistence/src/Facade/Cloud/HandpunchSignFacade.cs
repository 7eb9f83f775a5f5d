/*
 * Database facade for hand punch Sign records, adding no members.
 */
using TELBELIA.DomainModel.Cloud.HandPunch;

namespace TELBELIA.Persistence.Facade.Cloud
{
    public class HandpunchSignFacade : DBMapper.BaseFacade<Sign>
    {
    }
}
