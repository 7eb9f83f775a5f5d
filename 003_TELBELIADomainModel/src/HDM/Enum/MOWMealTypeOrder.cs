/*
 * Holds a fixed order of four MOWMealType values; a value's array index is its rank, so Lunch
 * ranks 1.
 */
using System;

namespace TELBELIA.DomainModel.HDM.Enum
{
    public static class MOWMealTypeOrder
    {

        public static MOWMealType[] sorted = new MOWMealType[]{MOWMealType.Breakfast,
			 MOWMealType.Lunch, MOWMealType.Dinner, MOWMealType.ShelfStable};
    }
}
