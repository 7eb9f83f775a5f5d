/*
 * Holds one check-in sign and, through the nested CheckInSignMap, ties it to the personal.signs
 * table, with SignId as the identity column id.
 */
using System;
using DBMapper;

namespace TELBELIA.DomainModel.Cloud.CheckIn {
  public class CheckInSign {
    public int SignId { get; set; }
    public int EmployeeId { get; set; }
    public SignType Type { get; set; }
    public LocationType Location { get; set; }
    public string Signature { get; set; }
    public DateTime SignTime { get; set; }

    public class CheckInSignMap : BaseMap<CheckInSign> {
      public CheckInSignMap() {
        Table("personal.signs");
        Map(x => x.SignId).Column("id").Identity();
        Map(x => x.EmployeeId).Column("employee");
        Map(x => x.Type, x => x.Signature, x => x.Location);
        // Only SignTime and EmployeeId get explicit column names, time and employee.
        Map(x => x.SignTime).Column("time");
      }
    }
  }
}
