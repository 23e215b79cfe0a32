/*
 * Builds a 240x320 window holding a panel three times as tall, which a kinetic scroller moves
 * under the finger. Each repaint draws the panel as a navy-to-teal gradient, then the optional
 * picture, then the current time. The picture is cached in Gfx and rendered to a bitmap once,
 * before the form runs, so a repaint only copies that bitmap. A one-second timer invalidates the
 * panel so that the clock text is redrawn.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using GALROVIA.Controls.Kinetics;
using GALROVIA.Graphics;
using GALROVIA.Graphics.AlphaBlender;
using RennoLor;

namespace example
{
    /// <summary>
    /// A window whose content, taller than the window, scrolls with a finger drag. It shows the
    /// picture file named on the command line, if any, and the time, placed by theme settings.
    /// </summary>
    class Program
    {
        [STAThread]
        static void Main(string[] args)
        {
            Form window = new Form();
            window.Text = "GALROVIA example";
            window.ClientSize = new Size(240, 320);
            Panel content = new Panel();
            // 960 against a 320-pixel client height leaves 640 pixels of travel, so the panel can
            // rest anywhere from 0 up to -640.
            content.Size = new Size(240, 960);
            window.Controls.Add(content);
            new SmoothScroll.VerticalScroller(content, window);

            Gfx gfx = new Gfx();
            // DPI is read once from the window, and the 96-dpi design values are scaled by it; for
            // example, 20 becomes 40 at 192 dpi.
            Point dpi = gfx.GetDPIXY(window);
            Objects picture = new Objects();
            picture.Location = new Point(gfx.DPIFixX(20, dpi.X), gfx.DPIFixY(60, dpi.Y));
            picture.ControlSize = new Size(gfx.DPIFixX(200, dpi.X), gfx.DPIFixY(150, dpi.Y));
            Bitmap shown = null;
            if (args.Length > 0)
            {
                // The file must be in the cache before ImageCache is indexed or DrawToBitmap is
                // called. Loading the same path a second time throws ArgumentException.
                gfx.CreateImageFromFile(args[0]);
                picture.Image = gfx.ImageCache[args[0]];
                // The bitmap takes the size of the DPI-scaled destination rectangle, while the
                // source size stays in unscaled 200x150 pixels.
                shown = gfx.DrawToBitmap(args[0], new Rectangle(picture.Location, picture.ControlSize), new Size(200, 150));
            }

            ClockSettings clock = new ClockSettings();
            clock.TextLocation = new Point(20, 16);
            clock.TextSize = 16;
            clock.Format = "HH:mm:ss";
            // Setting all three channels to 255 gives white text.
            clock.TextColor.RED = clock.TextColor.GREEN = clock.TextColor.BLUE = 255;

            content.Paint += delegate(object sender, PaintEventArgs e)
            {
                // The gradient is painted first so that the picture and the text land on top of
                // it.
                GradientFill.Fill(e.Graphics, content.ClientRectangle, Color.Navy, Color.Teal, FillDirection.TopToBottom);
                if (shown != null)
                {
                    e.Graphics.DrawImage(shown, picture.Location);
                }
                // The font and brush are created and disposed on every paint, because their size
                // and colour are read from clock each time.
                using (Font font = new Font(FontFamily.GenericSansSerif, clock.TextSize))
                using (Brush brush = new SolidBrush(Color.FromArgb(clock.TextColor.RED, clock.TextColor.GREEN, clock.TextColor.BLUE)))
                {
                    e.Graphics.DrawString(DateTime.Now.ToString(clock.Format), font, brush, clock.TextLocation);
                }
            };
            Timer second = new Timer();
            second.Interval = 1000;
            // Repainting the whole panel every second is what advances the clock; without it, the
            // time would change only when something else caused a repaint.
            second.Tick += delegate { content.Invalidate(); };
            second.Enabled = true;

            Application.Run(window);
        }
    }
}
