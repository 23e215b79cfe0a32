#region Using Directives
using GALROVIA.Graphics.AlphaBlender;
#endregion

namespace RennoLor
{
    /// <summary>
    /// A data structure that supports objects that can be displayed on-screen.
    /// </summary>
    public struct Objects
    {
        /// <summary>
        /// The object's X,Y position on the screen.
        /// </summary>
        public System.Drawing.Point Location;
        /// <summary>
        /// For non-transparent objects, like textboxes, this is the size of the object on-screen.
        /// </summary>
        public System.Drawing.Size ControlSize;
        /// <summary>
        /// The object's IImage which is ready to be displayed. This is usually a picturebox.Image.
        /// </summary>
        public IImage Image;
        /// <summary>
        /// For non-transparent objects, like textboxes, this is the location within the textbox where the user text begins.
        /// </summary>
        public System.Drawing.Point TextLocation;
        /// <summary>
        /// For non-transparent objects, like textboxes, this is the user text size.
        /// </summary>
        public int TextSize;
        /// <summary>
        /// For non-transparent objects, like textboxes, this is the user text.
        /// </summary>
        public string Text;
        /// <summary>
        /// For non-transparent objects, like textboxes, this is the user text color.
        /// </summary>
        public TextColor TextColor;
        /// <summary>
        /// For non-transparent objects, like textboxes, this is the user text font font style.
        /// </summary>
        public FontStyles FontStyle;
    }
}
