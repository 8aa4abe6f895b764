/*
 * Keeps one pin's assignment, state and colours and draws it as a filled circle with its display
 * number. On screen it draws inside BoundsRect, and in a PDF inside the rectangle the caller
 * passes. Active picks between the active and inactive fill and text colours in both drawings, and
 * the PDF label beside the pin joins number, name and description.
 */
using System.Drawing;

using PdfSharp.Drawing;


namespace CYNOTEC.Controls.NorbeRix
{
    /// <summary>
    /// A round pin (a socket of a female connector) that shows its number and its state.
    /// </summary>
    public class RoundPin : IConnectorPin
    {
        /// <summary>
        /// Pins are 16 by 16 pixels on screen; SetLocation moves them but the size stays.
        /// </summary>
        private readonly int _pinSide = 16;
        private Rectangle _boundsRect;
        private string _displayPinNr;
        private string _pinName = string.Empty;
        private string _pinDescription = string.Empty;
        private PinGroup _group;
        private int _indexInGroup;
        private bool _active;
        /// <summary>
        /// Defaults are red when active, dim grey when inactive, and white text in both states.
        /// </summary>
        private Color _activeColor = Color.Red;
        private Color _inactiveColor = Color.DimGray;
        private Color _activeFontColor = Color.White;
        private Color _inactiveFontColor = Color.White;

        public RoundPin(int index)
        {
            // Until Assign is called the pin shows its one-based position, so index 0 shows "1".
            // It also has no group, so SetPort leaves it alone.
            this._displayPinNr = (index + 1).ToString();
            this._boundsRect = new Rectangle(0, 0, this._pinSide, this._pinSide);
        }

        #region Public Properties

        public Rectangle BoundsRect
        {
            get
            {
                return this._boundsRect;
            }
        }

        public bool Active
        {
            get
            {
                return this._active;
            }
            set
            {
                this._active = value;
            }
        }

        public PinGroup Group
        {
            get
            {
                return this._group;
            }
        }

        public int IndexInGroup
        {
            get
            {
                return this._indexInGroup;
            }
        }

        public string PinDescription
        {
            get
            {
                return this._pinDescription;
            }
            set
            {
                this._pinDescription = value;
            }
        }

        /// <summary>
        /// Replaces number, name, description, group and bit index together; state and colours
        /// stay.
        /// </summary>
        public void Assign(string displayPinNr, string pinName, string pinDescription, PinGroup group, int indexInGroup)
        {
            this._displayPinNr = displayPinNr;
            this._pinName = pinName;
            this._pinDescription = pinDescription;
            this._group = group;
            this._indexInGroup = indexInGroup;
        }

        public void SetColors(Color activeColor, Color inactiveColor)
        {
            this._activeColor = activeColor;
            this._inactiveColor = inactiveColor;
        }

        public void SetFontColors(Color activeColor, Color inactiveColor)
        {
            this._activeFontColor = activeColor;
            this._inactiveFontColor = inactiveColor;
        }

        public void SetLocation(int x, int y)
        {
            this._boundsRect.Location = new Point(x, y);
        }

        #endregion

        #region Drawing

        public void DrawPin(Graphics graphics)
        {
            // Brushes, font and format are made and disposed on every draw, so colour changes show
            // on the next paint.
            using (var brush = new SolidBrush(this._active ? this._activeColor : this._inactiveColor))
            using (var fontBrush = new SolidBrush(this._active ? this._activeFontColor : this._inactiveFontColor))
            using (var font = new Font(FontFamily.GenericSansSerif, 6.5f))
            using (var format = new StringFormat { Alignment = StringAlignment.Center, LineAlignment = StringAlignment.Center })
            {
                graphics.FillEllipse(brush, this._boundsRect);
                graphics.DrawString(this._displayPinNr, font, fontBrush, this._boundsRect, format);
            }
        }

        public void DrawPdfPin(XGraphics xGraphics, XRect rect)
        {
            var color = this._active ? this._activeColor : this._inactiveColor;
            var fontColor = this._active ? this._activeFontColor : this._inactiveFontColor;
            // Colours pass through their ARGB value, so the alpha of the chosen colour reaches the
            // PDF too.
            xGraphics.DrawEllipse(new XSolidBrush(XColor.FromArgb(color.ToArgb())), rect);
            xGraphics.DrawString(this._displayPinNr, new XFont("Arial", 6), new XSolidBrush(XColor.FromArgb(fontColor.ToArgb())), rect, XStringFormats.Center);
        }

        /// <summary>
        /// Writes number, name and description on the pin's row: a negative offset ends the label
        /// that far left of the pin, a positive one starts it that far right of the pin.
        /// </summary>
        public void DrawPdfPinName(XGraphics xGraphics, XRect rect, int offset)
        {
            // Trim only removes the ends, so an empty description gives "12 OUT1" without a
            // trailing space. An empty name in the middle still leaves two spaces.
            var label = (this._displayPinNr + " " + this._pinName + " " + this._pinDescription).Trim();
            // Example: a pin at Left 100 and Right 116 with offset -10 gets x 90, and its label
            // ends there. Offset 10 gives x 126, and the label starts there; offset 0 counts as
            // positive.
            var x = offset < 0 ? rect.Left + offset : rect.Right + offset;
            var format = offset < 0 ? XStringFormats.CenterRight : XStringFormats.CenterLeft;
            // The zero-width box only anchors the text: the right-aligned format lets it run
            // leftwards from x and the left-aligned one rightwards.
            xGraphics.DrawString(label, new XFont("Arial", 6), XBrushes.Black, new XRect(x, rect.Top, 0.0, rect.Height), format);
        }

        #endregion
    }
}
