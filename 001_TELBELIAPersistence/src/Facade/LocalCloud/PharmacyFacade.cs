/*
 * Exposes the base read facade for Pharmacy, adding no members.
 */
using DBMapper;
using TELBELIA.DomainModel.LocalCloud;

namespace TELBELIA.Persistence.Facade.LocalCloud
{
	public class PharmacyFacade : BaseReadFacade<Pharmacy>
	{

	}
}
