using PdfSharp.Drawing;


namespace CYNOTEC.Controls.NorbeRix
{
    /// <summary>
    /// A connector that can draw itself into a PDF page.
    /// </summary>
    public interface IPdfConnector
    {
        void DrawPdfConnector(XGraphics xGraphics, XRect rect);
    }
}
