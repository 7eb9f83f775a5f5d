/*
 * Exercises the client side of the program against a seeded test database: the department's client
 * list and its filters, the rule for which clients count as active, the add-client widget that
 * validates a Medicaid number, SSN and names and creates the client in the department and cloud
 * databases, the validation and assignment of cloud clients, the field-by-field fix form and the
 * SOF form. Most tests begin with TestDatabase.Start, whose service supplies the ClientService
 * handed to filters, widgets and forms. The test that creates a client deletes it from both
 * databases in a finally block, so later runs find the same seed data.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using TELBELIA.DomainModel.Cloud.Common;
using TELBELIA.DomainModel.Cloud.EVNENIA;
using TELBELIA.Persistence.Facade.Cloud.Common;
using TELBELIA.Persistence.Facade.Common;
using TELBELIA.Persistence.Forms.Cloud.Common;
using Xunit;

namespace TELBELIA.Tests
{
    public class ClientTests
    {
        [Fact]
        public void ClientListShowsTheDepartmentsClientsWithTheirCloudEligibilityAndPA()
        {
            var service = TestDatabase.Start();
            // Incoming package status is switched off and Activity is set to All, so the first
            // load returns every client of the department, inactive ones included; the later steps
            // narrow this same filter.
            var filter = new LocalClientListFilter(service.ClientService) { LoadIncomingPackagesStatus = false, Activity = LocalClientListFilter.ActivityType.All };

            var all = filter.LoadClients(true);
            // Single fails the test if the seed data holds no client, or more than one, with this
            // Medicaid number.
            var smith = all.Single(x => x.Medicaid == "111111111111");
            Assert.Equal("SMITH, JOHN", smith.FullName);
            // The seeded SMITH client has a cloud eligibility running through the end of 2026 and
            // a last prior authorization numbered PA-1001, and the list is expected to carry both
            // on the client.
            Assert.Equal("Eligible through 12/31/2026", smith.EligibilityInfo);
            Assert.Equal(EligibilityStatus.Eligible, smith.EligibilityStatus);
            Assert.Equal("PA-1001", smith.LastPA.PANumber);
            // Comparing the ids in name order with the ids as returned checks that LoadClients
            // sorts by FullName without spelling out the expected order.
            Assert.Equal(all.OrderBy(x => x.FullName).Select(x => x.ClientId), all.Select(x => x.ClientId));

            // Switching to Active must drop the seeded client with Medicaid 444444444444 while
            // keeping SMITH, and every returned client must report IsActiveNow.
            filter.Activity = LocalClientListFilter.ActivityType.Active;
            var active = filter.LoadClients(true);
            Assert.Contains(active, x => x.Medicaid == "111111111111");
            Assert.DoesNotContain(active, x => x.Medicaid == "444444444444");
            Assert.All(active, x => Assert.True(x.IsActiveNow));

            // With Activity still Active, the lower-case search text "smi" matches only SMITH in
            // the seed data, so the match ignores case.
            filter.Search = "smi";
            Assert.Equal(new[] { "SMITH, JOHN" }, filter.LoadClients().Select(x => x.FullName));
        }

        /// <summary>
        /// Builds one activity event: from Date on, the client is active or inactive according to
        /// IsActive.
        /// </summary>
        static LocalClientActivity Activity(int client, string date, bool active) =>
            new LocalClientActivity { ClientId = client, Date = DateTime.Parse(date), IsActive = active };

        [Fact]
        public void ActiveClientsAreThoseActiveAtTheStartOrActivatedWithinThePeriod()
        {
            // GetActiveClientIds and IsActiveOnDate work only on the list they are given, so the
            // service is built without a database.
            var service = new DepartmentClientService();
            var activities = new List<ILocalClientActivity>
            {
                Activity(1, "2026-01-01", true),
                Activity(2, "2026-01-01", true), Activity(2, "2026-02-01", false),
                Activity(3, "2026-01-01", false), Activity(3, "2026-03-10", true),
                Activity(4, "2026-03-20", true),
            };

            // For 1 to 15 March 2026: client 1 has been active since January, so it counts; client
            // 2 turned inactive on 1 February; client 3 was inactive on 1 March but activated on
            // 10 March, inside the period; client 4 activates on 20 March, after the period. The
            // result is 1 and 3, in that order.
            Assert.Equal(new[] { 1, 3 }, service.GetActiveClientIds(activities, new DateTime(2026, 3, 1), new DateTime(2026, 3, 15)));
            // Client 2 is still active on 15 January but no longer on 1 February itself, so a
            // deactivation takes effect on its own date.
            Assert.True(service.IsActiveOnDate(activities, 2, new DateTime(2026, 1, 15)));
            Assert.False(service.IsActiveOnDate(activities, 2, new DateTime(2026, 2, 1)));
        }

        /// <summary>
        /// Builds the add-client widget from loose controls; the masks give a twelve-digit Medicaid
        /// box and a dashed SSN box, and the date picker shows MM/dd/yyyy.
        /// </summary>
        static AddClientWidget Widget(string medicaid, string ssn, string first, string last, DateTime dob) =>
            new AddClientWidget(new MaskedTextBox("000000000000") { Text = medicaid }, new MaskedTextBox("000-00-0000") { Text = ssn },
                                new TextBox { Text = first }, new TextBox { Text = last },
                                new DateTimePicker { Format = DateTimePickerFormat.Custom, CustomFormat = "MM/dd/yyyy", Value = dob });

        [Fact]
        public void ClientNewToBothDatabasesIsCreatedInBothAlsoAfterARefusedAttempt()
        {
            var service = TestDatabase.Start();
            // The first attempt reuses the Medicaid number of the seeded SMITH client, so Validate
            // must refuse it.
            var widget = Widget("111111111111", "111-11-1111", "ANNA", "NOVAK", new DateTime(1944, 2, 3));
            try
            {
                string message = null;
                Assert.False(widget.Validate(ref message, service.ClientService));
                // Both numbers are changed to ones the cleanup below removes from both databases,
                // and the same widget must then pass; message is given as the assertion text, so a
                // refusal shows its reason.
                widget.MedicaidBox.Text = "987650000001";
                widget.SSNBox.Text = "987-65-0001";
                Assert.True(widget.Validate(ref message, service.ClientService), message);

                // CreateBoth means the client was created in both the cloud and the department
                // database; the next lines check each copy.
                Assert.Equal(AddClientResult.CreateBoth, widget.Result);
                var cloud = RemoteClientFacade.FindRemoteClients("987650000001", null).Single();
                // The cloud copy must carry the names, SSN and birth date typed into the widget.
                Assert.Equal(new object[] { "ANNA", "NOVAK", "987-65-0001", new DateTime(1944, 2, 3) },
                             new object[] { cloud.LegalFirstName, cloud.LegalLastName, cloud.SSNCode, cloud.BirthDate });
                var local = service.ClientService.FindLocalClients(null, "987-65-0001").Single();
                // The local row links to the cloud row through RemoteId and is the same client the
                // widget reports as ResultClient.
                Assert.Equal(cloud.ClientId, local.RemoteId);
                Assert.Equal(widget.ResultClient.ClientId, local.ClientId);
            }
            finally
            {
                // Cleanup runs even when an assertion fails, removing the new client from the
                // department table and from the global table.
                TestDatabase.Execute("delete from telbelia_dep1.clients where Medicaid = '987650000001'");
                TestDatabase.Execute("delete from telbelia_global.client where Medicaid = '987650000001'");
            }
        }

        [Fact]
        public void WrongMedicaidSSNAndEmptyNamesAreRefusedWithTheirMessages()
        {
            var service = TestDatabase.Start();
            var dob = new DateTime(1944, 2, 3);
            string message = null;

            // Each call changes one input and expects its own message: a ten-digit Medicaid, a
            // malformed SSN, a blank last name, and then both numbers empty. Every refusal
            // overwrites message.
            Assert.False(Widget("1234567890", "", "ANNA", "NOVAK", dob).Validate(ref message, service.ClientService));
            Assert.Equal("Medicaid is incorrect", message);
            Assert.False(Widget("", "12-345-678", "ANNA", "NOVAK", dob).Validate(ref message, service.ClientService));
            Assert.Equal("SSN is incorrect", message);
            // A last name made of one space counts as empty.
            Assert.False(Widget("987650000001", "", "ANNA", " ", dob).Validate(ref message, service.ClientService));
            Assert.Equal("First or Last Name is empty", message);
            // With both numbers empty, the widget reports that case rather than calling either
            // number incorrect.
            Assert.False(Widget("", "", "ANNA", "NOVAK", dob).Validate(ref message, service.ClientService));
            Assert.Equal("Both Medicaid and SSN are empty", message);
        }

        [Fact]
        public void CloudClientNeedsLegalNamesAndBirthdayAndItsFormKeepsAnUnsetBirthdayUnset()
        {
            var service = TestDatabase.Start();
            var client = new Client { LegalLastName = "NOVAK", LegalFirstName = "ANNA", BirthDate = new DateTime(1944, 2, 3) };
            // An empty string, not null, means the cloud client passes validation.
            Assert.Equal("", RemoteClientFacade.ValidateRemoteClient(client));

            // The form is opened on a client with names but no birth date; the Save callback
            // captures the client the form hands back when btnSave is clicked.
            using (var form = new ClientForm(new Client { LegalLastName = "NOVAK", LegalFirstName = "ANNA" }, service.ClientService, ClientEditPermission.EditAll))
            {
                Client saved = null;
                form.Save = c => saved = c;
                // Button.PerformClick raises Click only on a button that can be selected, which
                // needs the form to be shown.
                form.Show();
                ((Button)form.Controls["btnSave"]).PerformClick();
                // The saved client still has no birth date, so the form does not turn an unset
                // date picker into a default date, and validation reports the missing birthday.
                Assert.Equal("Birthday is empty", RemoteClientFacade.ValidateRemoteClient(saved));
            }

            client.LegalFirstName = "A";
            // A one-letter first name already counts as empty.
            Assert.Equal("Legal First Name is empty", RemoteClientFacade.ValidateRemoteClient(client));
            client.LegalLastName = null;
            // The first name is still "A", yet the last-name message is reported, so the last name
            // is checked before the first.
            Assert.Equal("Legal Last Name is empty", RemoteClientFacade.ValidateRemoteClient(client));
            // The birthday is reported only once both names pass, and a null client is caught
            // before any field is read.
            Assert.Equal("Birthday is empty", RemoteClientFacade.ValidateRemoteClient(new Client { LegalLastName = "NOVAK", LegalFirstName = "ANNA" }));
            Assert.Equal("Client is null", RemoteClientFacade.ValidateRemoteClient(null));
        }

        [Fact]
        public void AssigningACloudClientNeedsAValidNumberBirthdayAndNames()
        {
            var service = TestDatabase.Start();
            string error;

            // A five-digit Medicaid and the SSN "1-2" are refused together, before any lookup;
            // null is returned and error is set.
            Assert.Null(RemoteClientFacade.AssignRemoteClient(new LocalClient { Medicaid = "12345", SSN = "1-2", FirstName = "A", LastName = "B", DOB = DateTime.Today },
                                                             service.ClientService, out error));
            Assert.Equal("Both Medicaid number and SSN are invalid or empty. Please, fix them.", error);
            // With a valid Medicaid but no DOB, the birth-date check is reached next.
            Assert.Null(RemoteClientFacade.AssignRemoteClient(new LocalClient { Medicaid = "222222222222", FirstName = "MARY", LastName = "DOE" },
                                                             service.ClientService, out error));
            Assert.Equal("Date of Birth is empty. Please, enter it.", error);
            // Medicaid 222222222222 belongs to cloud client 2, whose SSN differs from 111-11-1111,
            // so assignment stops with the mismatch message; StartsWith allows further text after
            // that first sentence.
            Assert.Null(RemoteClientFacade.AssignRemoteClient(new LocalClient { Medicaid = "222222222222", SSN = "111-11-1111", FirstName = "MARY", LastName = "DOE", DOB = DateTime.Today },
                                                             service.ClientService, out error));
            Assert.StartsWith("Client with same Medicaid Number, but with another SSN found in central client database.", error);

            // the cloud client's form closed without saving: no local client is matched to the unsaved one
            var forms = new List<string>();
            // The call does not return while the cloud client's form is open, so a WinForms timer,
            // whose Tick runs on the UI thread inside that form's message loop, closes every open
            // form every 50 ms and records each form's type name.
            using (var timer = new Timer { Interval = 50 })
            {
                timer.Tick += (s, e) => Application.OpenForms.Cast<Form>().ToList().ForEach(f => { forms.Add(f.GetType().Name); f.Close(); });
                timer.Start();
                Assert.Null(RemoteClientFacade.AssignRemoteClient(new LocalClient { Medicaid = "987650000002", SSN = "987-65-0002", FirstName = "EVA", LastName = "NEW", DOB = DateTime.Today },
                                                                 service.ClientService, out error));
            }
            // Only ClientForm was ever open, and closing it without saving made AssignRemoteClient
            // return null.
            Assert.Equal(new[] { "ClientForm" }, forms.Distinct());
        }

        [Fact]
        public void FixFormComparesTheFieldsAndCopiesADifferentOneIntoTheLocalClient()
        {
            var service = TestDatabase.Start();
            var remote = RemoteClientFacade.GetById(2);
            // The local client takes its birth date from cloud client 2 and gets a different first
            // name and no marital status, so the grid should show some fields equal and others
            // different.
            var local = new LocalClient { FirstName = "MARIE", LastName = "DOE", Medicaid = "222222222222", SSN = "222-22-2222", DOB = remote.BirthDate, RaceId = 2 };

            using (var form = new LocalClientFixForm(remote, local, service.ClientService))
            {
                var grid = (DataGridView)form.Controls["gvFields"];
                // action reads the cAction cell of the row whose cField names the field: "=" where
                // both clients agree and "<<" where they differ.
                Func<string, string> action = field => grid.Rows.Cast<DataGridViewRow>().Single(r => (string)r.Cells["cField"].Value == field).Cells["cAction"].Value as string;
                Assert.Equal("=", action("Medicaid"));
                Assert.Equal("=", action("DOB"));
                Assert.Equal("=", action("Race"));
                Assert.Equal("<<", action("First Name"));
                Assert.Equal("<<", action("Marital Status"));

                // The click handler is private, so it is invoked through reflection with cell
                // arguments for the cAction column of the given row.
                Action<int> click = row => typeof(LocalClientFixForm).GetMethod("gvFields_CellContentClick", BindingFlags.NonPublic | BindingFlags.Instance)
                                                                     .Invoke(form, new object[] { grid, new DataGridViewCellEventArgs(grid.Columns["cAction"].Index, row) });
                click(grid.Rows.Cast<DataGridViewRow>().Single(r => (string)r.Cells["cField"].Value == "Marital Status").Index);

                // Clicking the Marital Status row copied the cloud value 3 into the local client
                // and turned that row to "=", while First Name keeps its local value because its
                // row was not clicked.
                Assert.Equal(3, local.MaritalId);
                Assert.Equal("=", action("Marital Status"));
                Assert.Equal("MARIE", local.FirstName);

                // a click on the action column's header copies nothing
                click(-1);
                // After the header click, First Name must still be marked as different.
                Assert.Equal("<<", action("First Name"));
            }
        }

        [Fact]
        public void SofSaveCapturesTheEditedForm()
        {
            var sof = new SOFModel { ClientName = "DOE, MARY", DateSigned = DateTime.Today, ScheduleDate = DateTime.Today };
            // The form edits the given SOFModel in place.
            using (var form = new SOFForm(sof))
            {
                form.Show();
                // Controls.Find with true also searches nested containers, so each control is
                // found wherever it sits on the form.
                form.Controls.Find("teManager", true)[0].Text = "Jane Case";
                form.Controls.Find("teComment", true)[0].Text = "Needs a lift";
                ((RadioButton)form.Controls.Find("rRound", true)[0]).Checked = true;
                ((RadioButton)form.Controls.Find("rbRenewal", true)[0]).Checked = true;
                ((Button)form.Controls.Find("button2", true)[0]).PerformClick();

                // After the button2 click, the same model object, not a copy, holds the typed
                // manager and comment, the round-trip flag and the Renewal type.
                Assert.Same(sof, form.SOF);
                Assert.Equal(new object[] { "Jane Case", "Needs a lift", true, SOFType.Renewal },
                             new object[] { sof.ManagerName, sof.Comment, sof.RoundTrip, sof.Type });
            }
        }
    }
}
