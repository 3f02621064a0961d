/*
 * Looks each string up through FENDETOLanguageHelper first, and falls back to the standard
 * resource lookup if that throws any exception.
 */
using System.Resources;

namespace PelleVio
{
    public class ResxManager : ResourceManager
    {
        public override string GetString(string name)
        {
            try
            {
                return FENDETOLanguageHelper.GetString(name);
            }
            catch
            {
                return base.GetString(name);
            }
        }
    }
}
