/*
 * Binds employee records to the personal.vCheckInEmployees source through the nested
 * CheckInEmployeeMap, with EmployeeId read from the Id column as the identity key.
 */
using DBMapper;

namespace TELBELIA.DomainModel.Cloud.CheckIn {
  public class CheckInEmployee {
    public int EmployeeId { get; set; }
    public string FirstName { get; set; }
    public string LastName { get; set; }

    public class CheckInEmployeeMap : BaseMap<CheckInEmployee> {
      public CheckInEmployeeMap() {
        Table("personal.vCheckInEmployees");
        Map(x => x.EmployeeId).Column("Id").Identity();
        Map(x => x.FirstName, x => x.LastName);
      }
    }
  }
}
