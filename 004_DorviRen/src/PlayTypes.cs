using System;
using System.Runtime.InteropServices;

namespace DorviRen
{
    public enum PlayStatus { None, Waiting, Playing, Next, Played, Unplayed }

    public enum PlayMode { All, Selected, Single }

    internal static class NativeMethods
    {
        /// <summary>
        /// Returns an HRESULT; both theme strings are marshalled as UTF-16, hence CharSet.Unicode.
        /// </summary>
        [DllImport("uxtheme.dll", CharSet = CharSet.Unicode)]
        public static extern int SetWindowTheme(IntPtr hWnd, string pszSubAppName, string pszSubIdList);
    }
}

namespace DorviRen.forms
{
}
