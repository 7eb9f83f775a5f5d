/*
 * Answers whether a client belonged to a group at a moment or during a period. Each call loads all
 * of that client's group memberships from the database and filters them in memory by group id and
 * by the Date to DateTo range.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using DBMapper;
using TELBELIA.DomainModel.ChildCare;

namespace TELBELIA.Persistence.ChildCare
{
    public class ClientGroupFacade : BaseFacadeWC<ClientGroup>
    {
        private static ClientGroupFacade instance_;

        public static ClientGroupFacade Instance => instance_ ?? (instance_ = new ClientGroupFacade());

        public List<ClientGroup> LoadById(IDbConnection conn, uint client)
        {
            var q = Query.Where(x => x.ClientId == client);

            return List(conn, q);
        }

        public bool InGroup(IDbConnection conn, uint client, uint group, DateTime dt)
        {
            // Both bounds are inclusive. Because Date and DateTo are nullable, a membership that
            // lacks either one compares false and never matches.
            var groups = LoadById(conn, client).Where(x => x.GroupId == group && x.Date <= dt && x.DateTo >= dt).ToList();

            return groups.Any();
        }

        public bool InGroup(IDbConnection conn, uint client, uint group, DateTime from, DateTime to)
        {
            var groups = LoadById(conn, client);

            foreach (var g in groups)
            {
                // Memberships with no start or no end are skipped. The first one whose range
                // intersects from..to stops the loop with true.
                if (g.GroupId == group && g.Date.HasValue && g.DateTo.HasValue)
                {
                    var r = DTime.HasIntersection(from, to, g.Date.Value, g.DateTo.Value);

                    if (r)
                        return true;
                }
            }

            return false;
        }
    }
}
