/*
 * Configures the department program from its app settings and connection strings: the constructor
 * builds the single company from Company, Department and DepartmentType, and Initialize later
 * opens the local and cloud connectors, makes the local one the default and starts
 * CommonUserService with the configured users table.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Configuration;
using DBMapper.Service;
using TELBELIA.Common;
using TELBELIA.DomainModel.Billing;
using TELBELIA.Persistence.Facade.Common;

namespace TELBELIA
{
    /// <summary>
    /// The department program's application service: its company, its local and cloud connections, its clients
    /// </summary>
    public class DepartmentApplicationService : ClientApplicationService
    {
        readonly NameValueCollection settings_;
        readonly ConnectionStringSettingsCollection connections_;

        public DepartmentApplicationService(NameValueCollection settings, ConnectionStringSettingsCollection connections)
        {
            settings_ = settings;
            connections_ = connections;
            Company = new ServiceCompany
            {
                Name = settings["Company"],
                Department = settings["Department"],
                DepartmentType = settings["DepartmentType"],
            };
            Title = Company.Name;
        }

        public override ServiceType? DepartmentType
        {
            get
            {
                ServiceType type;
                // Parsing ignores case; a missing DepartmentType or text that is neither a
                // ServiceType name nor a number gives null, and a number is accepted even when no
                // member has that value.
                return Enum.TryParse(Company?.DepartmentType, true, out type) ? type : (ServiceType?)null;
            }
        }

        public override ServiceCompany Company { get; set; }

        public override List<ServiceCompany> Companies()
        {
            return new List<ServiceCompany> { Company };
        }

        public override void Initialize()
        {
            // Both "Local" and "Cloud" entries must exist; the collection returns null for a
            // missing name, so reading ConnectionString then throws.
            localConnector_ = new Connector(connections_["Local"].ConnectionString);
            cloudConnector_ = new Connector(connections_["Cloud"].ConnectionString);
            Connector.Default = localConnector_;
            CommonUserService.Initialize(settings_["UsersTable"]);
        }

        public override string CurrentUserName
        {
            // Null when no user is current.
            get { return CommonUserService.Current?.Name; }
        }

        protected override LocalClientService CreateClientService()
        {
            return new DepartmentClientService();
        }
    }
}
