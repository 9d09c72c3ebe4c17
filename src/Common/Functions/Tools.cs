/*
 * Returns the Description attribute text of an enum value, or its name when the member has none.
 * An undefined value has no field, so its number comes back, e.g. "7".
 */
using System;
using System.ComponentModel;
using System.Reflection;

namespace Common.Functions
{
    public static class Tools
    {
        public static string DescriptionAttr(Enum value)
        {
            var name = value.ToString();
            var attr = value.GetType().GetField(name)?.GetCustomAttribute<DescriptionAttribute>();
            return attr == null ? name : attr.Description;
        }
    }
}
