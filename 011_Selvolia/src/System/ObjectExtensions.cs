/*
 * Wraps Reflector and EnumReflector as extension methods and adds helpers for reading members,
 * extracting lambda paths, iterating sequences and combining predicates. GetValue chooses between
 * a property and a field. ExtractPath walks a member-access chain back to the lambda parameter.
 * And rewrites the right predicate to use the left predicate's parameter through
 * ParameterReplacer, so both bodies share one parameter in the combined lambda.
 */
using System.Linq.Expressions;
using Selvolia.Serialization;
using Selvolia.Reflection;
using System.Xml.Serialization;
using System.Collections.Generic;
using System.Reflection;

namespace System {
    /// <summary>
    /// Extension forms of the reflection helpers, and the few object, sequence and expression
    /// helpers the libraries call.
    /// </summary>
    public static class ObjectExtensions {
        public static bool ImplementsInterface(this Type _type, Type _interface) {
            return Reflector.ImplementsInterface(_type, _interface);
        }

        public static bool IsBaseType(this Type _type, Type _baseType) {
            return Reflector.IsBaseType(_type, _baseType);
        }

        public static Attribute[] GetAttributes(this Type _type, Type _attributeType) {
            return Reflector.GetAttributes(_type, _attributeType);
        }

        public static Attribute[] GetAttributes(this Enum _value, Type _attributeType) {
            return EnumReflector.GetAttributes(_value, _attributeType);
        }

        /// <summary>
        /// Reads a property or a field of _obj.
        /// </summary>
        public static object GetValue(this MemberInfo _member, object _obj) {
            switch (_member) {
                // No index arguments are passed, so an indexed property makes this throw.
                case PropertyInfo pi: return pi.GetValue(_obj);
                case FieldInfo fi: return fi.GetValue(_obj);
                default: throw new NotSupportedException(_member.MemberType.ToString());
            }
        }

        /// <summary>
        /// Dotted member path of a lambda: x =&gt; x.A.B gives "A.B".
        /// </summary>
        public static string ExtractPath<T, TProperty>(this Expression<Func<T, TProperty>> _expression) {
            var names = new List<string>();
            Expression e = _expression.Body;
            // Strips conversions, such as boxing a value-type property to object, before walking
            // the members.
            while (e is UnaryExpression u && (u.NodeType == ExpressionType.Convert || u.NodeType == ExpressionType.ConvertChecked))
                e = u.Operand;
            while (e is MemberExpression m) {
                // The walk starts at the outermost member, so inserting at 0 restores source
                // order: x => x.A.B visits B, then A.
                names.Insert(0, m.Member.Name);
                e = m.Expression;
            }
            // Rejects a body with no members, such as x => x, and any chain whose root is not the
            // parameter, such as a method call or a captured variable.
            if (names.Count == 0 || !(e is ParameterExpression))
                throw new ArgumentException("L'expression doit être un chemin de propriétés.", nameof(_expression));
            return string.Join(".", names);
        }

        public static void ForEach<T>(this IEnumerable<T> _items, Action<T> _action) {
            foreach (T item in _items)
                _action(item);
        }

        /// <summary>
        /// Both predicates on the first one's parameter.
        /// </summary>
        public static Expression<Func<T, bool>> And<T>(this Expression<Func<T, bool>> _left, Expression<Func<T, bool>> _right) {
            // Without this, the right body would refer to a parameter missing from the new lambda,
            // and compiling the lambda would fail.
            var right = new ParameterReplacer(_right.Parameters[0], _left.Parameters[0]).Visit(_right.Body);
            // AndAlso short-circuits, so the right predicate runs only when the left one is true.
            return Expression.Lambda<Func<T, bool>>(Expression.AndAlso(_left.Body, right), _left.Parameters);
        }

        private class ParameterReplacer : ExpressionVisitor {
            readonly ParameterExpression from, to;

            public ParameterReplacer(ParameterExpression _from, ParameterExpression _to) {
                from = _from;
                to = _to;
            }

            protected override Expression VisitParameter(ParameterExpression _node) {
                return _node == from ? to : base.VisitParameter(_node);
            }
        }
    }
}
