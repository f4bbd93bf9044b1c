/*
 * Wraps one NDI video sender. The constructor initialises the NDI library and creates a sender
 * under the given name, SendFrame pushes caller-owned frame buffers to it, and Dispose destroys
 * it. One lock covers creation, sending and teardown, so no frame goes out through a sender that
 * Dispose is destroying. IsAvailable stays false when the library or the sender cannot be created,
 * and SendFrame then does nothing.
 */
using System;
using System.Runtime.InteropServices;
using NewTek;

namespace DorviRen
{
    public class NdiRefOutput : IDisposable
    {
        private IntPtr _ndiInstance = IntPtr.Zero;
        private bool _isDisposed = false;
        private readonly object _lock = new object();

        public bool IsAvailable { get; private set; }

        public NdiRefOutput(string name = "QUARILIX_RefOutput")
        {
            Initialize(name);
        }

        private void Initialize(string name)
        {
            lock (_lock)
            {
                try
                {
                    if (!NDIlib.initialize()) return;

                    NDIlib.send_create_t desc = new NDIlib.send_create_t
                    {
                        p_ndi_name = UTF8Marshaler.ManagedToNative(name),
                        clock_video = true,
                        clock_audio = false
                    };

                    _ndiInstance = NDIlib.send_create(ref desc);
                    // The native copy of the name is freed as soon as send_create returns.
                    Marshal.FreeHGlobal(desc.p_ndi_name); // Free the string

                    IsAvailable = (_ndiInstance != IntPtr.Zero);
                }
                catch
                {
                    IsAvailable = false;
                }
            }
        }

        public void SendFrame(int width, int height, IntPtr buffer, int stride, NDIlib.FourCC_type_e fourCC = NDIlib.FourCC_type_e.FourCC_type_UYVY)
        {
            // Checked before taking the lock as a fast exit; Dispose may still race past it, so
            // the locked section repeats the instance check.
            if (!IsAvailable || _isDisposed || _ndiInstance == IntPtr.Zero) return;

            lock (_lock)
            {
                if (_isDisposed || _ndiInstance == IntPtr.Zero) return;
                try
                {
                    // Each frame is tagged progressive at 30000/1001 (29.97 fps), with aspect
                    // ratio width/height: 1920x1080 gives 1.78. Stride is bytes per row, so a
                    // 1920-pixel UYVY row at 2 bytes per pixel takes 3840.
                    NDIlib.video_frame_v2_t videoFrame = new NDIlib.video_frame_v2_t
                    {
                        xres = width,
                        yres = height,
                        FourCC = fourCC,
                        p_data = buffer,
                        line_stride_in_bytes = stride,
                        frame_rate_N = 30000,
                        frame_rate_D = 1001,
                        picture_aspect_ratio = (float)width / height,
                        frame_format_type = NDIlib.frame_format_type_e.frame_format_type_progressive
                    };

                    NDIlib.send_send_video_v2(_ndiInstance, ref videoFrame);
                }
                catch { }
            }
        }

        public void Dispose()
        {
            lock (_lock)
            {
                // Dispose can be called more than once. The flag is set under the lock, so a
                // second call or a later SendFrame returns without touching the destroyed sender.
                if (!_isDisposed)
                {
                    _isDisposed = true;
                    if (_ndiInstance != IntPtr.Zero)
                    {
                        NDIlib.send_destroy(_ndiInstance);
                        _ndiInstance = IntPtr.Zero;
                    }
                }
            }
        }
    }
}
