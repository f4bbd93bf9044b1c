/*
 * Describes a run of text together with its font, color and horizontal alignment.
 */
using System.Drawing;

namespace BrineTra
{
    public class RichTextSegment
    {
        public string Text { get; set; }
        public Font Font { get; set; }
        public Color Color { get; set; }
        public StringAlignment Alignment { get; set; } // Alignment for this segment

        /// <summary>
        /// Alignment defaults to Near when the caller omits it. Font and color are stored as given.
        /// </summary>
        public RichTextSegment(string text, Font font, Color color, StringAlignment alignment = StringAlignment.Near)
        {
            Text = text;
            Font = font;
            Color = color;
            Alignment = alignment;
        }
    }
}
