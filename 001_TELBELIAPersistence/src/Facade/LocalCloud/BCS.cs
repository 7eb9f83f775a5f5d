/*
 * Builds a "select * from" query for a table name; DBTable returns the name unchanged, so
 * SelectClientsQuery yields "select * from clients".
 */
using System.Linq;
using DBMapper;
using TELBELIA.DomainModel.LocalCloud;

namespace TELBELIA.Persistence.Facade.LocalCloud
{
	public static class BCS
	{
		public static string SelectClientsQuery
		{
			get
			{
				return SelectQuery("clients");
			}
		}

		public static string SelectQuery(string table)
		{
			return string.Format("select * from {0}", DBTable(table));
		}

		public static string DBTable(string table)
		{
			return table;
		}
	}
}
