/*
 * Four outcomes of adding a client: nothing, or creating it locally, remotely or both.
 */
namespace TELBELIA.Persistence.Forms.Cloud.Common
{
  public enum AddClientResult
  {
    None,

    CreateBoth,
    CreateLocal,
    CreateRemote,
  }
}
