using System;

namespace TELBELIA.DomainModel.HDM.Enum
{
    public static class MOWMeakTypeOrder
    {

        public static MOWMealType[] sorted = new MOWMealType[]{MOWMealType.Breakfast,
			 MOWMealType.Lunch, MOWMealType.Dinner, MOWMealType.ShelfStable};
    }
}
