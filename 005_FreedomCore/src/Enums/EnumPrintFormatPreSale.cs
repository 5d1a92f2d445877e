using System.ComponentModel;

namespace Freedom.Core.Enums;

/// <summary>Print formats of the pre-sale note; 0 in the POS setting means none chosen.</summary>
public enum EnumPrintFormatPreSale
{
    [Description("Marisquera (doble copia)")]
    Matrix24DualRow = 1,
}
