namespace OneApp.Core.Models
{
    using System;
    using System.Reflection;
    using System.Runtime.Serialization;

    public static class EnumHelper
    {
        /// <summary>
        /// Finds the member whose [EnumMember] value or name equals the text; throws
        /// ArgumentException when none does.
        /// </summary>
        public static TEnum ParseEnum<TEnum>(string value) where TEnum : struct, System.Enum
        {
            foreach (var field in typeof(TEnum).GetFields(BindingFlags.Public | BindingFlags.Static))
            {
                if (field.GetCustomAttribute<EnumMemberAttribute>()?.Value == value || field.Name == value)
                {
                    return (TEnum)field.GetValue(null);
                }
            }

            throw new ArgumentException($"'{value}' is not a value of {typeof(TEnum).Name}", nameof(value));
        }
    }
}
