/*
 * Tests login, role checks and the matching of local users to cloud users against the seeded
 * databases, choosing the department and users table for each test through TestDatabase.Start.
 * Tests that change tables add their own rows and remove them in finally, and the login test
 * restarts the default service afterwards so later tests see DEP1 and the users table again.
 */
using System.Collections.Generic;
using System.Linq;
using TELBELIA.DomainModel.Common;
using TELBELIA.Persistence.Facade.Cloud.Common;
using TELBELIA.Persistence.Facade.Common;
using Xunit;

namespace TELBELIA.Tests
{
    public class UserTests
    {
        [Fact]
        public void SeededUserLogsInWithItsRolesAndAWrongPasswordIsRefused()
        {
            TestDatabase.Start();

            Assert.False(CommonUserService.Login(1, "wrong"));
            // A refused login must leave no current user behind.
            Assert.Null(CommonUserService.Current);
            Assert.True(CommonUserService.Login(1, "admin"));
            RemoteUserService.LoadRemoteUser(CommonUserService.Current);

            Assert.Equal("Admin", ClientApplicationService.Current.CurrentUserName);
            Assert.True(CommonUserService.HasDepartmentAdmin);
            Assert.True(RemoteUserService.HasRemoteRole("HR_CHART"));
            Assert.False(CommonUserService.HasSuperAdmin);
        }

        [Fact]
        public void LoginAcceptsBothPasswordHashesAndNoPlainPasswordEvenOfASingleUser()
        {
            TestDatabase.Start("NO_DEPARTMENT", "login_test_users");
            TestDatabase.Execute("create table if not exists login_test_users like users");
            try
            {
                TestDatabase.Execute("delete from login_test_users");
                TestDatabase.Execute("insert into login_test_users (UserId, Name, Password) values " +
                                     $"(1, 'New', '{Utils.text.EncodeUserPasswordBase64("one")}'), (2, 'Old', '{Utils.text.EncodeUserPasswordUnicode("two")}'), (3, 'Plain', 'three')");
                CommonUserService.Reset();

                Assert.Equal("New", CommonUserService.CheckLogin(1, "one")?.Name);
                Assert.Equal("Old", CommonUserService.CheckLogin(2, "two")?.Name);
                // A correct password of another user is refused.
                Assert.Null(CommonUserService.CheckLogin(1, "two"));
                Assert.Null(CommonUserService.CheckLogin(3, "three"));

                TestDatabase.Execute("delete from login_test_users where UserId <> 3");
                CommonUserService.Reset();
                // The plain password stays refused even when its user is the only row in the
                // table.
                Assert.Null(CommonUserService.CheckLogin(3, "three"));
            }
            finally
            {
                TestDatabase.Execute("drop table login_test_users");
                TestDatabase.Start();
                CommonUserService.Reset();
            }
        }

        [Fact]
        public void SuperAdminHasEveryRoleAndARoleOfAnotherDepartmentIsNotADepartmentRole()
        {
            var clerk = new CommonUser { RemoteUserId = 2 };
            TestDatabase.Start("TRANSPORT");
            // The clerk is loaded under TRANSPORT, and the DEP1 check below runs without reloading
            // it, yet gives the opposite department-role result.
            RemoteUserService.LoadRemoteUser(clerk);
            Assert.True(RemoteUserService.HasRemoteRole("EDIT_CLIENT_CONTACTS"));
            Assert.False(RemoteUserService.HasDepartmentRole("EDIT_CLIENT_CONTACTS"));

            TestDatabase.Start("DEP1");
            Assert.True(RemoteUserService.HasDepartmentRole("EDIT_CLIENT_CONTACTS"));
            Assert.False(RemoteUserService.HasRemoteRole("DEP_ADMIN"));

            // Gives user 2 RoleId 1 under the fixed row id 901, which the finally block deletes;
            // with it the clerk must pass checks it failed before, DEP_ADMIN among them.
            TestDatabase.Execute("insert into telbelia_global.userroleindex (UserRoleIndexId, UserId, RoleId) values (901, 2, 1)");
            try
            {
                TestDatabase.Start("TRANSPORT");
                RemoteUserService.LoadRemoteUser(clerk);
                Assert.True(RemoteUserService.HasDepartmentRole("DEP_ADMIN"));
                Assert.True(RemoteUserService.HasRemoteRole("HR_CHART"));
            }
            finally
            {
                TestDatabase.Execute("delete from telbelia_global.userroleindex where UserRoleIndexId = 901");
            }
        }

        [Fact]
        public void LocalUsersAreMatchedToCloudUsersByRemoteIdElseByEmail()
        {
            TestDatabase.Start();
            UserFacade.Reset();
            var users = new List<CommonUser>
            {
                new CommonUser { UserId = 11, RemoteUserId = 1, Email = "other@telbelia.example", Name = "Local admin" },
                new CommonUser { UserId = 12, Email = "CLERK@telbelia.example", Name = "Local clerk" },
                new CommonUser { UserId = 13, Email = "nobody@telbelia.example", Name = "Unknown" },
            };

            // Expected: user 13 matches nothing and is dropped; user 11 takes the name, email and
            // initials of cloud user 1 although its own email differs, so the remote id wins; user
            // 12 has no remote id and is matched by an email that differs only in case, taking
            // cloud id 2 and its password.
            var result = CommonUserService.LoadRemoteUsers(users, 1);

            Assert.DoesNotContain(result, x => x.UserId == 13);
            var admin = result.Single(x => x.UserId == 11);
            Assert.Equal(new object[] { "Admin", "admin@telbelia.example", "AD" }, new object[] { admin.Name, admin.Email, admin.Initials });
            var clerk = result.Single(x => x.UserId == 12);
            Assert.Equal(2, clerk.RemoteUserId);
            Assert.Equal(Utils.text.EncodeUserPasswordBase64("clerk"), clerk.Password);
        }
    }
}
