/*
 * A plain data holder with no database map. It combines a department's name, type, phone and fax
 * with a service company's contact details, address, facility, transport manager, domain and a
 * hidden flag.
 */
using TELBELIA.DomainModel.Cloud;

namespace TELBELIA.Common
{
    public class ServiceCompany
    {
        public string DepartmentName { get; set; }
        public string DepartmentPhone { get; set; }
        public string DepartmentFax { get; set; }

        public string Name { get; set; }
        public string Phone { get; set; }
        public string Fax { get; set; }
        public string Address { get; set; }
        public string City { get; set; }
        public string State { get; set; }
        public string Zip { get; set; }
        public string Facility { get; set; }
        public string TransportManager { get; set; }
        public string EMail { get; set; }
        public string TransportManagerPhone { get; set; }
        public string Domain { get; set; }
        public string Department { get; set; }
        public string DepartmentType { get; set; }
        public bool IsHidden { get; set; }
    }
}
