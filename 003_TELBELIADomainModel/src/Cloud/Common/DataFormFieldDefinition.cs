/*
 * One field within a form definition. DataFormDefinitionId links it to its DataFormDefinition, and
 * Code and ParentCode name the field and its parent. DataType, DefaultValue and Format are kept as
 * plain strings, and Sort gives its order. The map names telbelia_global.dataformfielddefinition,
 * calls Identity on the key, and calls MapAll.
 */
using System;
using System.Linq.Expressions;
using System.Data.Linq.Mapping;
using DBMapper;

namespace TELBELIA.DomainModel.Cloud.Common
{
    public class DataFormFieldDefinition
    {
        public int DataFormFieldDefinitionId { get; set; }
        public int DataFormDefinitionId { get; set; }

        public string DataType { get; set; }
        public string Title { get; set; }
        public string Code { get; set; }
        /// <summary>
        /// Holds a Code value of another field, as text, not a numeric id.
        /// </summary>
        public string ParentCode { get; set; }

        public bool IsActive { get; set; }

        public int Sort { get; set; }

        public string DefaultValue { get; set; }
        public string Format { get; set; }

        public DateTime DateCreate { get; set; }
        public DateTime DateUpdate { get; set; }
        public string UserCreate { get; set; }
        public string UserUpdate { get; set; }

        public class DataFormFieldDefinitionMap : BaseMap<DataFormFieldDefinition>
        {
            public DataFormFieldDefinitionMap()
            {
                Table("telbelia_global.dataformfielddefinition");
                Map(x => x.DataFormFieldDefinitionId).Identity();
                MapAll();
            }
        }
    }
}
