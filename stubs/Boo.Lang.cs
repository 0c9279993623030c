// Stand-in for Boo.Lang, the runtime that compiled UnityScript code calls: Hash, the DuckTyped
// marker and the runtime's equality and coercion helpers.
using System;
using System.Collections;

namespace Boo.Lang
{
    public class Hash : Hashtable
    {
    }

    [AttributeUsage(AttributeTargets.All)]
    public class DuckTypedAttribute : Attribute
    {
    }
}

namespace Boo.Lang.Runtime
{
    public static class RuntimeServices
    {
        /// <summary>Numbers compare by value, whatever their types; other objects with Equals.</summary>
        public static bool EqualityOperator(object lhs, object rhs)
        {
            if (IsNumber(lhs) && IsNumber(rhs))
                return Convert.ToDouble(lhs) == Convert.ToDouble(rhs);
            return Equals(lhs, rhs);
        }

        public static object Coerce(object value, Type toType)
        {
            if (value == null || toType.IsInstanceOfType(value))
                return value;
            return Convert.ChangeType(value, toType);
        }

        static bool IsNumber(object value)
        {
            return value is int || value is long || value is float || value is double || value is short || value is byte || value is decimal;
        }
    }
}
