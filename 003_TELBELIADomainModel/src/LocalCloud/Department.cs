using DBMapper;
using DBMapper.Attributes;
using DBMapper.InnerKeeper;

namespace TELBELIA.DomainModel.LocalCloud
{
    /// <summary>
    /// Подразделение
    /// </summary>
    public class Department
    {
        /// <summary>
        /// внутренний ID
        /// </summary>
        public int DepartmentId { get; set; }

        /// <summary>
        /// UniqueId is separate from the internal DepartmentId.
        /// </summary>
        public string UniqueId { get; set; }
        /// <summary>
        /// Название подразделения
        /// </summary>
        public string Title { get; set; }

        /// <summary>
        /// ParentId для центров
        /// </summary>
        public int? ParentId { get; set; }

        /// <summary>
        /// Наименование базы
        /// </summary>
        public string Database { get; set; }

        /// <summary>
        /// маппинг к БД
        /// </summary>
        public class DepartmentMap : BaseMap<Department>
        {
            public DepartmentMap()
            {
                Table("telbelia_global.department");
                // DepartmentId is the identity column. ParentId, Title and Database go through
                // MapAll.
                Map(x => x.DepartmentId).Identity();
                MapAll();
            }
        }
    }
}
