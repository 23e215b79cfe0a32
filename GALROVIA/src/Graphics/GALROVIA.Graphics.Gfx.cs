/*
 * Loads images into a cache of COM IImage objects keyed by resource name or file path, then draws
 * them onto device contexts or into new bitmaps. It also converts pixel values between 96 DPI and
 * a display's DPI. Images must be loaded through a Create method before DrawToHDC or DrawToBitmap
 * can find them under the same key. The nested DPI class reads a form's DPI once and applies the
 * same scaling formulas.
 */
using System;
using System.Collections.Generic;
using System.IO;

using GALROVIA.Graphics.AlphaBlender;

using System.Drawing;
using System.Drawing.Imaging;
using System.Reflection;
using System.Runtime.InteropServices;

using System.Windows.Forms;

namespace GALROVIA.Graphics
{
    public class Gfx
    {
        private Dictionary<String, IImage> _imagecache;
        private IImagingFactory factory;
        public Point _dpixy = new Point();

        public Gfx()
        {
            _imagecache = new Dictionary<string, IImage>();
            // The imaging factory is a COM object created from its class ID. Every cached image is
            // decoded through it.
            factory = (IImagingFactory)Activator.CreateInstance(Type.GetTypeFromCLSID(new Guid("327ABDA8-072B-11D3-9D7B-0000F81EF32E")));
        }
        
        public Point GetDPIXY(Form frm)
        {
            // Only X serves as the "not yet read" marker. The first form's DPI is read once and
            // reused, even if a different form is passed later.
            if (_dpixy.X == 0)
            {
                using (System.Drawing.Graphics gx = frm.CreateGraphics())
                {
                    _dpixy.X = (int)gx.DpiX;
                    _dpixy.Y = (int)gx.DpiY;                    
                }
            }
            else
            {
                return _dpixy;
            }

            return _dpixy;
        }
        
        public int DPIFixX(int integer, int currentdpix)
        {
            // Scales a 96-DPI value to the given DPI with truncating integer math: 10 at 192 DPI
            // gives 20, and 5 at 144 DPI gives 720/96 = 7.
            return integer * currentdpix / 96;
        }

        public int DPIFixY(int integer, int currentdpiy)
        {
            return integer * currentdpiy / 96;
        }

        public int Scaledown_192to96_X(int pixel, int currentdpix)
        {
           // This is the inverse of DPIFixX: 20 at 192 DPI gives 10. A DPI of 0 throws
           // DivideByZeroException.
           return pixel * 96 / currentdpix;
        }

        public int Scaledown_192to96_Y(int pixel, int currentdpiy)
        {
            return pixel * 96 / currentdpiy;
        }
        
        public void CreateImageFromEmbeddedResource(string name)
        {
            IImage pImage;
            
            // The resource must live in the assembly that calls this method. A missing name gives
            // a null stream, which throws NullReferenceException.
            MemoryStream ms = new MemoryStream();
            System.Reflection.Assembly.GetCallingAssembly().GetManifestResourceStream(name).CopyTo(ms);
            // GetBuffer returns the whole backing array, which can be longer than the data, so the
            // size passed is the stream's Length.
            byte[] buffer = ms.GetBuffer();
            uint size = (uint)ms.Length;

            factory.CreateImageFromBuffer(buffer, size, BufferDisposalFlag.BufferDisposalFlagNone, out pImage);

            // Dictionary.Add throws ArgumentException if the name is already cached, so each
            // resource loads only once per Gfx.
            _imagecache.Add(name, pImage);
        }

        public void CreateImageFromFile(string filepath)
        {
            // A null or empty path is ignored without error; otherwise the path itself becomes the
            // cache key.
            if (!String.IsNullOrEmpty(filepath))
            {
                IImage pImage;
                factory.CreateImageFromFile(filepath, out pImage);
                _imagecache.Add(filepath, pImage);
            }
        }

        public Bitmap ResizeImageHigh(Bitmap bmp, Size DestinationSIZE)
        {
            OpenNETCF.Drawing.Imaging.IImage oldImage = (OpenNETCF.Drawing.Imaging.IImage)OpenNETCF.Drawing.Imaging.ImageUtils.BitmapToIImageBitmap(bmp);           
            OpenNETCF.Drawing.Imaging.IBitmapImage newImage;
            OpenNETCF.Drawing.Imaging.IBasicBitmapOps ops = (OpenNETCF.Drawing.Imaging.IBasicBitmapOps)oldImage;

            // The output is 24-bit RGB, so any alpha channel in the input is dropped.
            ops.Resize((uint)DestinationSIZE.Width, (uint)DestinationSIZE.Height, PixelFormat.Format24bppRgb, OpenNETCF.Drawing.Imaging.InterpolationHint.InterpolationHintBilinear, out newImage);
                      
            return OpenNETCF.Drawing.Imaging.ImageUtils.IBitmapImageToBitmap(newImage);
        }

        public void DrawToHDC(string EmbeddedResourceName, IntPtr Source_hDc, Rectangle DestinationRECT)
        {
            // An image that was never loaded is skipped silently, and the handle receives nothing.
            if (!_imagecache.ContainsKey(EmbeddedResourceName))
            {
                return;
            }
            else
            {
                IImage image = _imagecache[EmbeddedResourceName];

                //draw our image
                image.Draw(Source_hDc, ref DestinationRECT, IntPtr.Zero);
            }
        }

        public Bitmap DrawToBitmap(string EmbeddedResourceName, Rectangle DestinationRECT, Size SourceSize)        
        {
            return DrawToBitmap(EmbeddedResourceName, null, Color.Black, DestinationRECT, SourceSize);
        }

        public Bitmap DrawToBitmap(string EmbeddedResourceName, Color BackColor, Rectangle DestinationRECT, Size SourceSize)
        {
            return DrawToBitmap(EmbeddedResourceName, null, BackColor, DestinationRECT, SourceSize);
        }

        public Bitmap DrawToBitmap(string EmbeddedResourceName, Bitmap BackImage, Rectangle DestinationRECT, Size SourceSize)
        {
            return DrawToBitmap(EmbeddedResourceName, BackImage, Color.Black, DestinationRECT, SourceSize);
        }

        public Bitmap DrawToBitmap(string EmbeddedResourceName, Bitmap BackImage, Color BackColor, Rectangle DestinationRECT, Size SourceSize)
        {
            // Returns null rather than throwing when the name was not loaded.
            if (!_imagecache.ContainsKey(EmbeddedResourceName)) return null;

            IImage image = _imagecache[EmbeddedResourceName];

            // The image is first composed at SourceSize: the surface is cleared to BackColor,
            // BackImage is drawn at (0,0) unscaled, then the cached image is stretched over the
            // full area.
            Bitmap SourceBitmap = new Bitmap(SourceSize.Width, SourceSize.Height);

            using (System.Drawing.Graphics src = System.Drawing.Graphics.FromImage(SourceBitmap))
            {
                src.Clear(BackColor);

                if (BackImage != null)
                {
                    src.DrawImage(BackImage, 0, 0);
                }

                IntPtr source_hdc = src.GetHdc();               
                Rectangle SourceRECT = new Rectangle(0, 0, SourceSize.Width, SourceSize.Height);
                image.Draw(source_hdc, ref SourceRECT, IntPtr.Zero);
                src.ReleaseHdc(source_hdc);
            }

            Bitmap FullBitmap = SourceBitmap;
            // Only the width and height of DestinationRECT are used. The intermediate bitmap is
            // disposed, and the caller owns the returned one.
            SourceBitmap = ResizeImageHigh(SourceBitmap, new Size(DestinationRECT.Width, DestinationRECT.Height));
            FullBitmap.Dispose();
            return SourceBitmap;
        }
        
        public Dictionary<String, IImage> ImageCache
        {
            // The live dictionary is returned, so callers can add or remove entries directly.
            get { return _imagecache; }
        }       
    }

    public class Utilities
    {
        public class DPI
        {
            private Point dpiXY;

            public Point DPIXY
            {
                get { return dpiXY; }

            }

            /// <summary>
            /// Contructor reads the DPI of the form's graphics and stores it in Point variable DPIXY
            /// </summary>
            /// <param name="frm"></param>
            public DPI(Form frm)
            {
                using (System.Drawing.Graphics gx = frm.CreateGraphics())
                {
                    // DpiX is a float, so it is turned into text and parsed. The stored DPI then
                    // serves every later scaling call.
                    dpiXY = new Point(int.Parse(gx.DpiX.ToString()), int.Parse(gx.DpiY.ToString()));
                } 
            }            
            
            /// <summary>
            /// The string overloads parse with int.Parse, which throws FormatException for
            /// non-numeric text, then call the int version.
            /// </summary>
            public int DPIFixX(string integer)
            {
                return DPIFixX(int.Parse(integer));
            }

            public int DPIFixX(int integer)
            {
                // Uses the same formula as Gfx.DPIFixX with the stored DPI: 48 at 120 DPI gives
                // 5760/96 = 60.
                return integer * dpiXY.X / 96;
            }

            public int DPIFixY(string integer)
            {
                return DPIFixY(int.Parse(integer));
            }

            public int DPIFixY(int integer)
            {
                return integer * dpiXY.Y / 96;
            }

            public int Scaledown_192to96_X(string pixel)
            {
                return Scaledown_192to96_X(int.Parse(pixel));
            }

            public int Scaledown_192to96_X(int pixel)
            {
                // The result truncates: 48 at 192 DPI gives 4608/192 = 24.
                return pixel * 96 / dpiXY.X;
            }

            public int Scaledown_192to96_Y(string pixel)
            {
                return Scaledown_192to96_Y(int.Parse(pixel));
            }

            public int Scaledown_192to96_Y(int pixel)
            {
                // The Y methods use the vertical DPI, which can differ from the horizontal one.
                return pixel * 96 / dpiXY.Y;
            }
        }
    }
}
