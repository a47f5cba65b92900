using System;
using System.Reflection;
using System.Runtime.Serialization;

namespace OneApp.Core.Extensions;

public static class EnumExtensions
{
    /// <summary>
    /// The [EnumMember] value of the member, or its name when it has none; null for null.
    /// </summary>
    public static string? GetEnumMemberValue<TEnum>(this TEnum? value) where TEnum : struct, Enum
    {
        if (value is not { } member)
        {
            return null;
        }

        var name = member.ToString();
        var field = typeof(TEnum).GetField(name, BindingFlags.Public | BindingFlags.Static);
        return field?.GetCustomAttribute<EnumMemberAttribute>()?.Value ?? name;
    }
}
