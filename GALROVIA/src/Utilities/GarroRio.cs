/*
 * Collects helpers: Utils finds the directory of the running module and splits strings on a
 * multi-character delimiter using a rolling character sum, and Cache copies a file into a folder
 * named after the calling assembly's directory under a fixed root. RegistryIO wraps
 * Microsoft.Win32.Registry to read, write and delete values and to list keys. Its hive-based
 * methods resolve a root key through a private GetRoot overload and then open a subkey under it.
 * The rest declares the structs, enums and COM interfaces needed to call native alpha blending and
 * imaging code, plus an interface exposing a background bitmap.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.IO;
using System.Windows.Forms;
using System.Drawing;
using System.Data;
using System.Runtime.InteropServices;




using GALROVIA.API;


namespace GALROVIA.Utilities
{
    public class Utils
    {
        /// <summary>
        /// Computed once, when the class is first used; it holds the CodeBase of the assembly
        /// containing this code, which is a URI string rather than a plain file path, unlike the
        /// result of StartupPath.
        /// </summary>
        public static string Startup = Assembly.GetExecutingAssembly().GetName().CodeBase;
        /// <summary>
        /// Reads the module path into a 1024-character buffer through APIs.GetModuleFileName,
        /// passing IntPtr.Zero as the module handle, and returns the full name of that path's
        /// parent, so C:\App\run.exe gives C:\App; DirectoryInfo is used only to reach Parent.
        /// </summary>
        public static string StartupPath()
        {
            System.Text.StringBuilder path = new System.Text.StringBuilder(1024);
            APIs.GetModuleFileName(IntPtr.Zero, path, path.Capacity);
            DirectoryInfo d = new DirectoryInfo(path.ToString());
            return d.Parent.FullName;
        }

        /// <summary>
        /// Splits s on each non-overlapping occurrence of delimeter, scanning left to right, and
        /// keeps empty pieces, so "a,,b" split on "," gives "a", "", "b", and a trailing delimiter
        /// yields a final empty string.
        /// </summary>
        public static string[] Split(string s, string delimeter)
        {
            if (s == null)
                throw new ArgumentNullException("stringToBeSplitted is null.");
            if (delimeter == null)
                throw new ArgumentNullException("delimeter is null.");

            int delimeterSum = 0, windowSum = 0, delimeterLen = delimeter.Length, bufferLen = s.Length;
            // An empty delimiter, an empty string or a string shorter than the delimiter is
            // returned whole as a one-element array, so an empty input gives one empty string
            // rather than an empty array.
            if (delimeterLen == 0 || bufferLen == 0 || bufferLen < delimeterLen)
                return new string[] { s };

            char[] delimeterPool = delimeter.ToCharArray();
            char[] bufferPool = s.ToCharArray();

            List<string> ret = new List<string>();

            // Seeds the rolling comparison: delimeterSum is the sum of the delimiter's char codes,
            // and windowSum is the sum over the first delimeterLen chars of s. Equal sums only
            // mark a candidate, since different strings can share a sum, so each candidate is
            // confirmed with Substring before it counts.
            for (int i = 0; i < delimeterLen; i++)
            {
                delimeterSum += delimeterPool[i];
                windowSum += bufferPool[i];
            }

            int pieceStart = 0;
            // The loop tests windows starting at 0 through bufferLen - delimeterLen - 1, which
            // keeps bufferPool[i + delimeterLen] in range as the window slides; the last window is
            // tested after the loop. For "a,,b" and ",": i=0 sees 'a'; i=1 matches and adds "a",
            // setting pieceStart to 2; i=2 matches and adds "", setting pieceStart to 3.
            for (int i = 0; i < bufferLen - delimeterLen; i++)
            {
                // i >= pieceStart skips windows that overlap the previous match, so ",,," with
                // ",," matches only once inside this loop.
                if (i >= pieceStart && delimeterSum == windowSum && s.Substring(i, delimeterLen) == delimeter)
                {
                    ret.Add(s.Substring(pieceStart, i - pieceStart));
                    pieceStart = i + delimeterLen;
                }
                // Slides the window one char to the right by adding the char entering it and
                // subtracting the char leaving it, so each step costs constant time whatever the
                // delimiter length.
                windowSum += bufferPool[i + delimeterLen] - bufferPool[i];
            }

            // Checks the final window, which the loop never tests. If it is a delimiter that does
            // not overlap the previous match, the text before it and an empty string are added;
            // otherwise the rest of s from pieceStart is the last piece. For "a,,b" the final
            // window is "b", so "b" is added; s equal to delimeter gives two empty strings.
            if (bufferLen - delimeterLen >= pieceStart && delimeterSum == windowSum && s.Substring(bufferLen - delimeterLen, delimeterLen) == delimeter)
            {
                ret.Add(s.Substring(pieceStart, bufferLen - delimeterLen - pieceStart));
                ret.Add("");
            }
            else
                ret.Add(s.Substring(pieceStart, bufferLen - pieceStart));
            return ret.ToArray();
        }
    }

    public class Cache
    {
        /// <summary>
        /// Public and mutable, so changing it redirects later copies; it is a rooted path with no
        /// drive letter, so it resolves against the drive of the current directory.
        /// </summary>
        public static string CacheFolder = @"\Windows\GALROVIAAppData";
        /// <summary>
        /// Copies file into a subfolder of CacheFolder named after the last folder of the directory
        /// holding the calling assembly, so a CodeBase ending in /Apps/Viewer/Viewer.exe gives the
        /// subfolder Viewer. Both folders are created on demand, and a cached copy with the same
        /// file name is replaced.
        /// </summary>
        public static void CopyToCache(string file)
        {
            if (!Directory.Exists(CacheFolder))
            {
                Directory.CreateDirectory(CacheFolder);
            }
            // GetCallingAssembly refers to the assembly whose method called CopyToCache, so
            // calling it through a helper in another assembly changes which folder is used.
            string caller = Assembly.GetCallingAssembly().GetName().CodeBase;
            caller = Path.GetDirectoryName(caller);
            caller = Path.GetFileNameWithoutExtension(caller);

        
            // The combined path is kept apart from the static CacheFolder, so later calls start
            // from the same root.
            string callerFolder = Path.Combine(CacheFolder, caller);
                    if (!Directory.Exists(callerFolder))
                    {
                        Directory.CreateDirectory(callerFolder);
                    }
                  
            string FileName = Path.Combine(callerFolder, Path.GetFileName(file));
            // File.Copy without the overwrite argument throws if the target exists, so an older
            // copy is deleted first.
            if (File.Exists(FileName))
            {
                File.Delete(FileName);
            }
            File.Copy(file, FileName);
        
        }
    }
}

namespace GALROVIA.Win32.Registry
{
    /// <summary>
    /// RegisryIO Class
    /// is a class that contains routines for storing and retrieving values from a registry database.
    /// </summary>
    public class RegistryIO
    {
        /// <summary>
        /// Short names for the four hives that GetRoot(RegistryRoots) maps; the string overload of
        /// GetRoot takes the full hive names instead.
        /// </summary>
        public enum RegistryRoots
        {
            HKLM,
            HKCU,
            HKCR,
            HKU
        }

        /// <summary>
        /// Gets the value of the specified registry value name.
        /// </summary>
        /// <param name="key">Full registry key path to the registry entry.</param>
        /// <param name="name">name of the value to retrieve.</param>
        /// <returns>An instance of type object that contains the value in that 
        /// registry value name and path.</returns>
        public static object GetRegValue(string key, string name)
        {
            object ret = null;
            try
            {
                // Passing null as the default means a missing value and a missing key both come
                // back as null, so callers cannot tell them apart from the result.
                ret = Microsoft.Win32.Registry.GetValue(key, name, null);
            }
            catch (Exception err)
            {
                ret = null;
                // Any exception from the registry call is rethrown as a plain Exception with the
                // same message and the original as InnerException, so callers that need a specific
                // type such as SecurityException must inspect InnerException.
                throw new Exception(err.Message, err);
            }
            return ret;
        }

        /// <summary>
        /// Sets the value of the specified registry value name.
        /// </summary>
        /// <param name="key">Full registry key path to the registry entry.</param>
        /// <param name="name">Name of registry value name to retrieve.</param>
        /// <param name="value">Value to be set.</param>
        public static void SetRegValue(string key, string name, string value)
        {
            try
            {
                // With no kind given, the string is stored as a string value; key must begin with
                // a full hive name such as HKEY_CURRENT_USER.
                Microsoft.Win32.Registry.SetValue(key, name, value);
            }
            catch (Exception err)
            {
                throw new Exception(err.Message, err);
            }
        }

        /// <summary>
        /// Sets the value of the specified registry value name with the specified
        /// registry value data type.
        /// </summary>
        /// <param name="key">Full registry key path to the registry entry.</param>
        /// <param name="name">Name of registry value name to retrieve.</param>
        /// <param name="value">Value to be set.</param>
        /// <param name="valueKind">Registry value data type.</param>
        public static void SetRegValue(string key, string name, string value, Microsoft.Win32.RegistryValueKind valueKind)
        {
            try
            {
                // valueKind decides how the registry stores the data, while the data itself is
                // still passed in as a string; failures are rewrapped as in the other overload.
                Microsoft.Win32.Registry.SetValue(key, name, value, valueKind);
            }
            catch (Exception err)
            {
                throw new Exception(err.Message, err);
            }
        }

        /// <summary>
        /// Returns a reference to the specified registry key with write access.
        /// </summary>

        public static Microsoft.Win32.RegistryKey OpenKey(RegistryRoots KeyRoot, string subkey)
        {
            // The subkey is opened for writing, and the caller owns the returned key and must
            // close it. Null comes back both when the subkey does not exist and when opening it
            // throws, for example when write access is refused.
            Microsoft.Win32.RegistryKey ret = GetRoot(KeyRoot);
            try
            {
                ret = ret.OpenSubKey(subkey, true);
            }
            catch (Exception)
            {
                ret = null;
            }
            return ret;
        }

        /// <summary>
        /// Checks if the specified registry value name exists
        /// </summary>
        public static bool IsNameExists(string key, string name)
        {
            bool ret = false;
            object obj = null;
            // Unlike GetRegValue, this call is not wrapped, so registry exceptions reach the
            // caller unchanged; a null result, whether from a missing key or a missing name, gives
            // false.
            obj = Microsoft.Win32.Registry.GetValue(key, name, null);
            if (obj == null)
            {
                ret = false;
            }
            else
            {
                ret = true;
            }
            return ret;
        }

        /// <summary>
        /// Checks if the specified registry key exists.
        /// </summary>
        public static bool IsKeyExists(RegistryRoots KeyRoot, string subkey)
        {
            bool ret = false;
            // Because OpenKey asks for write access, a key that exists but cannot be opened for
            // writing is reported as missing. The key is closed at once, since only its presence
            // matters.
            Microsoft.Win32.RegistryKey rkey = OpenKey(KeyRoot, subkey);
            if (rkey != null)
            {
                rkey.Close();
                ret = true;
            }
            else
            {
                ret = false;
            }
            return ret;
        }

        /// <summary>
        /// Checks if the root of the specified registry key exists.
        /// </summary>
        public static bool IsKeyExists(string key)
        {
            bool ret = false;
            // Only the text before the first backslash is examined, so "HKEY_USERS\Any\Path" gives
            // true whether or not Any\Path exists. A key with no backslash makes IndexOf return
            // -1, and Substring then throws.
            string root = key.Substring(0, key.IndexOf("\\", 0));
            Microsoft.Win32.RegistryKey rkey = GetRoot(root);
            if (rkey != null)
            {
                ret = true;
            }
            else
            {
                ret = false;
            }
            return ret;
        }

        /// <summary>
        /// Compares the upper-cased name with the four full hive names; anything else, including
        /// short forms such as HKLM, yields null.
        /// </summary>
        private static Microsoft.Win32.RegistryKey GetRoot(string key)
        {
            Microsoft.Win32.RegistryKey ret = null;

            if (
                key.ToUpper() == "HKEY_CLASSES_ROOT"
                )
            {
                ret = Microsoft.Win32.Registry.ClassesRoot;
            }
            else if (
                key.ToUpper() == "HKEY_LOCAL_MACHINE"
                )
            {
                ret = Microsoft.Win32.Registry.LocalMachine;
            }
            else if (
                key.ToUpper() == "HKEY_CURRENT_USER"
                )
            {
                ret = Microsoft.Win32.Registry.CurrentUser;
            }
            else if (
                key.ToUpper() == "HKEY_USERS"
                )
            {
                ret = Microsoft.Win32.Registry.Users;
            }
            return ret;
        }
        /// <summary>
        /// Maps each RegistryRoots member to the matching static hive key; a value outside the enum
        /// yields null.
        /// </summary>
        private static Microsoft.Win32.RegistryKey GetRoot(RegistryRoots rr)
        {
            Microsoft.Win32.RegistryKey ret = null;

            if (
                rr == RegistryRoots.HKCR
                )
            {
                ret = Microsoft.Win32.Registry.ClassesRoot;
            }
            else if (
                rr == RegistryRoots.HKLM
                )
            {
                ret = Microsoft.Win32.Registry.LocalMachine;
            }
            else if (
                rr == RegistryRoots.HKCU
                )
            {
                ret = Microsoft.Win32.Registry.CurrentUser;
            }
            else if (
                rr == RegistryRoots.HKU
                )
            {
                ret = Microsoft.Win32.Registry.Users;
            }
            return ret;
        }

        /// <summary>
        /// Opens sub_key for writing under the chosen hive, creates new_key beneath it (or opens it
        /// if it already exists), then closes the parent. The returned key is open and the caller
        /// must close it; a missing sub_key raises an Exception naming it.
        /// </summary>
        public static Microsoft.Win32.RegistryKey CreateKey(RegistryRoots KeyRoot, string sub_key, string new_key)
        {
            Microsoft.Win32.RegistryKey ret = GetRoot(KeyRoot);
            ret = ret.OpenSubKey(sub_key, true);
            if (ret != null)
            {
                Microsoft.Win32.RegistryKey parent = ret;
                ret = ret.CreateSubKey(new_key);
                parent.Close();
            }
            else
            {
                throw new Exception("Key \"" + sub_key + "\" does not exists");
            }
            return ret;
        }
        public static void DeleteValue(RegistryRoots KeyRoot, string sub_key, string name)
        {
            Microsoft.Win32.RegistryKey root = GetRoot(KeyRoot);
            root = root.OpenSubKey(sub_key, true);
            if (root != null)
            {
                try
                {
                    // The false argument makes a missing value name a no-op instead of an error;
                    // the finally block closes the key whether or not the deletion fails.
                    root.DeleteValue(name, false);
                }
                catch (Exception err)
                {
                    throw new Exception(err.Message, err);
                }
                finally
                {
                    root.Close();
                }

            }
            else
            {
                throw new Exception("Key \"" + sub_key + "\" does not exists");
            }
        }

        /// <summary>
        /// Lists the direct subkeys of key, opened read-only, as paths joined with Path.Combine, so
        /// "Software" with child "Child" gives "Software\Child", which can be passed back in as
        /// key. Failures are rethrown as Exception with key in the message.
        /// </summary>
        public static ArrayList GetSubKeys(RegistryRoots KeyRoot, string key)
        {
            ArrayList ret = new ArrayList();
            try
            {

                Microsoft.Win32.RegistryKey root = GetRoot(KeyRoot);
                root = root.OpenSubKey(key);
                foreach (string key_name in root.GetSubKeyNames())
                {
                    ret.Add(Path.Combine(key, key_name));
                }
                root.Close();
            }
            catch (ArgumentNullException)
            {
                throw new Exception("Key \"" + key + "\" does not exists");
            }
            catch (Exception err)
            {
                throw new Exception("An error occured while opening key \"" + key + "\".", err);
            }
            return ret;
        }
        /// <summary>
        /// Same steps as GetSubKeys but returns List&lt;string&gt;; RecurseKeys depends on it
        /// throwing for a key it cannot read.
        /// </summary>
        public static List<string> LGetSubKeys(RegistryRoots KeyRoot, string key)
        {
            List<string> ret = new List<string>();
            try
            {

                Microsoft.Win32.RegistryKey root = GetRoot(KeyRoot);
                root = root.OpenSubKey(key);
                foreach (string key_name in root.GetSubKeyNames())
                {
                    ret.Add(Path.Combine(key, key_name));
                }
                root.Close();
            }
            catch (ArgumentNullException)
            {
                throw new Exception("Key \"" + key + "\" does not exists");
            }
            catch (Exception err)
            {
                throw new Exception("An error occured while opening key \"" + key + "\".", err);
            }
            return ret;
        }

        /// <summary>
        /// Walks every key below childkey depth-first, using an explicit stack instead of
        /// recursion; childkey itself is not in the result. Each key's children are listed
        /// together, and the last child pushed is visited first: with A having B and C, and B
        /// having D, the result is A\B, A\C, A\B\D.
        /// </summary>
        public static List<string> RecurseKeys(RegistryRoots KeyRoot, string childkey)
        {
            List<string> keyList = new List<string>();
            Stack<string> Items = new Stack<string>();
            Items.Push(childkey);
            while (Items.Count > 0)
            {
                string curItem = Items.Pop();
                try
                {
                    // The children are read twice, once to record them and once to push them. The
                    // empty catch skips any key that fails, so an unreadable branch is silently
                    // left out of the list.
                    keyList.AddRange(LGetSubKeys(KeyRoot, curItem));
                    foreach (string c in LGetSubKeys(KeyRoot, curItem))
                    {
                        Items.Push(c);
                    }
                }
                catch { }
            }
            return keyList;
        }
    }//class closure
}//namespace  closure



namespace GALROVIA.Graphics.AlphaBlender
{
    /// <summary>
    /// Values for BlendFunction.SourceConstantAlpha, the alpha applied to the whole source; byte
    /// values between these two give partial transparency.
    /// </summary>
    public enum SourceConstantAlpha : byte
    {
        Transparent = 0x00, // transparent
        Opaque = 0xFF // opaque
    };

    public enum AlphaFormat : byte
    {
        AC_SRC_ALPHA = 0x01 // only use if image is 32bpp and contains valid alpha channel data
    };

    public enum BlendFlags : byte
    {
        Zero = 0x00, // reserved
    };

    public enum BlendOperation : byte
    {
        AC_SRC_OVER = 0x00 // only valid value
    };

    public enum FillDirection
    {
        LeftToRight = 0,
        TopToBottom = 1
    }

    // Defines the operation to be performed on source and 
    // dest pixels during a ternary raster operation
    public enum TernaryRasterOperations : uint
    {
        SRCCOPY = 0x00CC0020, /* dest = source                   */
        SRCPAINT = 0x00EE0086, /* dest = source OR dest           */
        SRCAND = 0x008800C6, /* dest = source AND dest          */
        SRCINVERT = 0x00660046, /* dest = source XOR dest          */
        SRCERASE = 0x00440328, /* dest = source AND (NOT dest )   */
        NOTSRCCOPY = 0x00330008, /* dest = (NOT source)             */
        NOTSRCERASE = 0x001100A6, /* dest = (NOT src) AND (NOT dest) */
        MERGECOPY = 0x00C000CA, /* dest = (source AND pattern)     */
        MERGEPAINT = 0x00BB0226, /* dest = (NOT source) OR dest     */
        PATCOPY = 0x00F00021, /* dest = pattern                  */
        PATPAINT = 0x00FB0A09, /* dest = DPSnoo                   */
        PATINVERT = 0x005A0049, /* dest = pattern XOR dest         */
        DSTINVERT = 0x00550009, /* dest = (NOT dest)               */
        BLACKNESS = 0x00000042, /* dest = BLACK                    */
        WHITENESS = 0x00FF0062, /* dest = WHITE                    */
    };

    public enum InterpolationHint
    {
        InterpolationHintDefault = 0x00000000,
        InterpolationHintNearestNeighbor = 0x00000001,
        InterpolationHintBilinear = 0x00000002,
        InterpolationHintAveraging = 0x00000003,
        InterpolationHintBicubic = 0x00000004
    };

    /// <summary>
    /// Tells the imaging factory how the memory passed to CreateImageFromBuffer is to be released.
    /// </summary>
    public enum BufferDisposalFlag
    {
        BufferDisposalFlagNone = 0x00000000,
        BufferDisposalFlagGlobalFree = 0x00000001,
        BufferDisposalFlagCoTaskMemFree = 0x00000002,
        BufferDisposalFlagUnmapView = 0x00000003
    };

    /// <summary>
    /// Sequential layout with four byte fields gives a packed four-byte structure whose field order
    /// must not change; the byte-backed enums above supply values for these fields after a cast.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public struct BlendFunction
    {
        public byte BlendOp;
        public byte BlendFlags;
        public byte SourceConstantAlpha;
        public byte AlphaFormat;
    }

    /// <summary>
    /// Filled by IBitmapImage.LockBits and passed back to UnlockBits; Scan0 points into the locked
    /// bitmap's memory, so it is only usable between those two calls.
    /// </summary>
    public struct BitmapData
    {
        public uint Width;            // Bitmap width in pixels
        public uint Height;           // Bitmap height in pixels
        public int Stride;              // Stride width (in bytes) of the buffer
        public PixelFormatID PixelFormat; // Format of the pixel data
        public IntPtr Scan0;            // Pointer to the first pixel of the buffer
        public IntPtr Reserved;
    };

    /// <summary>
    /// Filled by IImage.GetImageInfo; the four leading uints take 16 bytes, and the field order and
    /// types fix the marshaled offset of every later field, so none may be reordered or retyped.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public struct ImageInfo
    {
        public uint GuidPart1;
        public uint GuidPart2;
        public uint GuidPart3;
        public uint GuidPart4;
        public PixelFormatID pixelFormat;
        public uint Width;
        public uint Height;
        public uint TileWidth;
        public uint TileHeight;
        public double Xdpi;
        public double Ydpi;
        public uint Flags;
    };


    /// <summary>
    /// Calls through a ComImport interface are dispatched by vtable position, not by name, so the
    /// member order here must match the native interface.
    /// </summary>
    [ComVisible(true),
     ComImport,
     InterfaceType(ComInterfaceType.InterfaceIsIUnknown),
     Guid("327ABDA9-072B-11D3-9D7B-0000F81EF32E")
    ]
    public interface IImage
    {
        uint GetPhysicalDimension(out Size size);
        uint GetImageInfo(out ImageInfo info);
        uint SetImageFlags(uint flags);
        uint Draw(IntPtr hdc, ref Rectangle dstRect, IntPtr NULL);
        uint PushIntoSink();
        uint GetThumbnail(uint thumbWidth, uint thumbHeight, out IImage thumbImage);
    };

    /// <summary>
    /// The device's imaging factory. Method order must follow the native vtable;
    /// CreateImageFromStream is declared only to hold its slot.
    /// </summary>
    [ComVisible(true),
     ComImport,
     InterfaceType(ComInterfaceType.InterfaceIsIUnknown),
     Guid("327ABDA7-072B-11D3-9D7B-0000F81EF32E")
    ]
    public interface IImagingFactory
    {
        uint CreateImageFromStream();
        uint CreateImageFromFile([MarshalAs(UnmanagedType.LPWStr)] string filename, out IImage image);
        /// <summary>
        /// buffer is marshaled as an array pointer, size gives its length in bytes, and
        /// disposalFlag picks one of the BufferDisposalFlag values for releasing that memory.
        /// </summary>
        uint CreateImageFromBuffer([MarshalAs(UnmanagedType.LPArray)] byte[] buffer, uint size, BufferDisposalFlag disposalFlag, out IImage image);
    };

    /// <summary>
    /// LockBits and UnlockBits must be paired around any access to the BitmapData buffer; as with
    /// IImage, the member order follows the native vtable.
    /// </summary>
    [ComVisible(true),
     ComImport,
     InterfaceType(ComInterfaceType.InterfaceIsIUnknown),
     Guid("327ABDAA-072B-11D3-9D7B-0000F81EF32E")
    ]
    public interface IBitmapImage
    {

        uint GetSize(out Size size);
        uint GetPixelFormatID(out PixelFormatID pixelFormat);
        uint LockBits(ref System.Drawing.Rectangle rect, uint flags, PixelFormatID pixelFormat, out BitmapData lockedBitmapData);
        uint UnlockBits(ref BitmapData lockedBitmapData);
        uint GetPalette();
        uint SetPalette();
    };

    /// <summary>
    /// Each composite value packs a format index in bits 0-7, the bits per pixel in bits 8-15, and
    /// capability flags above those. PixelFormat32bppARGB is 10 | 0x2000 | 0x40000 | 0x20000 |
    /// 0x200000 = 0x26200A, so (value &gt;&gt; 8) &amp; 0xFF gives 32. Undefined and DontCare share
    /// 0, and PixelFormatMax is one past the highest index, 14.
    /// </summary>
    public enum PixelFormatID
    {
        PixelFormatIndexed = 0x00010000, // Indexes into a palette
        PixelFormatGDI = 0x00020000, // Is a GDI-supported format
        PixelFormatAlpha = 0x00040000, // Has an alpha component
        PixelFormatPAlpha = 0x00080000, // Pre-multiplied alpha
        PixelFormatExtended = 0x00100000, // Extended color 16 bits/channel
        PixelFormatCanonical = 0x00200000,

        PixelFormatUndefined = 0,
        PixelFormatDontCare = 0,

        PixelFormat1bppIndexed = (1 | (1 << 8) | PixelFormatIndexed | PixelFormatGDI),
        PixelFormat4bppIndexed = (2 | (4 << 8) | PixelFormatIndexed | PixelFormatGDI),
        PixelFormat8bppIndexed = (3 | (8 << 8) | PixelFormatIndexed | PixelFormatGDI),
        PixelFormat16bppRGB555 = (5 | (16 << 8) | PixelFormatGDI),
        PixelFormat16bppRGB565 = (6 | (16 << 8) | PixelFormatGDI),
        PixelFormat16bppARGB1555 = (7 | (16 << 8) | PixelFormatAlpha | PixelFormatGDI),
        PixelFormat24bppRGB = (8 | (24 << 8) | PixelFormatGDI),
        PixelFormat32bppRGB = (9 | (32 << 8) | PixelFormatGDI),
        PixelFormat32bppARGB = (10 | (32 << 8) | PixelFormatAlpha | PixelFormatGDI | PixelFormatCanonical),
        PixelFormat32bppPARGB = (11 | (32 << 8) | PixelFormatAlpha | PixelFormatPAlpha | PixelFormatGDI),
        PixelFormat48bppRGB = (12 | (48 << 8) | PixelFormatExtended),
        PixelFormat64bppARGB = (13 | (64 << 8) | PixelFormatAlpha | PixelFormatCanonical | PixelFormatExtended),
        PixelFormat64bppPARGB = (14 | (64 << 8) | PixelFormatAlpha | PixelFormatPAlpha | PixelFormatExtended),

        PixelFormatMax = 15
    };

}



namespace GALROVIA.Graphics.Interface
{
	/// <summary>
	/// Implementers expose a Bitmap through a read-only property, so code holding only this
	/// interface can read the background image but not set it.
	/// </summary>
	public interface IContorlBackground
	{
		Bitmap BackgroundImage{get;}
	}
}
