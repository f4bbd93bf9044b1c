// Stand-in for the NDI SDK .NET wrapper's NewTek.NDI.Sender and NewTek.NDI.VideoFrame: a sender
// made through NDIlib_send_create, and a BGRA frame whose pixel buffer callers draw into.
// The runtime stand-in exports no failover call, so the failover source name is not used.
using System;
using System.Runtime.InteropServices;

namespace NewTek.NDI
{
    public class Sender : IDisposable
    {
        private IntPtr _sendInstance;

        public Sender(string sourceName, bool clockVideo = true, bool clockAudio = false, string[] groups = null, string failoverName = null)
        {
            IntPtr namePtr = NDIlib.Utf8ToNative(sourceName);
            IntPtr groupsPtr = NDIlib.Utf8ToNative(groups == null ? null : string.Join(",", groups));
            NDIlib.send_create_t settings = new NDIlib.send_create_t
            {
                p_ndi_name = namePtr,
                p_groups = groupsPtr,
                clock_video = clockVideo,
                clock_audio = clockAudio
            };
            try
            {
                _sendInstance = NDIlib.send_create(ref settings);
            }
            finally
            {
                if (namePtr != IntPtr.Zero) Marshal.FreeHGlobal(namePtr);
                if (groupsPtr != IntPtr.Zero) Marshal.FreeHGlobal(groupsPtr);
            }
            if (_sendInstance == IntPtr.Zero)
                throw new InvalidOperationException("Unable to create NDI sender " + sourceName);
        }

        public void Send(VideoFrame videoFrame)
        {
            if (_sendInstance == IntPtr.Zero) return;
            NDIlib.send_send_video_v2(_sendInstance, ref videoFrame._ndiVideoFrame);
        }

        // Receivers connected now; waits up to waitMs for a first one.
        public int GetConnections(int waitMs)
        {
            if (_sendInstance == IntPtr.Zero) return 0;
            return NDIlib.send_get_no_connections(_sendInstance, waitMs);
        }

        public void Dispose()
        {
            if (_sendInstance != IntPtr.Zero)
            {
                NDIlib.send_destroy(_sendInstance);
                _sendInstance = IntPtr.Zero;
            }
        }
    }

    public class VideoFrame : IDisposable
    {
        internal NDIlib.video_frame_v2_t _ndiVideoFrame;

        public VideoFrame(int xres, int yres, float aspectRatio, int frameRateNumerator, int frameRateDenominator,
            NDIlib.frame_format_type_e format = NDIlib.frame_format_type_e.frame_format_type_progressive)
        {
            int stride = xres * 4;
            IntPtr buffer = Marshal.AllocHGlobal(stride * yres);
            _ndiVideoFrame = new NDIlib.video_frame_v2_t
            {
                xres = xres,
                yres = yres,
                FourCC = NDIlib.FourCC_type_e.FourCC_type_BGRA,
                frame_rate_N = frameRateNumerator,
                frame_rate_D = frameRateDenominator,
                picture_aspect_ratio = aspectRatio,
                frame_format_type = format,
                timecode = long.MaxValue,
                p_data = buffer,
                line_stride_in_bytes = stride
            };
        }

        public int Width => _ndiVideoFrame.xres;
        public int Height => _ndiVideoFrame.yres;
        public int Stride => _ndiVideoFrame.line_stride_in_bytes;
        public IntPtr BufferPtr => _ndiVideoFrame.p_data;

        public void Dispose()
        {
            if (_ndiVideoFrame.p_data != IntPtr.Zero)
            {
                Marshal.FreeHGlobal(_ndiVideoFrame.p_data);
                _ndiVideoFrame.p_data = IntPtr.Zero;
            }
        }
    }
}
