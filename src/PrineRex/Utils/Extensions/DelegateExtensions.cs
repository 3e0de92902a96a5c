/*
 * A delegate counts as valid when it is non-null and either static or bound to a target that is
 * neither null nor a destroyed Unity object.
 */
using System;

namespace PrineRex.Utils.Extensions
{
    public static class DelegateExtensions
    {
        public static bool IsValid(this Delegate del)
        {
            return del != null && (del.Method.IsStatic || (del.Target != null && !del.Target.Equals(null)));
        }
    }
}
