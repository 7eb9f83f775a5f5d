/*
 * A plain holder for a child's sign entry; it has no mapping, and PickupPersonId may be null.
 */
using System;

namespace TELBELIA.DomainModel.Cloud.CheckIn {
  public class ChildSign {
    public int ChildId { get; set; }
    public SignType Type { get; set; }
    public string Signature { get; set; }
    public DateTime SignTime { get; set; }
    public int? PickupPersonId { get; set; }
  }
}
