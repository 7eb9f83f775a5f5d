/*
 * Meal, menu and delivery enums. HDMMealType adds All at 0 to the same values 1 to 4 that
 * MOWMealType uses, so a cast between them keeps its meaning for 1 to 4, while MOWMealType has no
 * member for 0.
 */
using System;
using System.Linq.Expressions;
using DBMapper;

namespace TELBELIA.DomainModel.HDM.Enum
{
    public enum HDMMealType
    {
        All = 0,
        Breakfast = 1,
        Dinner = 2,
        Lunch = 3,
        ShelfStable = 4
    }

    public enum MOWMealType
    {
        Breakfast = 1,
        Dinner = 2,
        Lunch = 3,
        ShelfStable = 4
    }

    public enum MenuType
    {
        Unknown = 0,
        Kosher = 1,
        Korean = 2,
        Chinese = 3,
        Nepalian = 4,
        Vietnamese = 5,
        European = 6
    }

    public enum MealDeliveryType
    {
        None = 0,
        AtHand = 1,
        AtHome = 2,
        Freezer = 3,
        Cross = 4,
    }
}
