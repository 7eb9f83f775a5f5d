/*
 * Transport robot task, manifest and office states; each enum's zero member (ForRestart, None,
 * Unspecified) is its default value.
 */
using System;
using System.Linq.Expressions;

namespace TELBELIA.DomainModel.Transport
{
    public enum RobotTaskStatus
    {
        ForRestart = 0,
        Progress = 1,
        Completed = 2,
        Downloaded = 3,
    }

    public enum ManifestStatus
    {
        None = 0,
        Scheduled = 1,
        Cancelled = 2,
        Modified = 3,
    }

    public enum OfficeType
    {
        Unspecified = 0,

        EVNENIACenter = 1,
        DOCTOR = 2,
        HOSPITAL = 3,
    }
}
