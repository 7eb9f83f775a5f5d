/*
 * Contract for creating and fetching chart items by chart type id, exposing a read-only flag,
 * employee name and SSN, a group-id delegate and a database connection.
 */
using System.Data;
using TELBELIA.DomainModel.Personal;

namespace TELBELIA.Persistence.Facade.Personal
{
    public interface IChartItemService
    {
        ChartItemService.GetGroupDelegate GetGroupId { get; set; }
        bool ReadOnly { get; }
        void ResetChart();
        ChartItem Create(int chartTypeId);
        string SSN { get; }
        ChartItem Get(int chartTypeId);
        string EmployeeName { get; }
        IDbConnection Connection { get; }
    }
}
