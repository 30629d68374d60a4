/*
 * Lets enum fields carry a display label: DisplayName finds the field named by the value's
 * ToString through reflection and returns its attribute's name, falling back to ToString.
 */
using UnityEngine;
using System;
using System.Reflection;
using System.Linq;

public static class EnumExtensions
{
    [AttributeUsage(AttributeTargets.Field, AllowMultiple = false)]
    public sealed class DisplayNameAttribute: Attribute
    {
        public readonly string name = string.Empty;
        public DisplayNameAttribute(string name)
        {
            this.name = name;
        }
    }

    public static string DisplayName(this Enum e)
    {
        // FirstOrDefault is enough here because the attribute disallows multiple uses.
        var attribute = ((MemberInfo)e.GetType().GetField(e.ToString())).GetCustomAttributes(typeof(DisplayNameAttribute), false).FirstOrDefault();
        if(attribute != null)
        {
            return ((DisplayNameAttribute)attribute).name;
        }
        return e.ToString();
    }
}
