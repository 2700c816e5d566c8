// Stand-in for the script runtime's type coercion that converted UnityScript files call.
using System;

namespace Boo.Lang.Runtime
{
    public static class RuntimeServices
    {
        /// <summary>The value itself when it already is of that type, else converted to it.</summary>
        public static object Coerce(object value, Type toType) =>
            value == null || toType.IsInstanceOfType(value) ? value : Convert.ChangeType(value, toType);
    }
}
