/*
 * Records one dated eligibility value for a staff customer, linked by CustomerId, and maps it to
 * the staff.customer_eligibility table.
 */
using DBMapper;
using System;

namespace TELBELIA.DomainModel.Common {
    public class StaffCustomerEligibility {
        public int Id { get; set; }

        public int CustomerId { get; set; }

        /// <summary>
        /// Eligibility is free text; no set of allowed values is enforced here.
        /// </summary>
        public string Eligibility { get; set; }

        public DateTime Date { get; set; }

        public class StaffCustomerEligibilityMap : BaseMap<StaffCustomerEligibility> {
            public StaffCustomerEligibilityMap() {
                Table("staff.customer_eligibility");
                Map(x => x.Id).Identity();
                MapAll();
            }
        }
    }
}
