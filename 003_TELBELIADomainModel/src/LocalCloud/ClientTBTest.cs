/*
 * A dated TBTestResult with a TestTypeId for one ClientId, stored in telbelia_global.clienttbtest
 * with ClientTBTestId passed to Identity().
 */
using System;
using System.Linq.Expressions;
using DBMapper;

namespace TELBELIA.DomainModel.LocalCloud
{
    public class ClientTBTest
    {
        public int ClientTBTestId { get; set; }
        public int ClientId { get; set; }
        public DateTime Date { get; set; }
        public TBTestResult TestResult { get; set; }
        public int TestTypeId { get; set; }        

        public class ClientTBTestMap : BaseMap<ClientTBTest>
        {
            public ClientTBTestMap()
            {
                Table("telbelia_global.clienttbtest");
                Map(x => x.ClientTBTestId).Identity();
                MapAll();
            }
        }
    }
}
