/*
 * Operation-type subclass code of the credit notes, sent as OperationTypes/.../subclass/{code}
 * (see OperationSubClass; the code is assigned here, as no file gives it).
 */
namespace Freedom.Utility;

public enum OperationType
{
    CreditNote = 3,
}
