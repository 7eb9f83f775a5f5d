/*
 * Four client edit permission levels, with None as the zero default.
 */
namespace TELBELIA.Persistence.Facade.Cloud.Common
{
    public enum ClientEditPermission
    {
        None,
        Create,
        EditAll,
        EditLocal,
    }
}
