/*
 * Gives one lazily created, shared facade for PC records; all reading and saving is inherited from
 * the base facade.
 */
using TELBELIA.DomainModel.Cloud.Common;

using DBMapper;
using DBMapper.Service;

namespace TELBELIA.Persistence.Facade.Cloud.Common
{
    public class PCFacade : BaseFacade<PC>
    {
        private static PCFacade instance_;
        public static PCFacade Instance
        {
            get { return instance_ ?? (instance_ = new PCFacade()); }
        }
    }
}
