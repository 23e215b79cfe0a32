#region Using Directives
#endregion

namespace RennoLor
{
    /// <summary>
    /// A data structure that provides information about the font styles.
    /// </summary>
    public struct FontStyles
    {
        /// <summary>
        /// Each style is a separate flag, so NORMAL can be set alongside BOLD.
        /// </summary>
        public bool BOLD;
        public bool ITALICS;
        public bool UNDERLINE;
        public bool STRIKEOUT;
        public bool NORMAL;
        public int Orientation;
    }
}
