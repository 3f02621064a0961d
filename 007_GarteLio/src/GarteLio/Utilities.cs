using System;
using System.Data.SqlTypes;

namespace GarteLio
{
    /// <summary>
    /// Shared helpers of the GarteLio screens.
    /// </summary>
    public static class Utilities
    {
        /// <summary>
        /// The date the database keeps in place of no date: the smallest SQL Server datetime.
        /// </summary>
        public static DateTime GetNullDateTimeValue()
        {
            return SqlDateTime.MinValue.Value;
        }
    }
}
