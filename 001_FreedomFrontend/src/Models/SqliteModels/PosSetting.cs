/*
 * The point-of-sale setting kept in the local store (SQLite), one row per machine: the printers,
 * the quantity-first entry flag, the default term type, the sale document and the four print
 * format ids (0 = not chosen; otherwise the value of the matching EnumPrintFormat... member).
 */
using SQLite;

namespace Freedom.Frontend.Models.SqliteModels {
	public class PosSetting
	{
		[PrimaryKey]
		public Guid Id { get; set; }
		public string InvoicePrinter { get; set; }
		public string SaleNotePrinter { get; set; }
		public string PreSaleNotePrinter { get; set; }
		public bool IsSaleImputQuantity { get; set; }
		public string TermTypeDefault { get; set; }
		public int PosDocumentId { get; set; }
		public int PrintFormatInvoiceId { get; set; }
		public int PrintFormatControlInternoId { get; set; }
		public int PrintFormatReceiptId { get; set; }
		public int PrintFormatPreSaleId { get; set; }
	}
}
