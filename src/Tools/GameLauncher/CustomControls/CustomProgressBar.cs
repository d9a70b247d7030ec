/*
 * Draws the bar itself: UserPaint makes OnPaint replace native drawing, which paints the themed
 * trough and then a FillBrush rectangle sized by Value/Maximum.
 */
using System.Drawing;
using System.Windows.Forms;

namespace Tools.GameLauncher.CustomControls
{
    internal class CustomProgressBar : ProgressBar
    {
        public Brush FillBrush = Brushes.DimGray;

        public CustomProgressBar()
        {
            SetStyle(ControlStyles.UserPaint, true);
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            var rec = ClientRectangle;

            // With width 200, Value 50 and Maximum 100, the fill is 96 wide. It is drawn from x 2,
            // which leaves a 2-pixel margin on each side.
            rec.Width = (int)(rec.Width * (Value / (double)Maximum)) - 4;
            if (ProgressBarRenderer.IsSupported)
                ProgressBarRenderer.DrawHorizontalBar(e.Graphics, ClientRectangle);
            rec.Height = rec.Height - 4;
            e.Graphics.FillRectangle(FillBrush, 2, 2, rec.Width, rec.Height);
        }
    }
}
