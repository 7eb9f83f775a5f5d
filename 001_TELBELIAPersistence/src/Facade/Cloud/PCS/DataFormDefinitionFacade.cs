/*
 * Exposes one lazily created shared facade for DataFormDefinition records, inheriting all
 * persistence behavior from BaseFacadeWC.
 */
using DBMapper;
using DBMapper.Model;
using TELBELIA.DomainModel.Cloud.Common;

namespace TELBELIA.Persistence.Facade.Cloud.PCS {
    public class DataFormDefinitionFacade : BaseFacadeWC<DataFormDefinition> {
        static DataFormDefinitionFacade instance_;
        public static DataFormDefinitionFacade Instance {
            get {
                // The first read creates the instance; later reads return that same object.
                return instance_ == null ? instance_ = new DataFormDefinitionFacade() : instance_;
            }
        }
    }
}
