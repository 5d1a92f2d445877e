/*
 * Constants shared by the print services, imported with using static.
 */
namespace Freedom.Utility.ConstantVariable;

public static class CoreConstant
{
}
