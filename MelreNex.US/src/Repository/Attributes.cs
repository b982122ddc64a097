using System;

namespace MelreNex.US.Repository.Attributes
{
    /// <summary>
    /// Marks the key of a stored model; the database layer maps these markers to its own.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property)]
    public class PrimaryKeyAttribute : Attribute
    {
    }

    /// <summary>
    /// The database assigns the next number to this key on insert.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property)]
    public class AutoIncrementAttribute : Attribute
    {
    }

    /// <summary>
    /// This key is a uuid, made when a model without one is first stored.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property)]
    public class UuidAttribute : Attribute
    {
    }

    /// <summary>
    /// This property is not stored.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property)]
    public class IgnoreAttribute : Attribute
    {
    }
}
