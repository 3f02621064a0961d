using GarviZo;

namespace PririRen
{
    /// <summary>
    /// Shared geometry values.
    /// </summary>
    public static class BasicUtilities
    {
        /// <summary>
        /// A new identity matrix, so a caller may change it.
        /// </summary>
        public static BasicMatrix IdentityMatrix { get { return BasicMatrix.CreateIdentity(); } }
    }
}
