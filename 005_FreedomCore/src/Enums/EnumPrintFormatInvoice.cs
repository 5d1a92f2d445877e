using System.ComponentModel;

namespace Freedom.Core.Enums;

/// <summary>Print formats of the invoice; 0 in the POS setting means none chosen.</summary>
public enum EnumPrintFormatInvoice
{
    [Description("Matricial formato carta")]
    Matrix24Row = 1,
    [Description("Térmica 72 columnas")]
    Matrix24RowSimulator = 2,
    [Description("Térmica 48 columnas")]
    Thermal48Col = 3,
    [Description("Matricial 40 columnas")]
    Matrix40Col = 4,
}
