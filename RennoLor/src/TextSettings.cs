/*
 * Groups a text item's position, size, text, format, color and font style with a TextTypes value
 * marking it hidden, plain text or date-time.
 */
#region Using Directives
using System.Drawing;
#endregion

namespace RennoLor
{
    public enum TextTypes
    {
        HIDE = -1,
        TEXT = 0,
        DATETIME = 1,
    }
    public struct TextSettings
    {
        public Point TextLocation;
        public int TextSize;
        public string Text;
        public TextTypes TextType;
        public string Format;
        public TextColor TextColor;
        public FontStyles FontStyle;
    }

}
