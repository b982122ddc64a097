/*
 * Empty marker attribute, usable only on classes, that carries no data.
 */
using System;

namespace MelreNex.Core.US.Attributes
{
    [AttributeUsage(AttributeTargets.Class)]
    public class IsSingleInstanceViewModelAttribute : Attribute
    {
    }
}
