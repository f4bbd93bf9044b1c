/*
 * Adds a DoubleBuffered extension that sets any control's non-public DoubleBuffered property
 * through reflection.
 */
using System.Windows.Forms;

namespace BrineTra
{
    public static class Extensions
    {
        public static void DoubleBuffered(this Control control, bool enabled)
        {
            control.GetType().GetProperty("DoubleBuffered", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).SetValue(control, enabled, null);
        }
    }
}
