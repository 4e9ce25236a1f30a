/*
 * Returns an enum value's Description attribute text, or the value's name when the member has
 * none.
 */
using System;
using System.ComponentModel;
using System.Reflection;

namespace Neo4jConnect
{
    internal static class EnumExtensions
    {
        public static string GetDescription(this Enum value)
        {
            // A value with no named member, such as combined flags, gives a null field here.
            var field = value.GetType().GetField(value.ToString());
            var attribs = (DescriptionAttribute[])field.GetCustomAttributes(typeof(DescriptionAttribute), false);

            if (attribs != null && attribs.Length > 0)
            {
                return attribs[0].Description;
            }

            return value.ToString();
        }
    }
}
