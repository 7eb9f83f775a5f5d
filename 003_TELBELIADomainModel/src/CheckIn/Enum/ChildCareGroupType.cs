/*
 * Holds a single group kind, PreK at 4, so zero has no name.
 */
using System;

namespace TELBELIA.DomainModel.CheckIn.Enum
{
    public enum ChildCareGroupType
    {
        PreK = 4
    }
}
