/*
 * Lists the remote tasks whose IsActive flag is true, building the filter from Instance.Query and
 * running it through the facade instance.
 */
using DBMapper;
using TELBELIA.DomainModel.Cloud.Common;
using System.Collections.Generic;
using System.Linq;

namespace TELBELIA.Persistence.Facade
{
  public  class RemoteTaskFacade:BaseFacade<RemoteTask>
    {

        


        public static List<RemoteTask> GetAll()
        {
            

                SQLQuery<RemoteTask> query = Instance.Query
                          .Where(x => x.IsActive == true);

                return Instance.List(query);

           

        }
    }
}
