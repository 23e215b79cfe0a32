#region Using Directives
using System.Drawing;
#endregion

namespace RennoLor
{
    /// <summary>
    /// A data structure for clock settings.
    /// </summary>
    public struct ClockSettings
    {
        /// <summary>
        /// The X,Y location of the clock.
        /// </summary>
        public Point TextLocation;
        /// <summary>
        /// The clock's font size for this clock object.
        /// </summary>
        public int TextSize;
        /// <summary>
        /// The clock's text string for this clock object.
        /// </summary>
        public string Text;
        /// <summary>
        /// The clocks format for this clock object.
        /// </summary>
        public string Format;
        /// <summary>
        /// The clock's text color for this clock object.
        /// </summary>
        public TextColor TextColor;
        /// <summary>
        /// The clock's font settings for this clock object.
        /// </summary>
        public FontStyles FontStyle;
    }
}
