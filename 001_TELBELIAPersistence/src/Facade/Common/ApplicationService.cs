/*
 * Defines the shared base for the running application: one static Current instance, a title, a
 * department id and user name supplied by subclasses, and local and cloud database connections.
 * Each connection is read from its connector field, so a subclass must assign localConnector_ or
 * cloudConnector_ before the matching property is read, or the getter throws
 * NullReferenceException.
 */
using System.Data;

using DBMapper.Service;
using DBMapper.Service.Handpunch;

using TELBELIA.DomainModel.Billing;
using TELBELIA.DomainModel.Cloud.Common;
using TELBELIA.Persistence.Facade;

namespace TELBELIA.Persistence.Facade.Common
{
	public abstract class ApplicationService
	{
		public abstract int ? DepartmentId { get; }

		public static ApplicationService Current { get; set; }

		public string Title { get; set; }

		protected IConnector localConnector_ = null;
		protected IConnector cloudConnector_ = null;

		public virtual IDbConnection LocalConnection
		{
			get
			{
				return localConnector_.Connection;
			}
		}

		public virtual IDbConnection CloudConnection
		{
			get
			{
				return cloudConnector_.Connection;
			}
		}

		public abstract void Initialize();

        public abstract string CurrentUserName { get; }
    }
}
