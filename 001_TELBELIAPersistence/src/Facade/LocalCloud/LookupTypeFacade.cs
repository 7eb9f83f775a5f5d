using DBMapper;
using TELBELIA.DomainModel.LocalCloud;
using TELBELIA.Utilities;

namespace TELBELIA.Persistence.Facade.LocalCloud
{
	public class LookupTypeFacade : BaseReadFacade<LookupType>
	{

	}
}
