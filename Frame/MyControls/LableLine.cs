/*
 * Paints a one-pixel line across the bottom of a DotNetBar label, after the label draws itself.
 */
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Frame.MyControls
{
    /// <summary>LabelX with a line along its bottom edge in LineColor.</summary>
    public class LableLine : DevComponents.DotNetBar.LabelX
    {
        private Color _lineColor = Color.Black;

        public LableLine(IContainer container)
        {
            if (container != null) container.Add(this);
        }

        public Color LineColor
        {
            get { return _lineColor; }
            set
            {
                _lineColor = value;
                // Invalidate makes the new colour show at once, without waiting for another
                // repaint.
                Invalidate();
            }
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            using (Pen pen = new Pen(_lineColor))
            {
                // Height - 1 is the last visible row: a label 20 high draws at y = 19.
                e.Graphics.DrawLine(pen, 0, Height - 1, Width, Height - 1);
            }
        }
    }
}
