// Replacement for the maker's DBMapper library (not available): query objects.
// SQLQuery<T>.Where translates the predicate shapes the code uses into parameterised MySQL.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Reflection;

namespace DBMapper
{
    public class SQLQuery<T>
    {
        internal readonly string FromTable;
        internal readonly List<string> Conditions = new List<string>();
        internal readonly List<object> Values = new List<object>();

        public SQLQuery() { }
        public SQLQuery(string table) { FromTable = table; }

        /// <summary>Adds a condition (AND-ed with the others) and returns this query.</summary>
        public SQLQuery<T> Where(Expression<Func<T, bool>> predicate)
        {
            Conditions.Add(Translate(predicate.Body, predicate.Parameters[0]));
            return this;
        }

        internal string WhereClause => Conditions.Count == 0 ? "" : " WHERE " + string.Join(" AND ", Conditions);

        internal static string Column(MemberInfo member) => "`" + (Db.MapOf(typeof(T))?.ColumnOf(member) ?? member.Name) + "`";

        string Parameter(object value)
        {
            Values.Add(value);
            return "@p" + (Values.Count - 1);
        }

        static Expression Strip(Expression e)
        {
            while (e.NodeType == ExpressionType.Convert || e.NodeType == ExpressionType.ConvertChecked) e = ((UnaryExpression)e).Operand;
            return e;
        }

        static bool IsColumn(Expression e, ParameterExpression x) =>
            Strip(e) is MemberExpression m && m.Expression == x;

        static object Evaluate(Expression e)
        {
            e = Strip(e);
            if (e is ConstantExpression c) return c.Value;
            return Expression.Lambda(Expression.Convert(e, typeof(object))).Compile().DynamicInvoke();
        }

        static readonly Dictionary<ExpressionType, string> operators_ = new Dictionary<ExpressionType, string> {
            { ExpressionType.Equal, "=" }, { ExpressionType.NotEqual, "<>" },
            { ExpressionType.LessThan, "<" }, { ExpressionType.LessThanOrEqual, "<=" },
            { ExpressionType.GreaterThan, ">" }, { ExpressionType.GreaterThanOrEqual, ">=" },
        };

        string Translate(Expression e, ParameterExpression x)
        {
            e = Strip(e);
            if (e is BinaryExpression b)
            {
                if (b.NodeType == ExpressionType.AndAlso || b.NodeType == ExpressionType.OrElse)
                    return "(" + Translate(b.Left, x) + (b.NodeType == ExpressionType.AndAlso ? " AND " : " OR ") + Translate(b.Right, x) + ")";
                string op;
                if (operators_.TryGetValue(b.NodeType, out op) && (IsColumn(b.Left, x) || IsColumn(b.Right, x)))
                {
                    var column = IsColumn(b.Left, x) ? b.Left : b.Right;
                    var other = column == b.Left ? b.Right : b.Left;
                    if (IsColumn(other, x))
                        return Side(b.Left, x) + " " + op + " " + Side(b.Right, x);
                    var value = Evaluate(other);
                    if (value == null && (b.NodeType == ExpressionType.Equal || b.NodeType == ExpressionType.NotEqual))
                        return Side(column, x) + (b.NodeType == ExpressionType.Equal ? " IS NULL" : " IS NOT NULL");
                    return column == b.Left ? Side(column, x) + " " + op + " " + Parameter(Db.ToDb(value))
                                            : Parameter(Db.ToDb(value)) + " " + op + " " + Side(column, x);
                }
            }
            if (e is MethodCallExpression call && call.Object != null && IsColumn(call.Object, x) &&
                call.Method.DeclaringType == typeof(string))
            {
                var text = Like(Evaluate(call.Arguments[0]) as string);
                switch (call.Method.Name)
                {
                    case "StartsWith": return Side(call.Object, x) + " LIKE " + Parameter(text + "%");
                    case "Contains": return Side(call.Object, x) + " LIKE " + Parameter("%" + text + "%");
                }
            }
            if (e is MethodCallExpression contains && contains.Method.Name == "Contains" && contains.Method.DeclaringType != typeof(string))
            {
                var column = contains.Arguments.Last();
                var list = contains.Object ?? contains.Arguments.First();
                if (IsColumn(column, x) && !new ParameterFinder(x).In(list))
                {
                    var values = ((System.Collections.IEnumerable)Evaluate(list)).Cast<object>().Select(v => Parameter(Db.ToDb(v))).ToList();
                    return values.Count == 0 ? "1 = 0" : Side(column, x) + " IN (" + string.Join(", ", values) + ")";
                }
            }
            if (e.NodeType == ExpressionType.Not)
                return "NOT (" + Translate(((UnaryExpression)e).Operand, x) + ")";
            if (IsColumn(e, x) && e.Type == typeof(bool))
                return Side(e, x) + " = 1";
            if (!new ParameterFinder(x).In(e))
                return true.Equals(Evaluate(e)) ? "1 = 1" : "1 = 0";
            throw new NotSupportedException("Where: " + e);
        }

        static string Like(string text) => (text ?? "").Replace("\\", "\\\\").Replace("%", "\\%").Replace("_", "\\_");

        string Side(Expression e, ParameterExpression x) =>
            IsColumn(e, x) ? Column(((MemberExpression)Strip(e)).Member) : Parameter(Db.ToDb(Evaluate(e)));

        class ParameterFinder : ExpressionVisitor
        {
            readonly ParameterExpression x_;
            bool found_;
            public ParameterFinder(ParameterExpression x) { x_ = x; }
            public bool In(Expression e) { Visit(e); return found_; }
            protected override Expression VisitParameter(ParameterExpression node) { found_ |= node == x_; return node; }
        }
    }
}
