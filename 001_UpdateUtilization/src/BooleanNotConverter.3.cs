/*
 * Declares a memberless subclass, so everything it does comes from BooleanConverter<string>.
 */
namespace UpdateUtilization
{
    public class BooleanNotConverter : BooleanConverter<string>
    {
    }
}
