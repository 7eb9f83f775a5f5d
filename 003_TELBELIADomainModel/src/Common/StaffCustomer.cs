/*
 * Represents a customer in the staff schema with names, customer and group codes, and a list of
 * eligibility entries, mapped to the staff.customer table.
 */
using DBMapper;
using System.Collections.Generic;

namespace TELBELIA.DomainModel.Common {
    public class StaffCustomer {
        public int Id { get; set; }

        public string Lastname { get; set; }
        public string Firstname { get; set; }
        public string CustomerCode { get; set; }
        public string GroupCode { get; set; }


        /// <summary>
        /// Each StaffCustomerEligibility links back through its CustomerId; this class does not
        /// fill the list itself.
        /// </summary>
        public IList<StaffCustomerEligibility> Eligibilities { get; set; }

        public class StaffCustomerMap : BaseMap<StaffCustomer> {
            public StaffCustomerMap() {
                Table("staff.customer");
                Map(x => x.Id).Identity();
                MapAll();
            }
        }
    }
}
