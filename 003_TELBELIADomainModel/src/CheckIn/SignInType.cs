/*
 * Sign direction where Out is 0, so a default value means Out.
 */
namespace TELBELIA.DomainModel.CheckIn
{
    public enum SignInType
    {
        In = 1, Out = 0
    }
}
