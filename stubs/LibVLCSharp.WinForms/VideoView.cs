// Stand-in for LibVLCSharp.WinForms.VideoView (package LibVLCSharp.WinForms, not served here).
// Only the members 004's PreviewForm calls: a Control that is also ISupportInitialize, with a
// settable MediaPlayer that it binds to its own window as soon as it is set, creating the handle
// if need be, so playback started right after never opens a window of its own (Hwnd on Windows,
// XWindow on X11, as the real control does).
using System;
using System.ComponentModel;
using System.Windows.Forms;
using LibVLCSharp.Shared;

namespace LibVLCSharp.WinForms
{
    public class VideoView : Control, ISupportInitialize
    {
        private MediaPlayer _mediaPlayer;

        public MediaPlayer MediaPlayer
        {
            get => _mediaPlayer;
            set
            {
                if (_mediaPlayer == value) return;
                Detach();
                _mediaPlayer = value;
                Attach();
            }
        }

        public void BeginInit() { }

        public void EndInit() => Attach();

        protected override void OnHandleCreated(EventArgs e)
        {
            base.OnHandleCreated(e);
            Attach();
        }

        protected override void OnHandleDestroyed(EventArgs e)
        {
            Detach();
            base.OnHandleDestroyed(e);
        }

        private void Attach()
        {
            if (_mediaPlayer == null) return;
            if (Environment.OSVersion.Platform == PlatformID.Win32NT) _mediaPlayer.Hwnd = Handle;
            else _mediaPlayer.XWindow = (uint)Handle.ToInt64();
        }

        private void Detach()
        {
            // The owner may have disposed the player before the window goes (PreviewForm does).
            if (_mediaPlayer == null || _mediaPlayer.NativeReference == IntPtr.Zero) return;
            if (Environment.OSVersion.Platform == PlatformID.Win32NT) _mediaPlayer.Hwnd = IntPtr.Zero;
            else _mediaPlayer.XWindow = 0;
        }
    }
}
