/*
 * Provides one shared facade over HDMClientSchedule, with all its behaviour inherited from
 * BaseFacade.
 */
using DBMapper;
using TELBELIA.DomainModel.Common;


namespace TELBELIA.Persistence.Common
{
   public class HDMClientScheduleFacade: BaseFacade<HDMClientSchedule>
    {
       private static HDMClientScheduleFacade instance_;

       public static HDMClientScheduleFacade Instance
       {
            get
            {
                // Built on the first read of Instance; later reads return that same stored object.
                return instance_ ?? (instance_ = new HDMClientScheduleFacade());
            }
       }
    }
}
