/*
 * Builds a connector with eight inputs on port 0 (pin indexes 0 to 7, shown as 1 to 8) and eight
 * outputs on port 1 (indexes 19 to 26, shown as 20 to 27). It lights port 0 and recolours pin 40,
 * then writes the connector onto one PDF page saved to the path in args[0], and only after that
 * shows it in a window.
 */
using System.Drawing;
using System.Windows.Forms;

using PdfSharp.Drawing;
using PdfSharp.Pdf;


namespace CYNOTEC.Controls.NorbeRix.Example
{
    /// <summary>
    /// Shows one NorbeRix in a window and writes it into the PDF named by the first argument.
    /// </summary>
    public static class Program
    {
        public static void Main(string[] args)
        {
            // Set first, before the drawing below creates any XFont.
            PdfSharp.Fonts.GlobalFontSettings.FontResolver = new PdfSharp.Snippets.Font.FailsafeFontResolver();
            var connector = new NorbeRix
            {
                BoardName = "IO board 7",
                Designator = "X12",
                Remarks = new[] { "Inputs are 24 V.", "Outputs drive 0.5 A each." }
            };
            var inputs = new PinGroup(0);
            var outputs = new PinGroup(1);
            for (var i = 0; i < 8; ++i)
            {
                connector.AssignPin(i, (i + 1).ToString(), "IN" + i, "input bit " + i, inputs, i);
                connector.AssignPin(19 + i, (20 + i).ToString(), "OUT" + i, outputs, i);
            }
            // 0xA5 is binary 10100101, so the inputs with bit indexes 0, 2, 5 and 7 go active.
            connector.SetPort(0, 0xA5);
            connector.SetPinColors(40, Color.Gold, Color.Navy);

            var document = new PdfDocument();
            var page = document.AddPage();
            using (var xGraphics = XGraphics.FromPdfPage(page))
            {
                connector.DrawPdfConnector(xGraphics, new XRect(0, 0, page.Width.Point, page.Height.Point));
            }
            document.Save(args[0]);

            var form = new Form { Text = "NorbeRix", ClientSize = new Size(180, 640) };
            connector.Location = new Point(20, 20);
            form.Controls.Add(connector);
            Application.Run(form);
        }
    }
}
