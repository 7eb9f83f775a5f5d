/*
 * Gives data access for OrderLog rows through BaseFacade, adding only a lazily created shared
 * Instance that hides the base one.
 */
using DBMapper;
using TELBELIA.DomainModel.Bread;

namespace TELBELIA.Persistence.Bread
{
    public class OrderLogFacade : BaseFacade<OrderLog>
    {
        private static OrderLogFacade instance_;
        public static new OrderLogFacade Instance
        {
            get
            {
                return instance_ ?? (instance_ = new OrderLogFacade());
            }
        }
    }
}
