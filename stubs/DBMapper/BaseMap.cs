// Replacement for the maker's DBMapper library (not available): the mapping side.
// Maps are the BaseMap<T> subclasses nested in the entities; nothing registers them,
// so BaseMap.For(type) finds the map of a type in its assembly by reflection.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Reflection;

namespace DBMapper
{
    public class ColumnMap
    {
        public PropertyInfo Property { get; set; }
        public string Name { get; set; }
        public bool IsIdentity { get; set; }
        public bool IsGenerated { get; set; }
    }

    /// <summary>What Map(...) returns: the columns it mapped, to be named and flagged.</summary>
    public class PropertyMap
    {
        readonly List<ColumnMap> columns_;
        internal PropertyMap(List<ColumnMap> columns) { columns_ = columns; }

        public PropertyMap Column(string name) { columns_.ForEach(c => c.Name = name); return this; }
        public PropertyMap Identity() { columns_.ForEach(c => c.IsIdentity = true); return this; }
        public PropertyMap Generated() { columns_.ForEach(c => c.IsGenerated = true); return this; }
    }

    public abstract class BaseMap
    {
        static readonly Dictionary<Type, BaseMap> maps_ = new Dictionary<Type, BaseMap>();

        internal string TableName;
        internal readonly List<ColumnMap> Columns = new List<ColumnMap>();
        internal readonly List<ColumnMap> UniqueIndex = new List<ColumnMap>();

        internal abstract string SqlTable { get; }

        /// <summary>The first column marked Identity is the key.</summary>
        internal ColumnMap Key => Columns.FirstOrDefault(c => c.IsIdentity);

        internal ColumnMap Find(string column) =>
            Columns.FirstOrDefault(c => string.Equals(c.Name, column, StringComparison.OrdinalIgnoreCase));

        internal ColumnMap ForProperty(MemberInfo member) =>
            Columns.FirstOrDefault(c => c.Property.Name == member.Name);

        internal string ColumnOf(MemberInfo member) => ForProperty(member)?.Name ?? member.Name;

        public static BaseMap For(Type type)
        {
            lock (maps_)
            {
                BaseMap map;
                if (maps_.TryGetValue(type, out map)) return map;
                var mapBase = typeof(BaseMap<>).MakeGenericType(type);
                var mapType = type.GetNestedTypes().Concat(type.Assembly.GetTypes())
                                  .FirstOrDefault(t => !t.IsAbstract && mapBase.IsAssignableFrom(t));
                if (mapType == null)
                    throw new InvalidOperationException("No map for " + type.FullName);
                map = (BaseMap)Activator.CreateInstance(mapType);
                maps_[type] = map;
                return map;
            }
        }

        internal static bool IsScalar(Type type)
        {
            type = Nullable.GetUnderlyingType(type) ?? type;
            return type.IsPrimitive || type.IsEnum || type == typeof(string) || type == typeof(DateTime) ||
                   type == typeof(decimal) || type == typeof(byte[]) || type == typeof(Guid) || type == typeof(TimeSpan);
        }

        /// <summary>The properties named by selectors: x => x.A or x => new { x.A, x.B }.</summary>
        internal static IEnumerable<PropertyInfo> Members(LambdaExpression selector)
        {
            var body = selector.Body;
            while (body is UnaryExpression u) body = u.Operand;
            if (body is NewExpression n)
                return n.Arguments.SelectMany(a => Members(Expression.Lambda(a, selector.Parameters)));
            if (body is MemberExpression m && m.Member is PropertyInfo p)
                return new[] { p };
            throw new NotSupportedException("Not a property selector: " + selector);
        }
    }

    public abstract class BaseMap<T> : BaseMap
    {
        public static string OverrideTable { get; set; }

        internal override string SqlTable => OverrideTable ?? TableName;

        internal static BaseMap<T> Current => (BaseMap<T>)For(typeof(T));

        public void Table(string name) { TableName = name; }

        public PropertyMap Map(params Expression<Func<T, object>>[] properties)
        {
            var mapped = new List<ColumnMap>();
            foreach (var p in properties.SelectMany(Members))
            {
                Columns.RemoveAll(c => c.Property.Name == p.Name);
                var column = new ColumnMap { Property = p, Name = p.Name };
                Columns.Add(column);
                mapped.Add(column);
            }
            return new PropertyMap(mapped);
        }

        /// <summary>Maps every public read/write scalar property not mapped yet, except those given.</summary>
        public void MapAll(params Expression<Func<T, object>>[] except)
        {
            var skip = new HashSet<string>(except.SelectMany(Members).Select(p => p.Name));
            foreach (var p in typeof(T).GetProperties(BindingFlags.Public | BindingFlags.Instance))
                if (p.CanRead && p.GetSetMethod() != null && IsScalar(p.PropertyType) && !skip.Contains(p.Name) &&
                    !Columns.Any(c => c.Property.Name == p.Name))
                    Columns.Add(new ColumnMap { Property = p, Name = p.Name });
        }

        public void AddUniqueIndex(params Expression<Func<T, object>>[] properties)
        {
            foreach (var p in properties.SelectMany(Members))
                UniqueIndex.Add(Columns.FirstOrDefault(c => c.Property.Name == p.Name) ?? new ColumnMap { Property = p, Name = p.Name });
        }
    }
}

namespace DBMapper.Attributes { internal static class Namespace { } }
namespace DBMapper.InnerKeeper { internal static class Namespace { } }
namespace DBMapper.Linq { internal static class Namespace { } }
namespace DBMapper.Model { internal static class Namespace { } }
namespace DBMapper.Helper { internal static class Namespace { } }
