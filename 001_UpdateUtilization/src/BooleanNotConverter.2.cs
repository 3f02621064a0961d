/*
 * Closes the generic BooleanConverter over string, adding no members, so all behavior is
 * inherited.
 */
namespace UpdateUtilization;

public class BooleanNotConverter : global::UpdateUtilization.BooleanConverter<string>
{
}
