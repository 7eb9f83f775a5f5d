using System;

namespace TELBELIA.DomainModel.HDM.Enum
{
    /// <summary>
    /// Values start at 1, so the default 0 matches no named meal type.
    /// </summary>
    public enum MealType
    {
        /// <summary>
        /// 1
        /// </summary>
        Breakfast = 1,
        /// <summary>
        /// 2
        /// </summary>
        Lunch = 2,
        /// <summary>
        /// 3
        /// </summary>
        Dinner = 3,
        /// <summary>
        /// 4
        /// </summary>
        ShelfStable = 4
    }
}
