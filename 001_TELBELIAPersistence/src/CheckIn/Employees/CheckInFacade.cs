using System;
using DBMapper;
using TELBELIA.DomainModel.CheckIn.Employees;

namespace TELBELIA.Persistence.CheckIn.Employees
{
    /// <summary>
    /// Represents a Persistence Facade to access EmployeeCheckIn
    /// </summary>
    public class CheckInFacade : BaseFacade<EmployeeCheckIn>
    {
        private static CheckInFacade instance_ = null;

        /// <summary>
        /// Hides the base Instance so callers get a CheckInFacade; it is created on first access
        /// and then reused.
        /// </summary>
        public static new CheckInFacade Instance
        {
            get { return instance_ ?? (instance_ = new CheckInFacade()); }
        }

        /// <summary>
        /// Create a new <see cref="EmployeeCheckIn"/> record and save into the database
        /// </summary>
        /// <param name="employee">The employee's id</param>
        /// <param name="type">The Type of the sign (0: in, 1: out)</param>
        /// <param name="signature">The Employee's sign</param>
        public void Create(uint employee, uint type, string signature)
        {
            // Time is the local clock at the call, and Location is always 1 for records created
            // here.
            EmployeeCheckIn checkin = new EmployeeCheckIn
            {
                Employee = employee,
                Type = type,
                Signature = signature,
                Time = DateTime.Now,
                Location = 1
            };

            this.Save(checkin);
        }

    }
}
