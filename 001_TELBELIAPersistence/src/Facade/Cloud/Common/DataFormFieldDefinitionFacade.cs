/*
 * Provides one shared, lazily created facade instance for data form field definitions; all of its
 * behavior comes from the base facade.
 */
using DBMapper;
using TELBELIA.DomainModel.Cloud.Common;

namespace TELBELIA.Persistence.Facade.Cloud.Common
{
    public class DataFormFieldDefinitionFacade:BaseFacadeWC<DataFormFieldDefinition>
    {
        private static DataFormFieldDefinitionFacade instance_;
        public static DataFormFieldDefinitionFacade Instance
        {
            get { return instance_ ?? (instance_ = new DataFormFieldDefinitionFacade()); }
        }
    }
}
