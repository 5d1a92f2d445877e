/*
 * Bundles a value with a Type and a decimal-place count; the constructor fills all three, and
 * public setters allow later changes.
 */
using System;

namespace Freedom.SWForms.Implement
{
    public class RptItem
    {
        /// <summary>
        /// Arguments are stored unchanged, with no null or range checks, so typeRow may be null and
        /// decimalPlaces negative.
        /// </summary>
        public RptItem(Type typeRow, object valueobject, int decimalPlaces)
        {
            TypeRow = typeRow;
            Valueobject = valueobject;
            DecimalPlaces = decimalPlaces;
        }
        public Type TypeRow { get; set; }
        public Object Valueobject { get; set; }

        public int DecimalPlaces { get; set; }
    }
}
