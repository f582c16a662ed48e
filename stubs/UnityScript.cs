// Stand-in for UnityScript's runtime (Boo.Lang is not served by the registry): the two members the
// decompiled scripts call.
using System;

namespace Boo.Lang.Runtime
{
    public static class RuntimeServices
    {
        // UnityScript's + where an operand is not a number: the two operands' text joined, 100 and "/∞" give "100/∞".
        public static string op_Addition(object lhs, object rhs) => string.Concat(lhs, rhs);
    }
}

namespace UnityScript.Lang
{
    public static class Extensions
    {
        public static int get_length(Array array) => array.Length;
    }
}
