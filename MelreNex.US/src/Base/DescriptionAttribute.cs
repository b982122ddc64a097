using System;

namespace MelreNex.US.Base
{
    /// <summary>
    /// Text for an enum member, read by GetDescription.
    /// </summary>
    [AttributeUsage(AttributeTargets.Field)]
    public class DescriptionAttribute : Attribute
    {
        public DescriptionAttribute(string description)
        {
            Description = description;
        }

        public string Description { get; }
    }
}
