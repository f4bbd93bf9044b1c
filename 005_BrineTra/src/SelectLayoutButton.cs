using System.Drawing;
using System.Windows.Forms;

namespace BrineTra
{
    /// <summary>
    /// A session row in the launcher's list: the session file it opens and the stripe colour a
    /// deselected row goes back to.
    /// </summary>
    public class SelectLayoutButton : Button
    {
        public Color DefaultColor { get; set; }

        public string FullFilename { get; set; }
    }
}
