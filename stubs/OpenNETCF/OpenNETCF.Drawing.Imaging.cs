// Stand-in for the OpenNETCF imaging calls of Gfx.ResizeImageHigh. NuGet serves no OpenNETCF
// package, so this managed replacement holds only the members that GALROVIA calls and resizes
// with System.Drawing.
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;

namespace OpenNETCF.Drawing.Imaging
{
    public enum InterpolationHint
    {
        InterpolationHintBilinear = 2
    }

    public interface IImage
    {
    }

    public interface IBitmapImage
    {
    }

    public interface IBasicBitmapOps
    {
        uint Resize(uint width, uint height, PixelFormat pixelFormat, InterpolationHint hints, out IBitmapImage bitmap);
    }

    /// <summary>
    /// A bitmap seen through the imaging interfaces.
    /// </summary>
    internal class BitmapImage : IImage, IBitmapImage, IBasicBitmapOps
    {
        internal readonly Bitmap Bitmap;

        internal BitmapImage(Bitmap bitmap)
        {
            Bitmap = bitmap;
        }

        public uint Resize(uint width, uint height, PixelFormat pixelFormat, InterpolationHint hints, out IBitmapImage bitmap)
        {
            // libgdiplus fades the edges of a scaled picture into nothing, so it is drawn from inside
            // a frame of its own edge pixels: shifted copies, corners first, the picture itself last.
            Bitmap resized = new Bitmap((int)width, (int)height, pixelFormat);
            using (Bitmap framed = new Bitmap(Bitmap.Width + 2, Bitmap.Height + 2))
            {
                using (Graphics g = Graphics.FromImage(framed))
                {
                    foreach (Point shift in new Point[] { new Point(0, 0), new Point(2, 0), new Point(0, 2), new Point(2, 2),
                        new Point(1, 0), new Point(0, 1), new Point(2, 1), new Point(1, 2), new Point(1, 1) })
                    {
                        g.DrawImage(Bitmap, shift.X, shift.Y, Bitmap.Width, Bitmap.Height);
                    }
                }
                using (Graphics g = Graphics.FromImage(resized))
                {
                    g.InterpolationMode = hints == InterpolationHint.InterpolationHintBilinear ? InterpolationMode.Bilinear : InterpolationMode.Default;
                    g.DrawImage(framed, new Rectangle(0, 0, (int)width, (int)height), 1, 1, Bitmap.Width, Bitmap.Height, GraphicsUnit.Pixel);
                }
            }
            bitmap = new BitmapImage(resized);
            return 0;
        }
    }

    public class ImageUtils
    {
        public static IBitmapImage BitmapToIImageBitmap(Bitmap bitmap)
        {
            return new BitmapImage(bitmap);
        }

        public static Bitmap IBitmapImageToBitmap(IBitmapImage image)
        {
            return ((BitmapImage)image).Bitmap;
        }
    }
}
