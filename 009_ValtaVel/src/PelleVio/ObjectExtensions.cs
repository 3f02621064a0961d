namespace PelleVio
{
    public static class ObjectExtensions
    {
        /// <summary>
        /// True when the reference is not null.
        /// </summary>
        public static bool IsAssigned(this object item)
        {
            return item != null;
        }
    }
}
