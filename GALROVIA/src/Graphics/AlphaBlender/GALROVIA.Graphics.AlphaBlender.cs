/*
 * Wraps two native Windows CE drawing calls from coredll.dll for managed Graphics objects: a
 * two-color gradient fill over a rectangle, and a constant-alpha blend of a bitmap onto a surface.
 * Each helper takes device contexts from Graphics.GetHdc, passes them to the native call, then
 * releases them. The vertex and mesh structs mirror the layouts the gradient call reads.
 */
using System;
using System.Runtime.InteropServices;
using System.Diagnostics;
using System.Drawing;


namespace GALROVIA.Graphics.AlphaBlender
{
    public struct TRIVERTEX
    {
        public TRIVERTEX(int x, int y, Color color)
            : this(x, y, color.R, color.G, color.B, color.A)
        { }

        public TRIVERTEX(int x, int y, ushort red, ushort green, ushort blue, ushort alpha)
        {
            this.x = x;
            this.y = y;

            // The native vertex holds 16-bit color channels, so shifting left by 8 moves the 0-255
            // value into the high byte: red 255 becomes 0xFF00 and 128 becomes 0x8000.
            this.Red = (ushort)(red << 8);
            this.Green = (ushort)(green << 8);
            this.Blue = (ushort)(blue << 8);
            this.Alpha = (ushort)(alpha << 8);
        }

        public int x;
        public int y;
        public ushort Red;
        public ushort Green;
        public ushort Blue;
        public ushort Alpha;
    }

    public struct GRADIENT_RECT
    {
        /// <summary>
        /// Both values are indexes into the vertex array passed with the mesh. They pick the
        /// corners of one rectangle.
        /// </summary>
        public GRADIENT_RECT(uint ul, uint lr)
        {
            this.UpperLeft = ul;
            this.LowerRight = lr;
        }

        public uint UpperLeft;
        public uint LowerRight;
    }

    public sealed class Win32Helper
    {
        public const int GRADIENT_FILL_RECT_H = 0x00000000;
        public const int GRADIENT_FILL_RECT_V = 0x00000001;

        [DllImport("coredll.dll", SetLastError = true, EntryPoint = "GradientFill")]
        public static extern bool GradientFill(IntPtr hdc, TRIVERTEX[] pVertex, uint dwNumVertex, GRADIENT_RECT[] pMesh, uint dwNumMesh, uint dwMode);
       
    }

    public sealed class GradientFill
    {
        public static bool Fill(System.Drawing.Graphics gr, Rectangle rc, Color startColor, Color endColor, FillDirection fillDir)
        {
            // Vertex 0 sits at the top-left with the start color and vertex 1 at the bottom-right
            // with the end color. The single mesh rect (0, 1) refers to them by index, so the
            // whole rectangle is filled.
            TRIVERTEX[] vert = new TRIVERTEX[2];
            vert[0] = new TRIVERTEX(rc.X, rc.Y, startColor);
            vert[1] = new TRIVERTEX(rc.Right, rc.Bottom, endColor);
            GRADIENT_RECT[] gRect = new GRADIENT_RECT[] { new GRADIENT_RECT(0, 1) };
            IntPtr hdc = gr.GetHdc();
            bool retval = Win32Helper.GradientFill(hdc, vert, (uint)vert.Length, gRect, (uint)gRect.Length, (uint)fillDir);
            // Because the import sets SetLastError, GetLastWin32Error can report the native error.
            // The assert only fires in debug builds, and the result is still returned.
            Debug.Assert(retval, string.Format("GradientFill failed: {0}", Marshal.GetLastWin32Error()));
            gr.ReleaseHdc(hdc);
            return retval;
        }
    }

    public class PlatformAPIs
    {
        [DllImport("coredll.dll")]
        public static extern int AlphaBlend(
            IntPtr hdcDest,
            int xDest,
            int yDest,
            int cxDest,
            int cyDest,
            IntPtr hdcSrc,
            int xSrc,
            int ySrc,
            int cxSrc,
            int cySrc,
            BlendFunction blendFunction);

        [DllImport("coredll.dll")]
        public static extern bool BitBlt(
            IntPtr hObject,
            int nXDest,
            int nYDest,
            int nWidth,
            int nHeight,
            IntPtr hObjSource,
            int nXSrc,
            int nYSrc,
            TernaryRasterOperations dwRop);

        public static void DrawAlpha(System.Drawing.Graphics gx, Bitmap image, byte transp, int x, int y)
        {
            using (System.Drawing.Graphics gx2 = System.Drawing.Graphics.FromImage(image))
            {
                IntPtr dest = gx.GetHdc();
                IntPtr src = gx2.GetHdc();
                BlendFunction blend = new BlendFunction();
                blend.BlendOp = (byte)BlendOperation.AC_SRC_OVER;
                blend.BlendFlags = (byte)BlendFlags.Zero;
                // One opacity applies to the whole image: 255 draws it opaque and 0 leaves the
                // destination unchanged. AlphaFormat 0 ignores any per-pixel alpha. Source and
                // destination sizes match, so nothing is stretched.
                blend.SourceConstantAlpha = transp;
                blend.AlphaFormat = 0x00;
                PlatformAPIs.AlphaBlend(dest, x, y, image.Width, image.Height, src, 0, 0, image.Width, image.Height, blend);
                gx.ReleaseHdc(dest);
                gx2.ReleaseHdc(src);
            }
        }
    }
}
