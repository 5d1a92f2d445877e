namespace Freedom.SWForms.ReportHelper
{
    /// <summary>
    /// Line heights of the small, medium and large fonts on one page, also rounded to whole units
    /// for rectangles.
    /// </summary>
    public class FontHeights
    {
        public FontHeights(float small, float medium, float large)
        {
            Small = small;
            Medium = medium;
            Large = large;
        }

        public float Small { get; }
        public float Medium { get; }
        public float Large { get; }
        public int SmallInt => (int)Math.Round(Small);
        public int MediumInt => (int)Math.Round(Medium);
        public int LargeInt => (int)Math.Round(Large);
    }
}
