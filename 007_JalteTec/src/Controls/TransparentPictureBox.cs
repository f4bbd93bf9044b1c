/*
 * Makes a PictureBox show its parent through transparent areas of the image. The window gets the
 * transparent extended style, and when BackColor is Transparent, the background step repaints the
 * part of the parent that lies under the control. The image is then drawn on top. Any other
 * BackColor, or having no parent, falls back to normal PictureBox background painting.
 */
using System.ComponentModel;
using System.Drawing.Design;

namespace JalteTec.Controls;

[ToolboxItem(true)]
[DesignTimeVisible(true)]
[DesignerCategory("Code")]
[Description("PictureBox that paints transparent PNGs over its parent surface without filling a black box.")]
public class TransparentPictureBox : PictureBox
{
    private const int WS_EX_TRANSPARENT = 0x20;

    public TransparentPictureBox()
    {
        SetStyle(ControlStyles.SupportsTransparentBackColor, true);
        SetStyle(ControlStyles.OptimizedDoubleBuffer, true);
        BackColor = Color.Transparent;
    }

    protected override CreateParams CreateParams
    {
        get
        {
            var cp = base.CreateParams;
            // WS_EX_TRANSPARENT (0x20) is added to the base style so Windows paints sibling
            // windows beneath before this one.
            cp.ExStyle |= WS_EX_TRANSPARENT;
            return cp;
        }
    }

    protected override void OnPaintBackground(PaintEventArgs pevent)
    {
        if (Parent != null && BackColor == Color.Transparent)
        {
            var state = pevent.Graphics.Save();
            // The Graphics is shifted by the control's position, so the parent's point (Left, Top)
            // lands at this control's origin.
            pevent.Graphics.TranslateTransform(-Left, -Top);
            // The clip rectangle is given in parent coordinates and covers only the area under
            // this control.
            using var parentArgs = new PaintEventArgs(pevent.Graphics, new Rectangle(Left, Top, Width, Height));
            InvokePaintBackground(Parent, parentArgs);
            // The parent's own paint runs as well as its background, so whatever the parent draws
            // itself also shows through.
            InvokePaint(Parent, parentArgs);
            // Restoring the saved state undoes the shift, so the image is drawn in this control's
            // own coordinates.
            pevent.Graphics.Restore(state);
            return;
        }

        base.OnPaintBackground(pevent);
    }
}
