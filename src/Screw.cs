/*
 * Draws one screw head with the Graphics and rectangle given at construction: a light grey filled
 * circle with a dim grey outline and a cross slot.
 */
using System.Drawing;


namespace CYNOTEC.Controls.NorbeRix
{
    /// <summary>
    /// A round screw head with a cross slot, filling its rectangle on screen.
    /// </summary>
    public class Screw
    {
        private readonly Graphics _graphics;
        private readonly RectangleF _rect;

        public Screw(Graphics graphics, RectangleF rect)
        {
            this._graphics = graphics;
            this._rect = rect;
        }

        public void DrawScrew()
        {
            var centerX = this._rect.X + this._rect.Width / 2f;
            var centerY = this._rect.Y + this._rect.Height / 2f;
            this._graphics.FillEllipse(Brushes.Gainsboro, this._rect);
            using (var pen = new Pen(Color.DimGray, 2f))
            {
                this._graphics.DrawEllipse(pen, this._rect);
                // Both slot lines stop 5 pixels inside the rectangle's edge. For example, a 20 by
                // 20 rectangle at 0,0 gives lines from 5 to 15 through 10,10.
                this._graphics.DrawLine(pen, this._rect.X + 5f, centerY, this._rect.Right - 5f, centerY);
                this._graphics.DrawLine(pen, centerX, this._rect.Y + 5f, centerX, this._rect.Bottom - 5f);
            }
        }
    }
}
