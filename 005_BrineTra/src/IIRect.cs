/*
 * A WinForms Control that holds text-layout settings for one named area of an ItemInfoBox. These
 * include its id string, a StringFormat with its horizontal alignment, scale settings, three
 * colours and display and preview flags. Changing Sa_a or Sf sets the public dchg flag. Nothing
 * here clears that flag, so resetting it is left to the code that reads it.
 */
using System.Drawing;
using System.Windows.Forms;

namespace BrineTra
{
    public class IIRect : Control
    {
        private readonly ItemInfoBox iib;
        private StringFormat sf;
        private StringAlignment sa_a;
        private Font notScaled_Font = new Font("Century Gothic", 12);
        private bool scaleEnable;
        /// <summary>
        /// Alpha 0 makes all three default colours fully transparent.
        /// </summary>
        private Color bColor = Color.FromArgb(alpha: 0, 0, 0, 0); //background Color
        private Color fColor = Color.FromArgb(alpha: 0, 0, 0, 0); //foreground Color
        private Color abColor = Color.FromArgb(alpha: 0, 0, 0, 0); //Art Background Color
        public string barID = "";
        public bool dchg;
        public bool IIB_Display;
        public bool IIB_Preview;

        private double scaleValue = 1;

        public IIRect(ItemInfoBox ib, string id, Island island)
        {
            iib = ib;
            barID = id;
            // New areas centre their text horizontally until Sa_a is changed.
            sa_a = StringAlignment.Center;
            sf = new StringFormat();
            sf.Alignment = sa_a;
        }

        public double ScaleValue
        {
            get
            {
                return scaleValue;
            }
            set
            {

                scaleValue = value;

            }
        }

        public bool ScaleEnable
        {
            get
            {
                return scaleEnable;
            }
            set
            {
                scaleEnable = value;
            }
        }

        public StringAlignment Sa_a
        {
            get
            {
                return sa_a;
            }
            set
            {
                // Assigning the current alignment again does nothing, so dchg is raised only on a
                // real change. The new value is also written into the current StringFormat.
                if (sa_a != value)
                {
                    sa_a = value;
                    sf.Alignment = sa_a;
                    dchg = true;
                }
            }
        }

        public StringFormat Sf
        {
            get
            {
                return sf;
            }
            set
            {
                // The comparison is by reference, so assigning a different StringFormat object
                // raises dchg even if its settings match. Replacing Sf does not update sa_a.
                if (sf != value)
                {
                    sf = value;
                    dchg = true;
                }
            }
        }

    }
}
