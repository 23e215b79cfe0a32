#region Using Directives
using System.Drawing;
#endregion

namespace RennoLor
{
    /// <summary>
    /// A data structure for date settings.
    /// </summary>
    public struct DateSettings
    {
        /// <summary>
        /// The X,Y location of the date.
        /// </summary>
        public Point TextLocation;
        /// <summary>
        /// The date's font size for this date object.
        /// </summary>
        public int TextSize;
        /// <summary>
        /// The date's text string for this date object.
        /// </summary>
        public string Text;
        /// <summary>
        /// The date format for this date object.
        /// </summary>
        public string Format;
        /// <summary>
        /// The dates's text color for this date object.
        /// </summary>
        public TextColor TextColor;
        /// <summary>
        /// The date's font settings for this date object.
        /// </summary>
        public FontStyles FontStyle;
    }
}
