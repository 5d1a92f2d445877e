/*
 * Operation-type subclass code of the customer payments, sent as OperationTypes/.../subclass/{code}
 * (see OperationSubClass; the code is assigned here, as no file gives it).
 */
namespace Freedom.Utility;

public enum SubClassOperationType
{
    CustomerPayment = 4,
}
