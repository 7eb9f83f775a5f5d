/*
 * Records a child's visit for a date by passing a ChildVisit with fixed Status and Meals values to
 * InsertOnDuplicateUpdate, selecting Status.
 */
using DBMapper;
using TELBELIA.DomainModel.CheckIn.Childcare;
using System;

namespace TELBELIA.Persistence.CheckIn.Childcare
{
    public class ChildVisitFacade : BaseFacade<ChildVisit>
    {
        public static void Create(uint client, DateTime date)
        {
            var visit = new ChildVisit { Status = 1, Client = client, Date = date, Meals = "11110" };
            Instance.InsertOnDuplicateUpdate(visit, x => x.Status);
        }
    }
}
