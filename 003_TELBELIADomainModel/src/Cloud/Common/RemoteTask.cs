/*
 * Task record with a title, script, arguments, files, an active flag, audit fields and an Output
 * string. Three read-only text properties are computed from the record or fixed. The nested map
 * names telbelia_global.node_task, calls Identity on TaskId, and passes Output to MapAll.
 */
using System;
using System.Web;
using DBMapper;
using System.Data.Linq;
using System.Data.Linq.Mapping;
using System.Linq.Expressions;

namespace TELBELIA.DomainModel.Cloud.Common
{
    public class RemoteTask
    {
        public int TaskId { get; set; }
        public string Title { get; set; }
        public string Script { get; set; }
        public string Arguments { get; set; }
        public string Files { get; set; }
        public bool IsActive { get; set; }
        public string UserCreate { get; set; }
        public string UserUpdate { get; set; }
        public DateTime DateCreate { get; set; }
        public DateTime DateUpdate { get; set; }
        public string Output { get; set; }

        /// <summary>
        /// Both properties always return their own name as text, whatever the record's state.
        /// </summary>
        public string Delete { get { return "Delete"; } }
        public string Run { get { return "Run"; } }
        /// <summary>
        /// Joins DateCreate, in DateTime's default current-culture format, with UserCreate as
        /// "&lt;date&gt; by &lt;user&gt;". A null UserCreate leaves the text after "by " empty.
        /// </summary>
        public string Created { get { return string.Format("{0} by {1}", DateCreate, UserCreate); } }

        public class RemoteTaskMap : BaseMap<RemoteTask>
        {
            public RemoteTaskMap()
            {
                Table("telbelia_global.node_task");
                Map(x => x.TaskId).Identity();
                MapAll(x => x.Output);
            }
        }  
    }
}
