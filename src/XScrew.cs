using PdfSharp.Drawing;


namespace CYNOTEC.Controls.NorbeRix
{
    /// <summary>
    /// The screen's Screw in a PDF page: a round head with a cross slot, filling its rectangle.
    /// </summary>
    public class XScrew
    {
        private readonly XGraphics _xGraphics;
        private readonly XRect _rect;

        public XScrew(XGraphics xGraphics, XRect rect)
        {
            this._xGraphics = xGraphics;
            this._rect = rect;
        }

        public void DrawScrew()
        {
            var center = this._rect.Center;
            var pen = new XPen(XColors.DimGray, 2.0);
            this._xGraphics.DrawEllipse(pen, XBrushes.Gainsboro, this._rect);
            this._xGraphics.DrawLine(pen, this._rect.X + 5.0, center.Y, this._rect.Right - 5.0, center.Y);
            this._xGraphics.DrawLine(pen, center.X, this._rect.Y + 5.0, center.X, this._rect.Bottom - 5.0);
        }
    }
}
