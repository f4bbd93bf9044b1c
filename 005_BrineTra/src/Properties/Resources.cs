using System.Drawing;
using System.Resources;

namespace BrineTra.Properties
{
    /// <summary>
    /// The images the forms load by name, from Resources.resx beside this file.
    /// </summary>
    internal class Resources
    {
        private static ResourceManager resourceMan;

        internal static ResourceManager ResourceManager
        {
            get
            {
                if (resourceMan == null)
                {
                    resourceMan = new ResourceManager("BrineTra.Properties.Resources", typeof(Resources).Assembly);
                }
                return resourceMan;
            }
        }

        internal static Bitmap PlusIconB => (Bitmap)ResourceManager.GetObject("PlusIconB");
        internal static Bitmap Gear_icon1 => (Bitmap)ResourceManager.GetObject("Gear_icon1");
        internal static Bitmap position16 => (Bitmap)ResourceManager.GetObject("position16");
        internal static Bitmap QUARILIX_Logo_T => (Bitmap)ResourceManager.GetObject("QUARILIX_Logo_T");
        internal static Bitmap logo_NDI_banner_1 => (Bitmap)ResourceManager.GetObject("logo_NDI_banner_1");
        internal static Bitmap image => (Bitmap)ResourceManager.GetObject("image");
    }
}
