using System.ComponentModel;

namespace Freedom.Core.Enums;

/// <summary>Print formats of the payment receipt; 0 in the POS setting means none chosen.</summary>
public enum EnumPrintFormatReceipt
{
    [Description("Matricial formato carta")]
    Matrix24Row = 1,
    [Description("Láser doble copia")]
    DualLaserJet = 2,
}
