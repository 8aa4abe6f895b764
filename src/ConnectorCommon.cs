/*
 * Holds a connector's state: a pin array whose size is fixed at construction, its names and remark
 * lines, and the port groups met while assigning pins. The per-pin setters reach a pin only by its
 * index in that array, while SetPort and SetPinsValue walk every pin and change only its Active
 * flag. The drawing helpers paint the panel, the description under a connector rectangle and the
 * remarks at the page foot. Each takes its rectangle from the caller and keeps no layout state.
 */
using System.Drawing;

using PdfSharp.Drawing;


namespace CYNOTEC.Controls.NorbeRix
{
    /// <summary>
    /// What every connector control shares: its names, remarks, pins and port groups, and the
    /// drawing of its front panel and texts.
    /// </summary>
    public class ConnectorCommon
    {
        /// <summary>
        /// One slot per pin, and the array length never changes after construction. Each setter
        /// indexes it directly, so an index outside 0 to pinCount - 1 throws.
        /// </summary>
        private readonly IConnectorPin[] _pins;
        private readonly PinGroupCollection _pinGroups = new PinGroupCollection();
        private string _boardName = string.Empty;
        private string _connectorName;
        private string _designator;
        private string[] _remarks = new string[0];

        public ConnectorCommon(int pinCount, string connectorName, string designator)
        {
            this._pins = new IConnectorPin[pinCount];
            this._connectorName = connectorName;
            this._designator = designator;
        }

        #region Public Properties

        public IConnectorPin[] Pins
        {
            get
            {
                return this._pins;
            }
        }

        public string BoardName
        {
            get
            {
                return this._boardName;
            }
            set
            {
                this._boardName = value;
            }
        }

        public string ConnectorName
        {
            get
            {
                return this._connectorName;
            }
            set
            {
                this._connectorName = value;
            }
        }

        public string Designator
        {
            get
            {
                return this._designator;
            }
            set
            {
                this._designator = value;
            }
        }

        public string[] Remarks
        {
            get
            {
                return this._remarks;
            }
            set
            {
                this._remarks = value;
            }
        }

        public PinGroupCollection PinGroups
        {
            get
            {
                return this._pinGroups;
            }
        }

        public void AssignPin(int pinIndex, string displayPinNr, string pinName, string pinDescription, PinGroup group, int indexInGroup)
        {
            this._pins[pinIndex].Assign(displayPinNr, pinName, pinDescription, group, indexInGroup);
            // PinGroup has no Equals of its own, so Contains compares references. Reusing one
            // group object adds it once, but two new PinGroup objects with the same port are both
            // added.
            if (!this._pinGroups.Contains(group))
            {
                this._pinGroups.Add(group);
            }
        }

        public void SetPinDescription(int pinIndex, string pinDescription)
        {
            this._pins[pinIndex].PinDescription = pinDescription;
        }

        /// <summary>
        /// Any non-zero value turns every pin on and zero turns every pin off, whatever its group.
        /// </summary>
        public void SetPinsValue(int pinValue)
        {
            foreach (var pin in this._pins)
            {
                pin.Active = pinValue != 0;
            }
        }

        public void SetPinColors(int pinIndex, Color activeColor, Color inactiveColor)
        {
            this._pins[pinIndex].SetColors(activeColor, inactiveColor);
        }

        public void SetPinFontColors(int pinIndex, Color activeColor, Color inactiveColor)
        {
            this._pins[pinIndex].SetFontColors(activeColor, inactiveColor);
        }

        /// <summary>
        /// Each pin of the group with this port number shows bit IndexInGroup of value.
        /// </summary>
        public void SetPort(int port, int value)
        {
            foreach (var pin in this._pins)
            {
                // Pins without a group and pins of other ports keep their state.
                if (pin.Group != null && pin.Group.Port == port)
                {
                    // Example: value 0xA5 is binary 10100101, so a pin with IndexInGroup 2 gets
                    // (0xA5 >> 2) & 1 = 1 and goes active. A pin with IndexInGroup 1 gets 0 and
                    // goes inactive.
                    pin.Active = ((value >> pin.IndexInGroup) & 1) == 1;
                }
            }
        }

        #endregion

        #region Drawing

        public void DrawConnectorPanel(Graphics graphics, ref Rectangle rect)
        {
            graphics.FillRectangle(Brushes.Silver, rect);
        }

        public void DrawPdfConnectorPanel(XGraphics xGraphics, ref XRect rect)
        {
            xGraphics.DrawRectangle(XPens.DimGray, XBrushes.Silver, rect);
        }

        /// <summary>
        /// Writes the designator, connector name and board name centred under the connector.
        /// </summary>
        public void DrawPdfDescription(XGraphics xGraphics, XRect connRect)
        {
            var font = new XFont("Arial", 10);
            // The line box reaches 100 points past each side of the connector, so the centred text
            // has room. For example, a connector at Left 100, Bottom 300, Width 50 gives lines at
            // x 0, width 250, y 310, 324 and 338.
            var lineRect = new XRect(connRect.Left - 100.0, connRect.Bottom + 10.0, connRect.Width + 200.0, 14.0);
            foreach (var line in new[] { this._designator, this._connectorName, this._boardName })
            {
                xGraphics.DrawString(line, font, XBrushes.Black, lineRect, XStringFormats.Center);
                lineRect.Y += 14.0;
            }
        }

        /// <summary>
        /// Writes the remark lines at the foot of the page, below the connector's description.
        /// </summary>
        public void DrawPdfRemarks(XGraphics xGraphics, XRect rect)
        {
            var font = new XFont("Arial", 8);
            // The block ends 40 points above the foot and each line is 11 high. Two remarks
            // therefore start at Bottom - 62 and the last one ends at Bottom - 40; an empty array
            // draws nothing.
            var lineRect = new XRect(rect.Left + 40.0, rect.Bottom - 40.0 - this._remarks.Length * 11.0, rect.Width - 80.0, 11.0);
            foreach (var remark in this._remarks)
            {
                xGraphics.DrawString(remark, font, XBrushes.Black, lineRect, XStringFormats.CenterLeft);
                lineRect.Y += 11.0;
            }
        }

        #endregion
    }
}
