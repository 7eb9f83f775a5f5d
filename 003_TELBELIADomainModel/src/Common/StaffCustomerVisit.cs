/*
 * Records whether a staff customer was visited on a given date, linked by CustomerId, and maps it
 * to staff.customer_visit.
 */
using DBMapper;
using System;

namespace TELBELIA.DomainModel.Common {
    public class StaffCustomerVisit {
        public int Id { get; set; }

        /// <summary>
        /// Refers to StaffCustomer.Id; nothing in this class checks that the customer exists.
        /// </summary>
        public int CustomerId { get; set; }

        public bool Visited { get; set; }

        public DateTime Date { get; set; }

        public class StaffCustomerVisitMap : BaseMap<StaffCustomerVisit> {
            public StaffCustomerVisitMap() {
                Table("staff.customer_visit");
                Map(x => x.Id).Identity();
                MapAll();
            }
        }
    }
}
