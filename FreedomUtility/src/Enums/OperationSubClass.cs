/*
 * Operation-type subclass codes that the screens send as the `subclass` segment of
 * OperationTypes/.../subclass/{code}. The first commit sends 1 for purchases and 23 for loans as literals;
 * the sales code is assigned here, as no file gives it.
 */
namespace Freedom.Utility;

public enum OperationSubClass
{
    Sales = 2,
}
