using System.Drawing;

namespace Freedom.SWForms.ReportHelper
{
    /// <summary>
    /// Shared fonts, pen, string formats and line heights of the print documents. The constructor
    /// sets them up, so documents that never call InitializeBaseReport can draw as well.
    /// </summary>
    public abstract class BaseReport
    {
        protected Font _fontSmall;
        protected Font _fontSmall8;
        protected Font _fontMedium;
        protected Font _fontLarge;
        protected Font _fontSmallBold;
        protected Font _fontCalibri;
        protected Font _fontSegoeMDL2Large;
        protected Font _fontSegoeMDL2Medium;
        protected Pen _penBlack;
        protected float _lineWidth;
        protected StringFormat _rightFormat;
        protected StringFormat _centerFormat;
        /// <summary>
        /// Number of the page being drawn; BeginPrint sets it to 1 and each page break adds one.
        /// </summary>
        protected int _pages;
        protected float _fhSmall;
        protected float _fhMedium;
        protected float _fhLarge;

        protected StringFormat RightFormat => _rightFormat;
        protected StringFormat CenterFormat => _centerFormat;

        protected BaseReport()
        {
            InitializeBaseReport();
        }

        protected void InitializeBaseReport()
        {
            _fontSmall = new Font("Arial", 7);
            _fontSmall8 = new Font("Arial", 8);
            _fontMedium = new Font("Arial", 9);
            _fontLarge = new Font("Arial", 12);
            _fontSmallBold = new Font("Arial", 8, FontStyle.Bold);
            _fontCalibri = new Font("Calibri", 6);
            _fontSegoeMDL2Large = new Font("Segoe MDL2 Assets", 14);
            _fontSegoeMDL2Medium = new Font("Segoe MDL2 Assets", 9);
            _lineWidth = 1f;
            _penBlack = new Pen(Color.Black, _lineWidth);
            _rightFormat = new StringFormat { Alignment = StringAlignment.Far };
            _centerFormat = new StringFormat { Alignment = StringAlignment.Center };
            _pages = 1;
        }

        /// <summary>
        /// Line heights of the small (8 pt), medium and large fonts on the page being drawn.
        /// </summary>
        protected void SetFontHeight(Graphics graphics)
        {
            _fhSmall = _fontSmall8.GetHeight(graphics);
            _fhMedium = _fontMedium.GetHeight(graphics);
            _fhLarge = _fontLarge.GetHeight(graphics);
        }

        protected Rectangle GetRectangle(int x, int y, int width, int height)
        {
            return new Rectangle(x, y, width, height);
        }
    }
}
