/*
 * Publishes video and audio frames through a single NDI sender. The constructor loads and
 * initializes the runtime and creates a sender named after the source. SendFrame and
 * SendAudioFrame wrap caller-owned buffers in frame structs and pass them to the sender.
 * Reinitialize swaps in a new sender under a new name, and Dispose tears down both the sender and
 * the runtime. Every access to the native handle goes through _lock. IsAvailable lets the send
 * methods skip their work quickly after a failure.
 */
using System;
using System.Runtime.InteropServices;
using NewTek;

namespace DorviRen
{
    public class NdiManager : IDisposable
    {
        /// <summary>
        /// The name the sender is created with; Reinitialize replaces it.
        /// </summary>
        private string _sourceName;
        private IntPtr _ndiInstance = IntPtr.Zero;
        /// <summary>
        /// Guards _ndiInstance so that no send runs while Reinitialize or Dispose destroys or
        /// replaces the sender.
        /// </summary>
        private readonly object _lock = new object();
        private bool _isDisposed = false;
        public bool IsAvailable { get; private set; } = false;

        /// <summary>
        /// Adds a directory to the native library search path. Initialize calls it before the first
        /// NDIlib call loads the runtime.
        /// </summary>
        [DllImport("kernel32.dll", SetLastError = true, CharSet = CharSet.Auto)]
        private static extern bool SetDllDirectory(string lpPathName);

        public NdiManager(string sourceName = "QUARILIX_Playout")
        {
            _sourceName = sourceName;
            Initialize();
        }

        /// <summary>
        /// Destroys the current sender under the lock and creates a new one with the new name. It
        /// also clears _isDisposed, so a disposed manager becomes usable again.
        /// </summary>
        public void Reinitialize(string newName)
        {
            lock (_lock)
            {
                if (_ndiInstance != IntPtr.Zero)
                {
                    NDIlib.send_destroy(_ndiInstance);
                    _ndiInstance = IntPtr.Zero;
                }

                _sourceName = newName;
                _isDisposed = false;
                Initialize();
            }
        }
        
        private void Initialize()
        {
            try
            {
                // 1. Force the OS to look at the primary NDI install directory first
                string primaryPath = @"C:\Program Files\NDI\NDI 6 Runtime\v6";
                // Only when that folder exists; otherwise the default search order applies.
                if (System.IO.Directory.Exists(primaryPath))
                {
                    SetDllDirectory(primaryPath);
                }

                // 2. Base initialization
                if (!NDIlib.initialize())
                {
                    IsAvailable = false;
                    return;
                }

                // 3. Create the NDI instance
                var settings = new NDIlib.send_create_t
                {
                    p_ndi_name = UTF8Marshaler.ManagedToNative(_sourceName),
                    p_groups = IntPtr.Zero,
                    clock_video = true,
                    clock_audio = true
                };

                // Returns IntPtr.Zero on failure, which is checked below.
                _ndiInstance = NDIlib.send_create(ref settings);

                // Free the marshalled name immediately after creation to avoid a native memory leak
                Marshal.FreeHGlobal(settings.p_ndi_name);

                if (_ndiInstance == IntPtr.Zero)
                {
                    return;
                }

                IsAvailable = true;
            }
            catch
            {
                IsAvailable = false;
            }
        }

        /// <summary>
        /// Sends one audio frame that points at the caller's buffer. The stride treats the data as
        /// planar with 4 bytes per sample: two channels of 1024 samples give a 4096-byte stride per
        /// channel, and mono uses 0. Exceptions are swallowed without changing IsAvailable.
        /// </summary>
        public void SendAudioFrame(int sampleRate, int channels, int samples, IntPtr data)
        {
            // Checked without the lock as a quick exit. The handle is checked again under the lock
            // because Dispose or Reinitialize may have run in between.
            if (!IsAvailable || _isDisposed) return;

            lock (_lock)
            {
                if (_ndiInstance == IntPtr.Zero) return;
                try
                {
                    var frame = new NDIlib.audio_frame_v2_t
                    {
                        sample_rate = sampleRate,
                        no_channels = channels,
                        no_samples = samples,
                        p_data = data,
                        channel_stride_in_bytes = channels > 1 ? (samples * 4) : 0
                    };
                    NDIlib.send_send_audio_v2(_ndiInstance, ref frame);
                }
                catch { }
            }
        }

        // Accepts the pixel format and frame rate of the source
        public void SendFrame(int width, int height, IntPtr data, int stride, int fpsN = 30000, int fpsD = 1001, bool isInterlaced = false, NDIlib.FourCC_type_e fourCC = NDIlib.FourCC_type_e.FourCC_type_UYVY)
        {
            // The defaults of 30000/1001 give about 29.97 fps in UYVY. A null buffer is dropped
            // before the lock is taken.
            if (!IsAvailable || _isDisposed || data == IntPtr.Zero) return;

            lock (_lock)
            {
                if (_ndiInstance == IntPtr.Zero) return;

                try
                {
                    // The aspect ratio comes from the pixel size; for example, 1920x1080 gives
                    // about 1.778.
                    var frame = new NDIlib.video_frame_v2_t
                    {
                        xres = width,
                        yres = height,
                        FourCC = fourCC,
                        p_data = data,
                        line_stride_in_bytes = stride,
                        frame_rate_N = fpsN,
                        frame_rate_D = fpsD,
                        picture_aspect_ratio = (float)width / height,
                        frame_format_type = isInterlaced ? NDIlib.frame_format_type_e.frame_format_type_interleaved : NDIlib.frame_format_type_e.frame_format_type_progressive
                    };
                    NDIlib.send_send_video_v2(_ndiInstance, ref frame);
                }
                catch
                {
                    // Unlike audio, a failed video send disables the manager: later video and
                    // audio sends return early until Reinitialize succeeds.
                    IsAvailable = false;
                }
            }
        }

        /// <summary>
        /// Clean shutdown of the NDI sender and runtime.
        /// </summary>
        public void Dispose()
        {
            lock (_lock)
            {
                // Makes a second Dispose call a no-op.
                if (_isDisposed) return;
                _isDisposed = true;

                try
                {
                    if (_ndiInstance != IntPtr.Zero)
                    {
                        NDIlib.send_destroy(_ndiInstance);
                        _ndiInstance = IntPtr.Zero;
                    }

                    // Deinitialize NDI SDK
                    NDIlib.initialize();
                    NDIlib.destroy();
                }
                catch { }
            }
        }
    }

    // --- SMART MARSHALER ---
    // Converts strings to unmanaged, null-terminated UTF-8
    public class UTF8Marshaler
    {
        /// <summary>
        /// Appends a terminator before encoding so native code receives a null-terminated UTF-8
        /// string. The caller owns the HGlobal memory and must free it, as Initialize does. Null
        /// input returns IntPtr.Zero.
        /// </summary>
        public static IntPtr ManagedToNative(string managedString)
        {
            if (managedString == null) return IntPtr.Zero;
            byte[] utf8Bytes = System.Text.Encoding.UTF8.GetBytes(managedString + "\0");
            IntPtr nativeString = Marshal.AllocHGlobal(utf8Bytes.Length);
            Marshal.Copy(utf8Bytes, 0, nativeString, utf8Bytes.Length);
            return nativeString;
        }
    }
}
