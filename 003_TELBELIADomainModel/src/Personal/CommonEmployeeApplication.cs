/*
 * Links an EmployeeId to a DepartmentId with an optional Date, TrainingId and TrainingDate, stored
 * in personal.dep_application.
 */
using System;
using DBMapper;
using System.Linq.Expressions;

namespace TELBELIA.DomainModel.Personal
{
     public class CommonEmployeeApplication
    {

        public int CommonEmployeeApplicationId { get; set; }


        public DateTime? Date { get; set; }
     
        public int EmployeeId { get; set; }

        public int DepartmentId { get; set; }

        public DateTime? DateRecord { get; set; }

        public int? TrainingId { get; set; }

        public DateTime? TrainingDate { get; set; }


        public class CommonEmployeeApplicationMap : BaseMap<CommonEmployeeApplication>
     {
     public CommonEmployeeApplicationMap()
            {

                Table("personal.dep_application");
                // Columns are listed one by one and MapAll is not called, so only the properties
                // named here are handed to the mapper.
                Map(x => x.CommonEmployeeApplicationId).Column("id").Identity();
                Map(x => x.Date);
                Map(x => x.TrainingId).Column("training");
                Map(x => x.EmployeeId).Column("employee");
                Map(x => x.DepartmentId).Column("department");
                Map(x => x.TrainingDate).Column("training_date");
     }
   }
    }
}
