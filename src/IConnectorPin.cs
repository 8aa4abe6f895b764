/*
 * Describes one pin as the connector sees it: where it sits on screen, whether it is active, and
 * which port group and bit it stands for. It also covers its colours and how it draws itself on
 * screen and in a PDF, including a label placed beside it.
 */
using System.Drawing;

using PdfSharp.Drawing;


namespace CYNOTEC.Controls.NorbeRix
{
    /// <summary>
    /// One pin of a connector: its assignment, its state and colours, and its drawing.
    /// </summary>
    public interface IConnectorPin
    {
        Rectangle BoundsRect { get; }

        bool Active { get; set; }

        PinGroup Group { get; }

        int IndexInGroup { get; }

        string PinDescription { get; set; }

        void Assign(string displayPinNr, string pinName, string pinDescription, PinGroup group, int indexInGroup);

        void SetColors(Color activeColor, Color inactiveColor);

        void SetFontColors(Color activeColor, Color inactiveColor);

        void SetLocation(int x, int y);

        void DrawPin(Graphics graphics);

        void DrawPdfPin(XGraphics xGraphics, XRect rect);

        void DrawPdfPinName(XGraphics xGraphics, XRect rect, int offset);
    }
}
