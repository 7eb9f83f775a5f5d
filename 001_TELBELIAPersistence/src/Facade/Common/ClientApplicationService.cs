/*
 * Extends the application base with a company, a department type and a lazily created
 * LocalClientService. The static Current here reads the same slot as ApplicationService.Current,
 * cast to this type.
 */
using System.Collections.Generic;

using DBMapper.Service;
using DBMapper.Service.Handpunch;

using TELBELIA.DomainModel.Billing;
using TELBELIA.DomainModel.Cloud.Common;

using TELBELIA.Persistence.Facade;
using TELBELIA.Persistence.Facade.Cloud.Common;

using TELBELIA.Common;

namespace TELBELIA.Persistence.Facade.Common
{
    public abstract class ClientApplicationService : ApplicationService
    {
        public abstract ServiceType? DepartmentType { get; }
        public abstract ServiceCompany Company { get; set; }
        public abstract List<ServiceCompany> Companies();

        public override int ? DepartmentId
        {
            get
            {
                // Reads the company of the static Current instance, not of this one, so every
                // instance reports the same department; any null link in the chain passes a null
                // unique id to the lookup.
                var uniqueId = Current?.Company?.Department;
                return DepartmentFacade.ByUniqueId(uniqueId)?.DepartmentId;
            }
        }

        protected abstract LocalClientService CreateClientService();
        LocalClientService clientService_ = null;
        public LocalClientService ClientService
        {
            get
            {
                // The first read calls CreateClientService and caches the result; later reads
                // return that same instance.
                return clientService_ ?? (clientService_ = CreateClientService());
            }
        }

        /// <summary>
        /// Hides the base Current; the getter returns null when the stored instance is not a
        /// ClientApplicationService, and the setter writes the shared base slot.
        /// </summary>
        public static new ClientApplicationService Current { get => ApplicationService.Current as ClientApplicationService; set => ApplicationService.Current = value; }
    }
}
