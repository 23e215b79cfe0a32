/*
 * Stores a text color as separate red, green and blue integer components.
 */
#region Using Directives
#endregion

namespace RennoLor
{
    public struct TextColor
    {
        public int RED;
        public int GREEN;
        public int BLUE;
    }
}
