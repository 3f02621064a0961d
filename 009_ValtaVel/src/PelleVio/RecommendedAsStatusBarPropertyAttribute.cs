using System;

namespace PelleVio
{
    /// <summary>
    /// Marks a setting as one the status bar may show.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property)]
    public sealed class RecommendedAsStatusBarPropertyAttribute : Attribute
    {
    }
}
