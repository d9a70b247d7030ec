using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace Launcher.Common.CustomControls
{
    // This simple label control has text border drawing.
    public class LabelWithOutline : Label
    {
        private IContainer components;

        public LabelWithOutline()
        {
            // Set default values for the properties.
            OutlineForeColor = Color.Green;
            OutlineWidth = 2;
        }

        public Color OutlineForeColor { get; set; }
        public float OutlineWidth { get; set; }

        #region Painting

        protected override void OnPaint(PaintEventArgs e)
        {
            // Clear control by background color.
            using (var backBrush = new SolidBrush(BackColor))
                e.Graphics.FillRectangle(backBrush, ClientRectangle);
            using (var gp = new GraphicsPath())
            using (var outline = new Pen(OutlineForeColor, OutlineWidth) { LineJoin = LineJoin.Round })
            using (var sf = new StringFormat())
            using (Brush foreBrush = new SolidBrush(ForeColor))
            {
                // Create path with a text.
                // We need this so that we can use it for both the outline and fill.
                gp.AddString(Text, Font.FontFamily, (int)Font.Style, Font.Size, ClientRectangle, sf);

                e.Graphics.ScaleTransform(1.3f, 1.35f);

                // This produces a smoother drawing of the outline.
                e.Graphics.SmoothingMode = SmoothingMode.HighQuality;

                // Draw path (outline).
                e.Graphics.DrawPath(outline, gp);

                // Fill path!
                e.Graphics.FillPath(foreBrush, gp);
            }
        }

        #endregion Painting

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null) { components.Dispose(); }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            components = new Container();
        }
    }
}
