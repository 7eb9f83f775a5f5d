/*
 * Exposes a single lazily created facade for data form fields; the form facade uses it to save
 * fields in batches.
 */
using DBMapper;
using TELBELIA.DomainModel.Cloud.Common;

namespace TELBELIA.Persistence.Facade.Cloud.Common
{
    public class DataFormFieldFacade:BaseFacadeWC<DataFormField>
    {
        private static DataFormFieldFacade instance_;
        public static DataFormFieldFacade Instance
        {
            get { return instance_ ?? (instance_ = new DataFormFieldFacade()); }
        }
    }
}
