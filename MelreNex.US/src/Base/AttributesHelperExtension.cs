using System;
using System.Reflection;

namespace MelreNex.US.Base
{
    public static class AttributesHelperExtension
    {
        /// <summary>
        /// Gets the enumeration description.
        /// </summary>
        /// <returns>The enum description.</returns>
        /// <param name="value">Value.</param>
        public static string GetDescription(this Enum value)
        {
            Type type = value.GetType();
            string name = Enum.GetName(type, value);
            if (name != null)
            {
                // A second name for the same value (an alias) gives the description of the name
                // that carries one.
                foreach (FieldInfo field in type.GetRuntimeFields())
                {
                    var attr = field.IsStatic && Equals(field.GetValue(null), value) ? field.GetCustomAttribute(typeof(DescriptionAttribute)) as DescriptionAttribute : null;
                    if (attr != null)
                    {
                        return attr.Description;
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Gets the total number of properties given on the enum value.
        /// </summary>
        /// <returns>The total number of properties.</returns>
        /// <param name="value">Value.</param>
        public static long TotalNumberOfProperties(this Enum value)
        {
            Type type = value.GetType();
            string name = Enum.GetName(type, value);
            if (name != null)
            {
                FieldInfo field = type.GetRuntimeField(name);
                if (field != null)
                {
                    if (field.GetCustomAttribute(typeof(TotalPropertiesAttribute)) is TotalPropertiesAttribute attr)
                    {
                        return attr.TotalProperties;
                    }
                }
            }
            return new long();
        }
    }

    /// <summary>
    /// Placed on enum members and read by TotalNumberOfProperties.
    /// </summary>
    public class TotalPropertiesAttribute : Attribute
    {
        public TotalPropertiesAttribute(long val)
        {
            TotalProperties = val;
        }

        public long TotalProperties { get; }
    }
}
