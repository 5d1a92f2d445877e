using System.ComponentModel;

namespace Freedom.Core.Enums;

/// <summary>Print formats of the internal control (sale note); 0 in the POS setting means none chosen.</summary>
public enum EnumPrintFormatInternalControl
{
    [Description("Matricial formato carta")]
    Matrix24Row = 1,
    [Description("Marisquera (doble copia)")]
    Matrix24DualRow = 2,
    [Description("Térmica 48 columnas")]
    Thermal48Col = 3,
    [Description("Matricial 40 columnas")]
    Matrix40Col = 4,
}
