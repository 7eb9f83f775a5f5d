using System;
using System.Collections.Generic;
using System.Linq;
using TELBELIA.DomainModel.Cloud.Common;
using TELBELIA.Persistence.Facade.Common;
using Xunit;

namespace TELBELIA.Tests
{
    public class ClientTests
    {
        [Fact]
        public void ClientListShowsTheDepartmentsClientsWithTheirCloudEligibilityAndPA()
        {
            var service = TestDatabase.Start();
            var filter = new LocalClientListFilter(service.ClientService) { LoadIncomingPackagesStatus = false, Activity = LocalClientListFilter.ActivityType.All };

            var all = filter.LoadClients(true);
            var smith = all.Single(x => x.Medicaid == "111111111111");
            Assert.Equal("SMITH, JOHN", smith.FullName);
            Assert.Equal("Eligible through 12/31/2026", smith.EligibilityInfo);
            Assert.Equal(EligibilityStatus.Eligible, smith.EligibilityStatus);
            Assert.Equal("PA-1001", smith.LastPA.PANumber);
            Assert.Equal(all.OrderBy(x => x.FullName).Select(x => x.ClientId), all.Select(x => x.ClientId));

            filter.Activity = LocalClientListFilter.ActivityType.Active;
            var active = filter.LoadClients(true);
            Assert.Contains(active, x => x.Medicaid == "111111111111");
            Assert.DoesNotContain(active, x => x.Medicaid == "444444444444");
            Assert.All(active, x => Assert.True(x.IsActiveNow));

            filter.Search = "smi";
            Assert.Equal(new[] { "SMITH, JOHN" }, filter.LoadClients().Select(x => x.FullName));
        }

        static LocalClientActivity Activity(int client, string date, bool active) =>
            new LocalClientActivity { ClientId = client, Date = DateTime.Parse(date), IsActive = active };

        [Fact]
        public void ActiveClientsAreThoseActiveAtTheStartOrActivatedWithinThePeriod()
        {
            var service = new DepartmentClientService();
            var activities = new List<ILocalClientActivity>
            {
                Activity(1, "2026-01-01", true),
                Activity(2, "2026-01-01", true), Activity(2, "2026-02-01", false),
                Activity(3, "2026-01-01", false), Activity(3, "2026-03-10", true),
                Activity(4, "2026-03-20", true),
            };

            Assert.Equal(new[] { 1, 3 }, service.GetActiveClientIds(activities, new DateTime(2026, 3, 1), new DateTime(2026, 3, 15)));
            Assert.True(service.IsActiveOnDate(activities, 2, new DateTime(2026, 1, 15)));
            Assert.False(service.IsActiveOnDate(activities, 2, new DateTime(2026, 2, 1)));
        }
    }
}
