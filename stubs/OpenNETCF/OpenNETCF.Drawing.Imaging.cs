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
            Bitmap resized = new Bitmap((int)width, (int)height, pixelFormat);
            using (Graphics g = Graphics.FromImage(resized))
            using (ImageAttributes edges = new ImageAttributes())
            {
                g.InterpolationMode = hints == InterpolationHint.InterpolationHintBilinear ? InterpolationMode.Bilinear : InterpolationMode.Default;
                // Mirrors the source past its edges, so the border pixels are not blended with nothing.
                edges.SetWrapMode(WrapMode.TileFlipXY);
                g.DrawImage(Bitmap, new Rectangle(0, 0, (int)width, (int)height), 0, 0, Bitmap.Width, Bitmap.Height, GraphicsUnit.Pixel, edges);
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
