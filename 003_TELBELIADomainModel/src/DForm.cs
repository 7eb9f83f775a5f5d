/*
 * Models a dynamic form as a DForm that owns a list of code/value pairs, and each table gets its
 * own map. Both maps use MapAll with an identity key. A DFormValue points back to its form through
 * DFormId.
 */
using DBMapper;
using DBMapper.Attributes;
using DBMapper.InnerKeeper;
using System.Collections.Generic;

namespace TELBELIA.DomainModel
{
    /// <summary>
    /// Значение динамической формы
    /// Используем свойства и мапер, а не ссылки, чтобы сущности не трогали мапер при select * 
    /// </summary>
    public class DFormValue
    {
        public int DFormValueId { get; set; }
        public int DFormId { get; set; }
        /// <summary>
        /// ClientCarePlan.GetSchedule reads codes such as "care-3" and turns the part after "care-"
        /// into the integer key 3, so a code with that prefix must end in digits.
        /// </summary>
        public string Code { get; set; }
        public string Value { get; set; }

        public class DFormValueMap : BaseMap<DFormValue>
        {
            public DFormValueMap()
            {
                Table("telbelia_global.dformvalue");
                Map(x => x.DFormValueId).Identity();
                MapAll();
            }
        }
    }

    /// <summary>
    /// Динамическая форма
    /// </summary>
    public class DForm
    {
        public int DFormId { get; set; }

        public List<DFormValue> Values { get; set; }

        /// <summary>
        /// Values starts empty, so GetSchedule can enumerate it even when no values were loaded.
        /// </summary>
        public DForm() {
            Values = new List<DFormValue>();
        } 

        public class DFormMap : BaseMap<DForm>
        {
            public DFormMap()
            {
                Table("telbelia_global.dform");
                Map(x => x.DFormId).Identity();
                MapAll();
            }
        }
    }
}
