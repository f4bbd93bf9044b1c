using System;
using System.Runtime.InteropServices;

namespace BrineTra
{
    public static class NDIlib
    {
        /// <summary>
        /// Resolved by name on first call; only the 64-bit runtime is named, so the process has to
        /// run as 64-bit for any of these calls to load.
        /// </summary>
        const string DllName = "Processing.NDI.Lib.x64.dll";
        /// <summary>
        /// Equals long.MaxValue, the INT64_MAX the frame comments refer to; given as a timecode it
        /// asks the SDK to synthesize one.
        /// </summary>
        public const long send_timecode_synthesize = 9223372036854775807L;

        #region -- Functions --
        /// <summary>
        /// Must return true before any sender or receiver is created; on false no other NDI call
        /// should be made.
        /// </summary>
        [DllImport(DllName, EntryPoint = "NDIlib_initialize", CallingConvention = CallingConvention.Cdecl)]
        public static extern bool initialize();
        [DllImport(DllName, EntryPoint = "NDIlib_destroy", CallingConvention = CallingConvention.Cdecl)]
        public static extern void destroy();

        // This will create a new NDI receiver instance.
        [DllImport(DllName, EntryPoint = "NDIlib_recv_create_v3", CallingConvention = CallingConvention.Cdecl)]
        public static extern IntPtr recv_create_v3(ref recv_create_v3_t p_create_settings);

        // This will destroy an existing receiver.
        [DllImport(DllName, EntryPoint = "NDIlib_recv_destroy", CallingConvention = CallingConvention.Cdecl)]
        public static extern void recv_destroy(IntPtr p_instance);

        // This will connect to a particular source
        [DllImport(DllName, EntryPoint = "NDIlib_recv_connect", CallingConvention = CallingConvention.Cdecl)]
        public static extern void recv_connect(IntPtr p_instance, ref source_t p_src);

        // This will allow you to receive video, audio and metadata frames.
        // Any of the buffers can be NULL, in which case data of that type will not be captured in this call.
        // This call can be called simultaneously on separate threads, so it is entirely possible to receive
        // audio, video, metadata all on separate threads. This function will return NDIlib_frame_type_none if no
        // data is received within the specified timeout, NDIlib_frame_type_error if the connection is lost,
        // otherwise it will return the type of the data corresponding to the data returned.
        [DllImport(DllName, EntryPoint = "NDIlib_recv_capture_v2", CallingConvention = CallingConvention.Cdecl)]
        public static extern frame_type_e recv_capture_v2(IntPtr p_instance, ref video_frame_v2_t p_video_data, ref audio_frame_v2_t p_audio_data, ref metadata_frame_t p_metadata, uint timeout_in_ms);

        // This will free a video frame
        [DllImport(DllName, EntryPoint = "NDIlib_recv_free_video_v2", CallingConvention = CallingConvention.Cdecl)]
        public static extern void recv_free_video_v2(IntPtr p_instance, ref video_frame_v2_t p_video_data);

        // This will free an audio frame
        [DllImport(DllName, EntryPoint = "NDIlib_recv_free_audio_v2", CallingConvention = CallingConvention.Cdecl)]
        public static extern void recv_free_audio_v2(IntPtr p_instance, ref audio_frame_v2_t p_audio_data);

        // This will free a metadata frame
        [DllImport(DllName, EntryPoint = "NDIlib_recv_free_metadata", CallingConvention = CallingConvention.Cdecl)]
        public static extern void recv_free_metadata(IntPtr p_instance, ref metadata_frame_t p_metadata);

        // This function will create a new sender instance.
        [DllImport(DllName, EntryPoint = "NDIlib_send_create", CallingConvention = CallingConvention.Cdecl)]
        public static extern IntPtr send_create_v3(ref send_create_t p_create_settings);

        // This function will destroy an instance.
        // This will also immediately stop any synchronized actions that may be taken place on other threads.
        // If there are any external streams, then they will possibly not be preceded by a frame with the
        // NDIlib_frame_info_start flag set.
        [DllImport(DllName, EntryPoint = "NDIlib_send_destroy", CallingConvention = CallingConvention.Cdecl)]
        public static extern void send_destroy(IntPtr p_instance);

        // This function will send a video frame asynchronously. Please be AWARE of the frame-rate that you are
        // submitting frame in at. It is ideal that you submit frames at the correct rate, or are as close to that
        // rate as possible.
        // Saying NULL for the frame data simply instructs the API to re-send the previous frame again synchronously.
        // This function returns immediately to the caller and the data if referenced will be held until the next call
        // to NDIlib_send_send_video_v2.
        [DllImport(DllName, EntryPoint = "NDIlib_send_send_video_v2", CallingConvention = CallingConvention.Cdecl)]
        public static extern void send_send_video_v2(IntPtr p_instance, ref video_frame_v2_t p_video_data);

        // This will send audio asynchronously.
        [DllImport(DllName, EntryPoint = "NDIlib_send_send_audio_v2", CallingConvention = CallingConvention.Cdecl)]
        public static extern void send_send_audio_v2(IntPtr p_instance, ref audio_frame_v2_t p_audio_data);

        // This function will tell you how many receivers are currently connected to this source. This allows you a
        // great deal of flexibility in frame buffers etc.
        // This function can be called concurrently.
        [DllImport(DllName, EntryPoint = "NDIlib_send_get_no_connections", CallingConvention = CallingConvention.Cdecl)]
        public static extern int send_get_no_connections(IntPtr p_instance, int timeout_ms);
        #endregion
        #region -- Helper Functions --
        [DllImport("kernel32.dll", EntryPoint = "RtlMoveMemory")]
        public static extern void CopyMemory(IntPtr dest /* System.IntPtr */, IntPtr src /* System.IntPtr */, uint count);

        /// <summary>
        /// Returns IntPtr.Zero for null or empty so the result can go straight into an optional
        /// name field. Every non-zero result must be released with FreeNativeString, because the
        /// memory is allocated with AllocHGlobal.
        /// </summary>
        public static IntPtr StringToNative(string str)
        {
            if (string.IsNullOrEmpty(str))
            {
                return IntPtr.Zero;
            }

            return Marshal.StringToHGlobalAnsi(str);
        }

        /// <summary>
        /// Accepts IntPtr.Zero, so it can always be paired with StringToNative even when that
        /// returned nothing.
        /// </summary>
        public static void FreeNativeString(IntPtr ptr)
        {
            if (ptr != IntPtr.Zero)
            {
                Marshal.FreeHGlobal(ptr);
            }
        }
        #endregion
        #region -- Structs and Enums --
        /// <summary>
        /// The values must match the native FourCC codes exactly, and the uint base keeps the field
        /// four bytes wide to match the native frame layout.
        /// </summary>
        public enum FourCC_type_e :  uint
        {
            FourCC_type_BGRA = 1095911234, // U32 str[4] = { 'B', 'G', 'R', 'A' };
            FourCC_type_BGRX = 1481787202, // U32 str[4] = { 'B', 'G', 'R', 'X' };
            FourCC_type_RGBA = 1094862674, // U32 str[4] = { 'R', 'G', 'B', 'A' };
            FourCC_type_RGBX = 1480738642, // U32 str[4] = { 'R', 'G', 'B', 'X' };
            FourCC_type_UYVY = 1498831189, // U32 str[4] = { 'U', 'Y', 'V', 'Y' };
            FourCC_type_UYVA = 1096178005, // U32 str[4] = { 'U', 'Y', 'V', 'A' };
        };
        /// <summary>
        /// The numbers do not follow declaration order: interleaved is 0 and progressive is 1. The
        /// values are fixed by the native library, not by position, so never reorder or renumber
        /// them.
        /// </summary>
        public enum frame_format_type_e : int
        {
            // A progressive frame
            frame_format_type_progressive = 1,
            // An interlaced frame with the xres lines for each field being
            // contiguous in memory.
            frame_format_type_interleaved = 0,
            // Individual fields. Note that a frame of video is made up of two fields.
            // The fields can be offset from each other with respect to the frame
            // rate so the system that is receiving them can easily determine
            // which field came first.
            frame_format_type_field_0 = 2,
            frame_format_type_field_1 = 3,
        }
        /// <summary>
        /// Must mirror the native enum; none and error are the only results that carry no frame to
        /// free.
        /// </summary>
        public enum frame_type_e : int
        {
            frame_type_none = 0,
            frame_type_video = 1,
            frame_type_audio = 2,
            frame_type_metadata = 3,
            frame_type_error = 4,
        }
        /// <summary>
        /// Not ordered by data amount: metadata-only is negative and lowest is 0, so compare these
        /// by name, never by numeric size.
        /// </summary>
        public enum recv_bandwidth_e : int
        {
            recv_bandwidth_metadata_only = -10,
            recv_bandwidth_audio_only = 10,
            recv_bandwidth_lowest = 0,
            recv_bandwidth_highest = 100,
        }
        public enum recv_color_format_e : int
        {
            recv_color_format_BGRX_BGRA = 0,
            recv_color_format_UYVY_BGRA = 1,
            recv_color_format_RGBX_RGBA = 2,
            recv_color_format_UYVY_RGBA = 3,
            recv_color_format_fastest = 100,
        }
        // An audio frame from NDI
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
        public struct audio_frame_v2_t
        {
            public int sample_rate;
            public int no_channels;
            public int no_samples;
            public long timecode;
            public IntPtr p_data;

            /// <summary>
            /// Distance in bytes from the start of one channel's samples to the next.
            /// </summary>
            public int channel_stride_in_bytes;

            // Per-frame metadata for this frame. This is a NULL terminated UTF8 string that should be
            // in XML format. If you do not want any metadata then you may specify NULL here.
            public IntPtr p_metadata;

            // Timecode of the received frame in (UTC) time. This is generated on the sending side by
            // by using e.g. the gettimeofday() function. Ideally NDI SDK senders should provide a timecode in this
            // field. If you do not want to send or receive one (which is the default rather), then this value should
            // be set to INT64_MAX
            public long timestamp;
        }
        // This describe a source
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
        public struct source_t
        {
            // The name of the source. This is a NULL terminated UTF8 string, in the form "MACHINE NAME (NDI
            // SOURCE NAME)". You can specify an IP address and port number in the form "MACHINENAME
            // (IP_ADDRESS:PORT)".
            public IntPtr p_ndi_name;
            // A string that is URL-style, containing the IP and port number of a remote source that should be
            // connected to. If NULL, NDI will automatically discover the IP address and port of the source using all
            // known discovery methods.
            public IntPtr p_url_address;
        }
        // A frame of metadata for NDI
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
        public struct metadata_frame_t
        {
            // The length of the string in characters
            public int length;
            // The timecode of this frame in 100ns intervals
            public long timecode;
            // The string that holds the data
            public IntPtr p_data;                 /* UTF8 */
        }
        /// <summary>
        /// Passed by ref to native code, so field order and types must mirror the native create
        /// settings exactly.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
        public struct recv_create_v3_t
        {
            public source_t source_to_connect_to;
            public recv_color_format_e color_format;
            public recv_bandwidth_e bandwidth;
            public bool allow_video_fields;
            public IntPtr p_ndi_recv_name;
        }
        /// <summary>
        /// Passed by ref to send_create_v3; field order must mirror the native struct, and
        /// IntPtr.Zero for p_groups means the default groups.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
        public struct send_create_t
        {
            public IntPtr p_ndi_name;
            public IntPtr p_groups;
            /// <summary>
            /// When true, sending blocks to pace frames at their stated rate; when false the call
            /// returns at once.
            /// </summary>
            [MarshalAs(UnmanagedType.U1)]
            public bool clock_video;
            [MarshalAs(UnmanagedType.U1)]
            public bool clock_audio;
        }
        // A frame of video for NDI
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
        public struct video_frame_v2_t
        {
            // The resolution of this frame
            public int xres, yres;
            // What FourCC this is with
            public FourCC_type_e FourCC;
            // What is the frame rate of this frame.
            // For instance NTSC is 30000,1001 = 30000/1001 = 29.97 fps
            public int frame_rate_N, frame_rate_D;
            // What is the picture aspect ratio of this frame.
            // For instance 16.0/9.0 = 1.778 is 16:9 video
            // 0 means square pixels
            public float picture_aspect_ratio;
            // Is this a fielded frame, or is it progressive
            public frame_format_type_e frame_format_type;
            // The timecode of this frame in 100ns intervals
            public long timecode;
            // The video data itself
            public IntPtr p_data;
            // The inter frame stride for the video data, in bytes.
            public int line_stride_in_bytes;
            // Per frame metadata for this frame. This is a NULL terminated UTF8 string that should be
            // in XML format. If you do not want any metadata then you may specify NULL here.
            public IntPtr p_metadata;
            // This is only valid when receiving a frame and is specified as a UTC timestamp using
            // Windows FILETIME in a single 64-bit number.
            public long timestamp;
        }
        #endregion
    }
}
