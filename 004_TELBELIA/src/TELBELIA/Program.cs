/*
 * Sets up the local and remote connections from the config file, then registers and initializes
 * the department service. It then asks the user to log in, loads that user's remote record and
 * runs the main window until it closes.
 */
using System;
using System.Configuration;
using System.Linq;
using System.Windows.Forms;
using TELBELIA.Persistence.Facade.Common;

namespace TELBELIA
{
    static class Program
    {
        /// <summary>
        /// Reads the settings, connects to the databases, logs the user in and opens the main window
        /// </summary>
        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);

            var connections = ConfigurationManager.ConnectionStrings;
            // Both the "Local" and "RemoteServer" connection strings must exist; for a missing
            // name the indexer returns null and this line throws.
            CMN.Adapt.ConnectionString = connections["Local"].ConnectionString;
            RemoteServer.Environment.Configure(connections["RemoteServer"].ConnectionString);

            var service = new DepartmentApplicationService(ConfigurationManager.AppSettings, connections);
            ClientApplicationService.Current = service;
            service.Initialize();

            // Hidden users are left out of the login list.
            Utils.Service.Login.Authentificate(() => CommonUserService.GetWithoutRemote(true).Where(x => !x.IsHidden).Cast<object>().ToList(),
                                               CommonUserService.Login, "UserId", "Name");
            // If no user is current after the login step, Main returns without opening a window.
            if (CommonUserService.Current == null)
                return;
            RemoteUserService.LoadRemoteUser(CommonUserService.Current);

            Application.Run(new MainForm(service));
        }
    }
}
