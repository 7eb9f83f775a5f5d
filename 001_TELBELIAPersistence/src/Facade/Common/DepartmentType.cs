/*
 * Three department kinds, each pinned to a fixed integer code.
 */
namespace TELBELIA.Persistence.Facade.Common
{
    public enum DepartmentType
    {
        EVNENIA = 42,
        PCS = 43,
        HDM = 44
    }
}
