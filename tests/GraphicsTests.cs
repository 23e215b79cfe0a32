/*
 * Exercises the Gfx image cache and its draw calls, the gradient fill, alpha drawing and DPI
 * scaling by reading individual pixels back from real GDI+ bitmaps. Each test instance writes its
 * own 4x4 PNG, lime on the left and transparent on the right, and deletes it afterwards. A pixel
 * on the left of a stretched drawing therefore shows the picture, and one on the right shows
 * whatever lies behind it. Sharing the "Windows Forms" collection keeps these tests from running
 * at the same time as the other form tests.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Windows.Forms;
using GALROVIA.Graphics;
using GALROVIA.Graphics.AlphaBlender;
using RennoLor;
using Xunit;

[Collection("Windows Forms")]
public class GraphicsTests : IDisposable
{
    /// <summary>
    /// A new GUID for each instance keeps test instances from sharing, or deleting, each other's
    /// file.
    /// </summary>
    private readonly string picture = Path.Combine(Path.GetTempPath(), "galrovia-" + Guid.NewGuid().ToString("N") + ".png");

    /// <summary>
    /// A 4x4 picture: green on the left half, transparent on the right half.
    /// </summary>
    public GraphicsTests()
    {
        // A new 32bpp ARGB bitmap starts fully transparent, so only the two left columns get a
        // colour.
        using (Bitmap bitmap = new Bitmap(4, 4, PixelFormat.Format32bppArgb))
        {
            for (int x = 0; x < 2; x++)
                for (int y = 0; y < 4; y++)
                    bitmap.SetPixel(x, y, Color.Lime);
            bitmap.Save(picture, ImageFormat.Png);
        }
    }

    public void Dispose()
    {
        File.Delete(picture);
    }

    /// <summary>
    /// Colours are compared as ARGB integers because Color equality also compares names, so
    /// Color.Lime would not equal a pixel read back from a bitmap.
    /// </summary>
    private static int Argb(Bitmap bitmap, int x, int y)
    {
        return bitmap.GetPixel(x, y).ToArgb();
    }

    [Fact]
    public void DrawToBitmapDrawsThePictureOverTheBackAtTheDestinationSize()
    {
        Gfx gfx = new Gfx();
        gfx.CreateImageFromFile(picture);
        // The 4x4 source is stretched to 40x20, ten times wider, so lime columns 0-1 cover x 0 to
        // 19. Pixel x 5 therefore falls in the lime part and x 35 in the transparent part.
        Rectangle destination = new Rectangle(0, 0, 40, 20);
        Size source = new Size(4, 4);

        using (Bitmap back = new Bitmap(4, 4))
        using (Graphics g = Graphics.FromImage(back))
        {
            g.Clear(Color.Blue);
            // The four overloads differ only in what fills the bitmap behind the picture: nothing,
            // a colour, a back image, or a back image together with a colour.
            Bitmap[] drawn =
            {
                gfx.DrawToBitmap(picture, destination, source),
                gfx.DrawToBitmap(picture, Color.Red, destination, source),
                gfx.DrawToBitmap(picture, back, destination, source),
                gfx.DrawToBitmap(picture, back, Color.Red, destination, source),
            };
            // These are the expected colours behind the transparent half, in overload order: black
            // when nothing is given, and the back image's blue even when red is also passed.
            Color[] behind = { Color.Black, Color.Red, Color.Blue, Color.Blue };

            Assert.True(gfx.ImageCache.ContainsKey(picture));
            for (int i = 0; i < drawn.Length; i++)
            {
                Assert.Equal(destination.Size, drawn[i].Size);
                Assert.Equal(Color.Lime.ToArgb(), Argb(drawn[i], 5, 10));
                Assert.Equal(behind[i].ToArgb(), Argb(drawn[i], 35, 10));
            }
        }
        // A name that was never cached gives null rather than an exception.
        Assert.Null(gfx.DrawToBitmap("missing.png", destination, source));
        // Caching an already cached path throws ArgumentException, and a null path adds nothing,
        // so the cache still holds exactly one entry.
        Assert.Throws<ArgumentException>(() => gfx.CreateImageFromFile(picture));
        gfx.CreateImageFromFile(null);
        Assert.Single(gfx.ImageCache);
    }

    [Fact]
    public void DrawToHDCDrawsAnEmbeddedPictureIntoTheDestination()
    {
        Gfx gfx = new Gfx();
        // The picture is read from the test assembly's embedded resources; a second load of the
        // same name throws just as a file load does.
        gfx.CreateImageFromEmbeddedResource("blue.png");

        using (Bitmap bitmap = new Bitmap(10, 10))
        using (Graphics g = Graphics.FromImage(bitmap))
        {
            g.Clear(Color.White);
            // Drawing goes through the raw HDC, which is released before any pixel is read back.
            IntPtr hdc = g.GetHdc();
            gfx.DrawToHDC("blue.png", hdc, new Rectangle(2, 2, 6, 6));
            // A name that was never cached draws nothing and does not throw, so the white around
            // the 6x6 square at (2,2) is left alone.
            gfx.DrawToHDC("missing.png", hdc, new Rectangle(0, 0, 10, 10));
            g.ReleaseHdc(hdc);

            // Pixel (1,1) lies outside the destination and (3,3) lies inside it.
            Assert.Equal(Color.White.ToArgb(), Argb(bitmap, 1, 1));
            Assert.Equal(Color.Blue.ToArgb(), Argb(bitmap, 3, 3));
            Assert.Equal(Color.White.ToArgb(), Argb(bitmap, 7, 7));
        }
        Assert.Throws<ArgumentException>(() => gfx.CreateImageFromEmbeddedResource("blue.png"));
        Assert.Throws<NullReferenceException>(() => gfx.CreateImageFromEmbeddedResource("missing.png"));
    }

    [Fact]
    public void ThemeObjectsHoldACachedImageDrawnAtTheirLocation()
    {
        Gfx gfx = new Gfx();
        gfx.CreateImageFromFile(picture);
        Objects icon = new Objects();
        // The object stores the cached image itself, and drawing goes through that image's Draw
        // onto an HDC.
        icon.Image = gfx.ImageCache[picture];
        icon.Location = new Point(4, 2);
        icon.ControlSize = new Size(8, 8);

        using (Bitmap screen = new Bitmap(16, 16))
        using (Graphics g = Graphics.FromImage(screen))
        {
            g.Clear(Color.Black);
            Rectangle place = new Rectangle(icon.Location, icon.ControlSize);
            // Draw takes its target by reference as left, top, right and bottom, here (4,2) to
            // (12,10).
            Rectangle corners = Rectangle.FromLTRB(place.Left, place.Top, place.Right, place.Bottom);
            IntPtr hdc = g.GetHdc();
            icon.Image.Draw(hdc, ref corners, IntPtr.Zero);
            g.ReleaseHdc(hdc);

            // An 8-pixel width doubles each of the 4 source columns, so lime covers x 4 to 7 and
            // the transparent half leaves black from x 8. Pixel x 3 lies left of the icon.
            Assert.Equal(Color.Black.ToArgb(), Argb(screen, 3, 4));
            Assert.Equal(Color.Lime.ToArgb(), Argb(screen, 5, 4));
            Assert.Equal(Color.Black.ToArgb(), Argb(screen, 10, 4));
        }
    }

    [Fact]
    public void GradientFillRunsFromTheStartColourToTheEndColour()
    {
        using (Bitmap bitmap = new Bitmap(30, 20))
        using (Graphics g = Graphics.FromImage(bitmap))
        {
            // Fill returns true on success. Across 30 pixels, red fades to blue, so the red
            // channel in the middle column is about half of 255.
            Assert.True(GradientFill.Fill(g, new Rectangle(0, 0, 30, 20), Color.Red, Color.Blue, FillDirection.LeftToRight));
            Assert.Equal(Color.Red.ToArgb(), Argb(bitmap, 0, 10));
            Assert.Equal(Color.Blue.ToArgb(), Argb(bitmap, 29, 10));
            Assert.InRange(bitmap.GetPixel(15, 10).R, 100, 155);

            Assert.True(GradientFill.Fill(g, new Rectangle(0, 0, 30, 20), Color.Yellow, Color.Black, FillDirection.TopToBottom));
            Assert.Equal(Color.Yellow.ToArgb(), Argb(bitmap, 15, 0));
            Assert.Equal(Color.Black.ToArgb(), Argb(bitmap, 15, 19));
            // A top-to-bottom fill is constant along each row, so both ends of row 10 match.
            Assert.Equal(bitmap.GetPixel(0, 10), bitmap.GetPixel(29, 10));
        }
    }

    [Fact]
    public void DrawAlphaLeavesTheGraphicsUsable()
    {
        using (Bitmap target = new Bitmap(10, 10))
        using (Bitmap image = new Bitmap(4, 4))
        using (Graphics g = Graphics.FromImage(target))
        {
            // The call is checked only for leaving the Graphics usable: a Clear and a read-back
            // afterwards must still work.
            PlatformAPIs.DrawAlpha(g, image, 128, 2, 2);

            g.Clear(Color.Red);
            Assert.Equal(Color.Red.ToArgb(), Argb(target, 5, 5));
        }
    }

    [Fact]
    public void DpiIsReadFromTheFormAndScalesAgainst96()
    {
        using (Form form = new Form())
        using (Graphics g = form.CreateGraphics())
        {
            // The expected DPI comes straight from the form's own Graphics, truncated to int.
            Point dpi = new Point((int)g.DpiX, (int)g.DpiY);
            Gfx gfx = new Gfx();
            Utilities.DPI scale = new Utilities.DPI(form);

            Assert.Equal(dpi, gfx.GetDPIXY(form));
            Assert.Equal(dpi, scale.DPIXY);
            // Scaling is value times dpi divided by 96 in integer division. The string overloads
            // parse their argument and throw FormatException on text that is not a number.
            Assert.Equal(10 * dpi.X / 96, scale.DPIFixX("10"));
            Assert.Equal(10 * dpi.Y / 96, scale.DPIFixY(10));
            Assert.Equal(40 * 96 / dpi.X, scale.Scaledown_192to96_X("40"));
            Assert.Equal(40 * 96 / dpi.Y, scale.Scaledown_192to96_Y(40));
            Assert.Throws<FormatException>(() => scale.DPIFixX("ten"));
        }
        Gfx fixedDpi = new Gfx();
        // At a fixed DPI, 10 at 192 gives 20, and 5 at 130 gives 650/96, truncated to 6. Scaling
        // 40 down at 192 gives 40*96/192 = 20, and a DPI of 0 divides by zero.
        Assert.Equal(20, fixedDpi.DPIFixX(10, 192));
        Assert.Equal(6, fixedDpi.DPIFixY(5, 130));
        Assert.Equal(20, fixedDpi.Scaledown_192to96_X(40, 192));
        Assert.Equal(20, fixedDpi.Scaledown_192to96_Y(40, 192));
        Assert.Throws<DivideByZeroException>(() => fixedDpi.Scaledown_192to96_X(40, 0));
    }
}
