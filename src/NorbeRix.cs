/*
 * Draws a 78-pin connector as a WinForms user control, and also onto a PDF page through PdfSharp.
 * Pin data, names, remarks and panel drawing live in a shared ConnectorCommon instance, and most
 * public members forward to it. The constructor creates that instance and fills its pin array with
 * RoundPin objects. On screen, OnPaint has the common object draw the panel, computes pin
 * positions once, then draws the outlined shell, two screws and every pin. The PDF path draws the
 * same picture into a fixed 150 by 560 box and lays the pins out again on every call using
 * doubles.
 */
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

using Microsoft.VisualStudio.Shell;
using PdfSharp.Drawing;


namespace CYNOTEC.Controls.NorbeRix
{
    [ProvideToolboxControl("CYNOTEC", false)]
    public partial class NorbeRix : UserControl , IConnector , IPdfConnector
    {
        /// <summary>
        /// Pin total; the four column loops in SetPinsLocation and DrawPdfPins together cover
        /// indices 0 to 77, and their fixed bounds 39 and 58 assume this value.
        /// </summary>
        private readonly int _pinCount = 78;
        /// <summary>
        /// Side length of each pin square in the PDF layout; the screen layout takes its pin size
        /// from the first pin's bounds instead.
        /// </summary>
        private readonly double _pinPdfHeight = 15.0;
        /// <summary>
        /// Pins in the longest column; integer division by 5 gives the 4 columns used for
        /// horizontal spacing, and the short columns hold one pin fewer (19).
        /// </summary>
        private readonly int _pinNumRowMax = 20;
        /// <summary>
        /// Set after the first screen layout; from then on SetPinsLocation returns at once, so pin
        /// positions stay those computed for the size at that paint.
        /// </summary>
        private bool _locationInitialized;
        /// <summary>
        /// Width of the blue outline pen; the inner rectangle is also shrunk by twice this value on
        /// each side.
        /// </summary>
        private int _connectorPenWidth = 2;
        /// <summary>
        /// Used as both width and height of each arc's bounding box, in the screen and PDF
        /// outlines.
        /// </summary>
        private int _cornerRadius = 20;
        private ConnectorCommon _connectorCommon;

        public NorbeRix()
        {
            // InitPins must run after the common object exists, because it writes into that
            // object's pin array; each RoundPin gets the index of its own slot.
            this.InitializeComponent();
            this._connectorCommon = new ConnectorCommon(this._pinCount, "78pin D-Sub female connector", "St1");
            this.InitPins();
        }

        private void InitPins()
        {
            for (var i = 0; i < this._pinCount; ++i)
            {
                this._connectorCommon.Pins[i] = new RoundPin(i);
            }
        }

        #region Public Properties

        /// <summary>
        /// The properties and methods below forward to the common object without further checks.
        /// </summary>
        public string BoardName
        {
            get
            {
                return this._connectorCommon.BoardName;
            }
            set
            {
                this._connectorCommon.BoardName = value;
            }
        }

        public string ConnectorName
        {
            get
            {
                return this._connectorCommon.ConnectorName;
            }
            set
            {
                this._connectorCommon.ConnectorName = value;
            }
        }

        public string Designator
        {
            get
            {
                return this._connectorCommon.Designator;
            }
            set
            {
                this._connectorCommon.Designator = value;
            }
        }

        public string[] Remarks
        {
            get
            {
                return this._connectorCommon.Remarks;
            }
            set
            {
                this._connectorCommon.Remarks = value;
            }
        }

        public PinGroupCollection PinGroups
        {
            get
            {
                return this._connectorCommon.PinGroups;
            }
        }

        public IConnectorPin[] Pins
        {
            get
            {
                return this._connectorCommon.Pins;
            }
        }

        public void AssignPin(int pinIndex, string displayPinNr, string pinName, string pinDescription, PinGroup group, int indexInGroup)
        {
            this._connectorCommon.AssignPin(pinIndex, displayPinNr, pinName, pinDescription, group, indexInGroup);
        }

        /// <summary>
        /// Same as the six-argument overload, with an empty description.
        /// </summary>
        public void AssignPin(int pinIndex, string displayPinNr, string pinName,  PinGroup group, int indexInGroup)
        {
            this._connectorCommon.AssignPin(pinIndex, displayPinNr, pinName, string.Empty, group, indexInGroup);
        }

        public void SetPinsValue(int pinValue)
        {
            this._connectorCommon.SetPinsValue(pinValue);
        }

        public void SetPinDescription(int pinIndex, string pinDescription)
        {
            this._connectorCommon.SetPinDescription(pinIndex, pinDescription);
        }

        public void SetPinColors(int pinIndex, Color activeColor, Color inactiveColor)
        {
            this._connectorCommon.SetPinColors(pinIndex, activeColor, inactiveColor);
        }

        public void SetPinFontColors(int pinIndex, Color activeColor, Color inactiveColor)
        {
            this._connectorCommon.SetPinFontColors(pinIndex, activeColor, inactiveColor);
        }

        /// <summary>
        /// Only this setter calls Invalidate, so a changed port value is repainted at once; the
        /// other pin setters here do not trigger a repaint.
        /// </summary>
        public void SetPort(int port, int value)
        {
            this._connectorCommon.SetPort(port, value);
            this.Invalidate();
        }

        #endregion

        /// <summary>
        /// Places all 78 pins in four staggered columns: pins 0-18 on the left, 19-38 second, 39-57
        /// third and 58-77 rightmost. The 19-pin columns start half a pitch lower than the 20-pin
        /// ones. All arithmetic is integer, so offsets are truncated.
        /// </summary>
        private void SetPinsLocation(ref Rectangle rect)
        {
            if (this._locationInitialized)
            {
                return;
            }
            int pinSide =  this._connectorCommon.Pins[0].BoundsRect.Height;
            // Gap between the four columns and the two edges; a 100-wide rect at Left 8 with
            // 10-high pins gives (100-40)/5 = 12, so pinX1, pinX2, pinX4 and pinX3 become 20, 42,
            // 64 and 86.
            int horOffset = (rect.Width - this._pinNumRowMax / 5 * pinSide) / (this._pinNumRowMax / 5 + 1);
            int pinX1 = rect.Left + horOffset;
            int pinX2 = pinX1 + horOffset + pinSide;
            int pinX3 = rect.Right - horOffset - pinSide;
            // pinX3 is the rightmost column and pinX4 the one to its left, mirroring pinX1 and
            // pinX2 from the right edge.
            int pinX4 = pinX3 - (horOffset + pinSide);
            // Gap between 20 rows after 16 for top and bottom margins; a 470-high rect with
            // 10-high pins gives (470-16-200)/21 = 12.
            int verOffset = (rect.Height - 16 - this._pinNumRowMax * pinSide) / (this._pinNumRowMax + 1);
            
            int pinY1 = rect.Y + verOffset + 8+4; // 8:margin top and bottom, 4:screw 
            // Half a pitch below pinY1, which staggers the short columns between the rows of the
            // long ones; with the numbers above and rect.Y 34, pinY1 = 58 and pinY2 = 58+11 = 69.
            int pinY2 = pinY1 + (verOffset + pinSide) / 2;
            int pinY3 = pinY1;
            int pinY4 = pinY2;
            int i = 0;
            // Left column, 19 pins, staggered start.
            for (; i < (this._pinNumRowMax - 1); ++i)
            {
                this._connectorCommon.Pins[i].SetLocation(pinX1, pinY2);
                pinY2 += verOffset + pinSide;
            }
            i = this._pinNumRowMax - 1;
            for (; i < 39; ++i)
            {
                this._connectorCommon.Pins[i].SetLocation(pinX2, pinY1);
                pinY1 += verOffset + pinSide;
            }
            i = 39;
            // Third column uses pinX4 with the staggered start.
            for (; i < 58; ++i)
            {
                this._connectorCommon.Pins[i].SetLocation(pinX4, pinY4);
                pinY4 += verOffset + pinSide;
            }
            i = 58;
            // Rightmost column, 20 pins from the top row.
            for (; i < this._pinCount; ++i)
            {
                this._connectorCommon.Pins[i].SetLocation(pinX3, pinY3);
                pinY3 += verOffset + pinSide;
            }
            this._locationInitialized = true;

        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            if (this.Width < 10)
            {
                return; // ignore dummy paint event during initial loading
            }
            // The whole client area is passed by ref, so DrawConnector sees any change
            // DrawConnectorPanel makes to it.
            var connRect = new Rectangle(0, 0, this.Width, this.Height);
            DrawConnectorPanel(e.Graphics, ref connRect);
            DrawConnector(e.Graphics, ref connRect);
        }

        private void DrawConnectorPanel(Graphics graphics, ref Rectangle rect)
        {
            this._connectorCommon.DrawConnectorPanel(graphics, ref rect);
        }

        private void DrawConnector(Graphics graphics, ref Rectangle rect)
        {
            graphics.SmoothingMode = SmoothingMode.AntiAlias;
            // Starts at (4,30), is 10 narrower and 60 shorter than rect, then shrinks by 4 per
            // side for the pen; a 118 by 538 rect gives (8, 34, 100, 470).
            var innerRect = Rectangle.Inflate(new Rectangle(4, 30, rect.Width - 10, rect.Height-60), -2 * this._connectorPenWidth, -2 * this._connectorPenWidth);
            // Positions are computed only on the first paint; the shell is drawn before the pins
            // so the pins appear on top of it.
            this.SetPinsLocation(ref innerRect);
            this.DrawConnectorBounds(graphics, ref innerRect);
            this.DrawScrews(graphics, ref rect);
            foreach (var pin in this._connectorCommon.Pins)
                pin.DrawPin(graphics);
        }

        /// <summary>
        /// Two 24 by 24 screws centered horizontally on the full rect, 8 in from its top and bottom
        /// edges; a fresh Screw is built for each position.
        /// </summary>
        private void DrawScrews(Graphics graphics, ref Rectangle rect)
        {
            // Head
            var screwRectangle = new RectangleF()
            {
                Width = 24f,
                Height = 24f,
                X = rect.X + (rect.Width - 24f) / 2f,
                Y = rect.Y + 8f,
            };
            var screw = new Screw(graphics, screwRectangle);
            screw.DrawScrew();
            // Foot
            screwRectangle.Y = rect.Bottom - 8f - 24f;
            screw = new Screw(graphics, screwRectangle);
            screw.DrawScrew();
        }

        /// <summary>
        /// Builds the shell from four corner arcs that GraphicsPath joins with straight lines. The
        /// left arcs sit 20 further in from the top and bottom than the right ones, so the top and
        /// bottom edges slope and the left side is shorter. The path is filled MintCream and then
        /// outlined in blue.
        /// </summary>
        private void DrawConnectorBounds(Graphics graphics, ref Rectangle rect)
        {
            using (var graphicsPath = new GraphicsPath())
            {
                graphicsPath.AddArc(rect.X, rect.Y+20, this._cornerRadius, this._cornerRadius, 180, 75);
                graphicsPath.AddArc(rect.X + rect.Width - this._cornerRadius, rect.Y, this._cornerRadius, this._cornerRadius, 255, 105);
                graphicsPath.AddArc(rect.X + rect.Width - this._cornerRadius, rect.Y + rect.Height - this._cornerRadius, this._cornerRadius, this._cornerRadius, 0, 105);
                graphicsPath.AddArc(rect.X, rect.Y + rect.Height - 20 - this._cornerRadius, this._cornerRadius, this._cornerRadius, 105, 75);
                graphicsPath.CloseFigure();
                using (var brush = new SolidBrush(Color.MintCream))
                {
                    graphics.FillPath(brush, graphicsPath);
                    using (var pen = new Pen(Color.Blue, this._connectorPenWidth))
                    {
                        graphics.DrawPath(pen, graphicsPath);
                    }
                }
            }

        }


        #region PDF Drawing

        /// <summary>
        /// Places a fixed 150 by 560 box centered horizontally in rect, 20 below its top, and draws
        /// panel, screws, shell, pins, description and remarks in that order; the remarks receive
        /// the whole rect rather than the box.
        /// </summary>
        public void DrawPdfConnector(XGraphics xGraphics, XRect rect)
        {
            var connRect = new XRect
            {
                Width = 150.0,
                Height = 560.0
            };
            connRect.X = rect.Left + (rect.Width - connRect.Width) / 2.0;
            connRect.Y = rect.Top + 20;
            this.DrawPdfConnectorPanel(xGraphics, connRect);
            this.DrawPdfScrews(xGraphics, connRect);
            var innerRect = new XRect(connRect.Location, connRect.Size);
            // Negative inflation shrinks each side, leaving 110 by 460 for the shell and the pins.
            innerRect.Inflate(-20.0, -50.0);
            this.DrawPdfConnectorBounds(xGraphics, innerRect);
            this.DrawPdfPins(xGraphics, innerRect);
            this.DrawPdfDescription(xGraphics, connRect);
            this.DrawPdfRemarks(xGraphics, rect);
        }

        private void DrawPdfConnectorPanel(XGraphics xGraphics, XRect connRect)
        {
            this._connectorCommon.DrawPdfConnectorPanel(xGraphics, ref connRect);
        }

        private void DrawPdfDescription(XGraphics xGraphics, XRect connRect)
        {
            this._connectorCommon.DrawPdfDescription(xGraphics, connRect);
        }

        private void DrawPdfRemarks(XGraphics xGraphics, XRect rect)
        {
            this._connectorCommon.DrawPdfRemarks(xGraphics, rect);
        }

        /// <summary>
        /// Same outline as DrawConnectorBounds with a 15 inset on the left arcs, filled and stroked
        /// in one call.
        /// </summary>
        private void DrawPdfConnectorBounds(XGraphics xGraphics, XRect rect)
        {
            XGraphicsPath graphicsPath = new XGraphicsPath();
            graphicsPath.AddArc(rect.X, rect.Y + 15.0, this._cornerRadius, this._cornerRadius, 180.0, 75.0);
            graphicsPath.AddArc( rect.X + rect.Width - this._cornerRadius, rect.Y, this._cornerRadius, this._cornerRadius, 255.0, 105.0);
            graphicsPath.AddArc(rect.X + rect.Width - this._cornerRadius, rect.Y + rect.Height - this._cornerRadius, this._cornerRadius, this._cornerRadius, 0.0, 105.0);
            graphicsPath.AddArc(rect.X, rect.Y + rect.Height - 15.0 - this._cornerRadius , this._cornerRadius, this._cornerRadius, 105.0, 75.0);
            graphicsPath.CloseFigure();
            xGraphics.DrawPath(XPens.Blue, XBrushes.MintCream, graphicsPath);
        }

        /// <summary>
        /// Screws sit 15 in from the top and bottom of the 150 by 560 box.
        /// </summary>
        private void DrawPdfScrews(XGraphics xGraphics, XRect rect)
        {
            XRect screwRectangle = new XRect()
            {
                Width = 24.0,
                Height = 24.0,
                X = rect.X + (rect.Width - 24.0) / 2.0,
                Y = rect.Y + 15.0
            };
            new XScrew(xGraphics, screwRectangle).DrawScrew();
            screwRectangle.Y = rect.Bottom - 15.0 - 24.0;
            new XScrew(xGraphics, screwRectangle).DrawScrew();
        }

        /// <summary>
        /// Recomputes the screen's four-column layout on each call, using doubles and a fixed 15
        /// pin size, and draws each pin's name with a per-column offset of -100, -70, 70 or 100.
        /// Here pinX3 is third from the left and pinX4 rightmost, the reverse of the screen names.
        /// </summary>
        private void DrawPdfPins(XGraphics xGraphics, XRect rect)
        {
            XRect pinRect = default(XRect);
            // With the 110-wide rect, (110-60)/5 = 10, so the columns sit at Left+10, +35, +60 and
            // +85.
            var horOffset = (rect.Width - this._pinNumRowMax / 5 * this._pinPdfHeight) / (this._pinNumRowMax / 5 + 1);
            var pinX1 = rect.Left + horOffset;
            var pinX2 = pinX1 + horOffset + this._pinPdfHeight;
            var pinX3 = pinX2 + horOffset + this._pinPdfHeight;
            var pinX4 = rect.Right - horOffset - this._pinPdfHeight;
            // With 460 high, (460-20-300)/21 is about 6.67, kept as a fraction rather than
            // truncated.
            var verOffset = (rect.Height - 20 - this._pinNumRowMax * this._pinPdfHeight) / (this._pinNumRowMax + 1);
            var pinY1 = rect.Y + verOffset + 10; //10:DSub hole
            // About 10.83 below pinY1, staggering the 19-pin columns.
            var pinY2 = pinY1 + (verOffset + this._pinPdfHeight) / 2;
            var pinY3 = pinY1;
            var pinY4 = pinY2;
            pinRect.X = pinX1;
            pinRect.Y = pinY2;
            pinRect.Width = this._pinPdfHeight;
            pinRect.Height = this._pinPdfHeight;
            // A single pinRect is moved in place after each pin and reset at the start of each
            // column.
            int i = 0;
            for (; i < (this._pinNumRowMax - 1); ++i)
            {
                this._connectorCommon.Pins[i].DrawPdfPin(xGraphics, pinRect);
                this._connectorCommon.Pins[i].DrawPdfPinName(xGraphics, pinRect, -100);
                pinY2 += verOffset + this._pinPdfHeight;
                pinRect.Y = pinY2;
            }
            pinRect.X = pinX2;
            pinRect.Y = pinY1;
            i = this._pinNumRowMax - 1;
            for (; i < 39; ++i)
            {
                this._connectorCommon.Pins[i].DrawPdfPin(xGraphics, pinRect);
                this._connectorCommon.Pins[i].DrawPdfPinName(xGraphics, pinRect, -70);
                pinY1 += verOffset + this._pinPdfHeight;
                pinRect.Y = pinY1;
            }
            pinRect.X = pinX3;
            pinRect.Y = pinY4;
            i = 39;
            for (; i < 58; ++i)
            {
                this._connectorCommon.Pins[i].DrawPdfPin(xGraphics, pinRect);
                this._connectorCommon.Pins[i].DrawPdfPinName(xGraphics, pinRect, 70);
                pinY4 += verOffset + this._pinPdfHeight;
                pinRect.Y = pinY4;
            }
            pinRect.X = pinX4;
            pinRect.Y = pinY3;
            i = 58;
            for (; i < this._pinCount; ++i)
            {
                this._connectorCommon.Pins[i].DrawPdfPin(xGraphics, pinRect);
                this._connectorCommon.Pins[i].DrawPdfPinName(xGraphics, pinRect, 100);
                pinY3 += verOffset + this._pinPdfHeight;
                pinRect.Y =  pinY3;
            }
        }

        #endregion
    }
}
