using System;
using System.Runtime.InteropServices;

namespace QUARILIX.HostCompanion
    {
    /// <summary>
    /// This class manages the static methods exposed by the NDI Library
    /// This file provides methods similar to the C++ based SDK and so the NDI documentation can be used
    /// </summary>
    public static class NDIlib
        {
        #region Internal Constants


        // The name of the NDI library that we want to access. Note that you will
        // need the library installed on your machine for this to work. This does
        // not come with the NDI SDK, but with separate redistributable installers
        // and tools.
        const string DllName = "Processing.NDI.Lib.x64.dll";

        /// <summary>
        /// Timecode value that asks the library to synthesize the timecode
        /// </summary>
        public const long send_timecode_synthesize = long.MaxValue;


        #endregion

        #region FourCC Definitions

        /// <summary>
        /// Enumeration to indicate the FourCCs that can be used in the SDK
        /// </summary>
        public enum FourCC_type_e : uint
            {
            /// <summary>
            /// A FourCC packs four ASCII letters into 32 bits with the first letter in the lowest
            /// byte. For BGRA that is 'B' (0x42), 'G' (0x47), 'R' (0x52), 'A' (0x41), read from the
            /// low byte upward, giving 0x41524742. The hex literal therefore reads in reverse of
            /// the name.
            /// </summary>
            FourCC_type_BGRA = 0x41524742, // BGRA
            /// <summary>
            /// This differs from BGRA only in the top byte: 0x58 ('X') in place of 0x41 ('A'). The
            /// fourth byte names the last channel, so any check that compares only the low three
            /// bytes cannot tell the alpha and no-alpha variants apart.
            /// </summary>
            FourCC_type_BGRX = 0x58524742, // BGRX
            /// <summary>
            /// The same packing holds here: 'R' 0x52, 'G' 0x47, 'B' 0x42, 'A' 0x41 from the low
            /// byte up. The byte order of the colour channels in memory is the reverse of the BGRA
            /// entry, so a pixel copied between the two without swapping R and B comes out with
            /// swapped colours.
            /// </summary>
            FourCC_type_RGBA = 0x41424752, // RGBA
            FourCC_type_RGBX = 0x58424752, // RGBX
            /// <summary>
            /// 'U' 0x55, 'Y' 0x59, 'V' 0x56, 'Y' 0x59 from the low byte up. This is the 4:2:2
            /// layout that the recv_color_format_UYVY_* choices deliver when the source has no
            /// alpha.
            /// </summary>
            FourCC_type_UYVY = 0x59565955, // UYVY
            /// <summary>
            /// This shares its low three bytes with UYVY and changes only the top byte to 'A'. Per
            /// the receive colour format notes, it carries an extra alpha plane after the UYVY
            /// data, so a buffer sized only for UYVY is too small for it.
            /// </summary>
            FourCC_type_UYVA = 0x41565955, // UYVA
            };

        #endregion

        #region audio_frame_v2_t

        /// <summary>
        /// The audio frame structure with all information required to work with. Used by the SDK version 2.5 and above
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        public struct audio_frame_v2_t
            {
            /// <summary>
            /// The sample-rate of this buffer
            /// </summary>
            public int sample_rate;
            /// <summary>
            /// The number of audio channels
            /// </summary>
            public int no_channels;
            /// <summary>
            /// The number of audio samples per channel
            /// </summary>
            public int no_samples;
            /// <summary>
            /// The timecode of this frame in 100ns intervals
            /// </summary>
            public Int64 timecode;
            /// <summary>
            /// The audio data, interleaved 32-bit floating point
            /// </summary>
            public IntPtr p_data;
            /// <summary>
            /// A per channel stride for the channels
            /// </summary>
            public int channel_stride_in_bytes;
            /// <summary>
            /// Per frame metadata for this frame. This is a NULL terminated UTF8 string that should be
            /// in XML format. If you do not want any metadata then you may specify NULL here.
            /// </summary>
            public IntPtr p_metadata;
            /// <summary>
            /// If the timestamp is not requested then it will be set to the long.MaxValue value
            /// http://msdn.microsoft.com/en-us/library/z2s077bc(v=VS.80).aspx
            /// </summary>
            public Int64 timestamp;
            };

        #endregion

        #region find_create_t

        /// <summary>
        /// The structure that defines the creation 
        /// </summary>
        public struct find_create_t
            {
            /// <summary>
            /// Include the local sources in the list of sources. This is not applicable
            /// when single_source is defined. Should you want this live then setting it true
            /// will allow you to see this local sources on your network
            /// </summary>
            public bool show_local_sources;
            /// <summary>
            /// Specify the name of the group that is to be searched. This is a NULL terminated string. You
            /// may specify more than one in the form "Group1,Group2"
            /// </summary>
            public IntPtr p_groups;
            /// <summary>
            /// Specify the string containing the IP addresses. This is a NULL terminated comma separated string
            /// containing the IP addresses that will be queried. This will override what was discovered on the network
            /// e.g. "10.1.4.1,192.168.34.1"
            /// </summary>
            public IntPtr p_extra_ips;
            };

        #endregion

        #region frame_format_type_e

        /// <summary>
        /// The format type of the frame
        /// </summary>
        public enum frame_format_type_e
            {
            /// <summary>
            /// These numbers are what crosses into the library, so they stay explicit. The
            /// declaration order is not the numeric order and carries no meaning. Renumbering, or
            /// reordering and then dropping the explicit values, would change what the native side
            /// reads.
            /// </summary>
            frame_format_type_progressive = 1,	// A progressive frame
            /// <summary>
            /// Zero is the default value of this enum. A video_frame_v2_t made with new or
            /// default(...) therefore reports an interleaved frame until frame_format_type is set.
            /// Progressive video being sent needs frame_format_type_progressive assigned
            /// explicitly.
            /// </summary>
            frame_format_type_interleaved = 0,	// A fielded frame with the field 0 being on the even lines and field 1 being on the odd lines
            /// <summary>
            /// Values 2 and 3 can come back from recv_capture_v2 when allow_video_fields is true or
            /// recv_color_format_fastest is chosen. Code that reads video has to check for them
            /// instead of assuming a full progressive frame.
            /// </summary>
            frame_format_type_field_0 = 2,	// Individual fields
            frame_format_type_field_1 = 3,	// Individual fields
            };

        #endregion

        #region frame_type_e

        /// <summary>
        /// The type of data returned from the capture_data commands
        /// </summary>
        public enum frame_type_e // frame_type_e
            {
            // There is no data, either nothing was received or the time-out expired
            frame_type_none,
            // A video frame has been returned
            frame_type_video,
            // An audio frame has been returned
            frame_type_audio,
            // A meta-data frame has been returned
            frame_type_metadata,
            // An error has occurred
            frame_type_error,
            };

        #endregion

        #region metadata_frame_t

        /// <summary>
        /// The structure that defines the metadata frame
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        public struct metadata_frame_t
            {
            /// <summary>
            /// Specify the length of your own data in UTF8 characters, this can be zero if the string is NULL terminated or you don't want to specify it
            /// </summary>
            public int length;
            /// <summary>
            /// The timecode of this frame in 100ns intervals.
            /// </summary>
            public Int64 timecode;
            /// <summary>
            /// The metadata as a UTF8 NULL terminated string, should be in a form of a "UTF8 NULL terminated XML" document
            /// </summary>
            public IntPtr p_data;
            };

        #endregion

        #region recv_bandwidth_e

        /// <summary>
        /// The bandwidth setting that can be applied to the source
        /// </summary>
        public enum recv_bandwidth_e
            {
            /// <summary>
            /// Receive metadata only
            /// </summary>
            recv_bandwidth_metadata_only = -10,
            /// <summary>
            /// Receive audio only
            /// </summary>
            recv_bandwidth_audio_only = 10,
            /// <summary>
            /// Receive a video stream that is low bandwidth and low resolution. Useful for
            /// multi-viewers.
            /// </summary>
            recv_bandwidth_lowest = 0,
            /// <summary>
            /// Receive a video stream that is the highest available quality
            /// </summary>
            recv_bandwidth_highest = 100,
            };
        #endregion

        #region recv_color_format_e
        /// <summary>
        /// The color format to receive the signal in
        /// </summary>
        public enum recv_color_format_e
            {
            /// <summary>
            /// Receive the BGRX or BGRA format. This will typically have lower quality alpha if the incoming stream has alpha channel.
            /// </summary>
            recv_color_format_BGRX_BGRA = 0,
            /// <summary>
            /// Receive the UYVY format or the x_RGB_x. XRGB_x format. UYVY(!) is the YUV format that is exepcted by all hardware and software 
            /// that makes use of YUV and is the preferred video format for effeciency and performance. This includes the only accepted input 
            /// format for many video cards, video switchers, compression, etc... 
            /// 
            /// This will always result in an answer that is specific YUV with 4:2:2 color representation. 
            /// 
            /// If the format is UYVA then this will include a SD resolution alpha channel attached to it as a fourth plane. This means that 
            /// the format will have an alpha channel if the incoming signal has an alpha channel.
            /// </summary>
            recv_color_format_UYVY_BGRA = 1,
            /// <summary>
            /// Receive the RGBX or RGBA format. This will typically have lower quality alpha if the incoming stream has alpha channel.
            /// </summary>
            recv_color_format_RGBX_RGBA = 2,
            /// <summary>
            /// Receive the UYVY format or the x_RGB_x. XRGB_x format. UYVY(!) is the YUV format that is exepcted by all hardware and software 
            /// that makes use of YUV and is the preferred video format for effeciency and performance. This includes the only accepted input 
            /// format for many video cards, video switchers, compression, etc... 
            /// 
            /// This will always result in an answer that is specific YUV with 4:2:2 color representation. 
            /// 
            /// If the format is UYVA then this will include a SD resolution alpha channel attached to it as a fourth plane. This means that 
            /// the format will have an alpha channel if the incoming signal has an alpha channel.
            /// </summary>
            recv_color_format_UYVY_RGBA = 3,
            /// <summary>
            /// This allows you to describe to the receiver that the performance is most important. This means that we will possibly provide
            /// interlaced fields if you are receiving fields. YOU MUST INSPECT the format type of the frame and handle the result accordingly.
            /// </summary>
            recv_color_format_fastest = 100,
            };
        #endregion

        #region recv_create_v3_t

        /// <summary>
        /// The recv_create_v3_t structure that defines the creation 
        /// </summary>
        public struct recv_create_v3_t
            {
            /// <summary>
            /// Specify the source that you wish to connect to. This is the value
            /// that was returned from
            /// </summary>
            public source_t source_to_connect_to;
            /// <summary>
            /// Specify the color format that is preferred to be returned from the receiver.
            /// You MUST check the return of the video to determine what type format was really
            /// returned as the system will take into account the bandwidth settings and so on as
            /// to what type format is best here.
            /// </summary>
            public recv_color_format_e color_format;
            /// <summary>
            /// Specify the bandwidth mode that you wish to receive from this source.
            /// </summary>
            public recv_bandwidth_e bandwidth;
            /// <summary>
            /// Specify whether you wish SD to allow SD frames to be returned as fielded or whether to attempt to deinterlace.
            /// 
            /// Many implementations want the fastest possible response and don't care about having perfectly interlaced SD 
            /// frames as many apps won't handle them anyway. True allows the system to return fielded SD video formats. False
            /// means that the receiver will attempt to deinterlace if it encodes as interlaced video
            /// </summary>
            public bool allow_video_fields;
            /// <summary>
            /// Specify a UTF8 string name for this receiver, or NULL. If you specify NULL it will use the name of the executable
            /// as the name of this receive. This is what is passed to the video sources on the network so that a video source
            /// can give appropriate priority and allocations to its network to the receivers based upon the requirements of that
            /// receiver 
            /// </summary>
            public IntPtr p_ndi_recv_name;
            };
        #endregion

        #region send_create_t

        /// <summary>
        /// The send_create_t structure that defines the creation of an NDI source
        /// </summary>
        public struct send_create_t
            {
            /// <summary>
            /// The name of the NDI source to create. This is a NULL terminated UTF8 string.
            /// </summary>
            public IntPtr p_ndi_name;
            /// <summary>
            /// What groups should this source be part of. NULL means default.
            /// </summary>
            public IntPtr p_groups;
            /// <summary>
            /// Do you want the video to automatically match the rate that you are submitting frames 
            /// at. If they do not match then either the audio or the video will end up being resampled.
            /// This is what you want the vast majority of times to prevent tearing.
            /// </summary>
            [MarshalAs(UnmanagedType.U1)]
            public bool clock_video;
            /// <summary>
            /// Do you want the audio to automatically match the rate that you are submitting frames 
            /// at. If they do not match then either the audio or the video will end up being resampled.
            /// This is what you want the vast majority of times to prevent tearing.
            /// </summary>
            [MarshalAs(UnmanagedType.U1)]
            public bool clock_audio;
            };

        #endregion

        #region source_t

        /// <summary>
        /// The structure that defines an NDI source
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        public struct source_t
            {
            /// <summary>
            /// A UTF8 string that provides a user readable name for this source.
            /// This can be NULL
            /// </summary>
            public IntPtr p_ndi_name;
            /// <summary>
            /// A UTF8 string that provides the URL or address that this NDI source can be found at. 
            /// This is not normally specified only when you receiver sources elsewhere on the network.
            /// This can be NULL.
            /// </summary>
            public IntPtr p_url_address;
            };

        #endregion

        #region video_frame_v2_t

        /// <summary>
        /// The video frame structure with all information required to work with.
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        public struct video_frame_v2_t
            {
            /// <summary>
            /// The width resolution of the video frame in pixels
            /// </summary>
            public int xres;
            /// <summary>
            /// The height resolution of the video frame in pixels
            /// </summary>
            public int yres;
            /// <summary>
            /// The FourCC signifying the pixel format
            /// </summary>
            public FourCC_type_e FourCC;
            /// <summary>
            /// The frame rate numerator; for example 30000 for a frame rate of 29.97
            /// </summary>
            public int frame_rate_N;
            /// <summary>
            /// The frame rate denominator; for example 1001 for a frame rate of 29.97
            /// </summary>
            public int frame_rate_D;
            /// <summary>
            /// The picture aspect ratio. This is normally width/height but is specified
            /// here anyway; for example 16/9 if there is no horizontal or vertical padding
            /// 0 if undefined is specified to autodetect
            /// </summary>
            public float picture_aspect_ratio;
            /// <summary>
            /// The frame format type
            /// </summary>
            public frame_format_type_e frame_format_type;
            /// <summary>
            /// The timecode of this frame in 100-ns intervals
            /// </summary>
            public Int64 timecode;
            /// <summary>
            /// The video data pointer; for the specified FourCC.
            /// </summary>
            public IntPtr p_data;
            /// <summary>
            /// The stride in bytes for the video frame
            /// </summary>
            public int line_stride_in_bytes;
            /// <summary>
            /// Per frame metadata for this frame.
            /// </summary>
            public IntPtr p_metadata;
            /// <summary>
            /// If the timestamp is not requested then it will be set to the long.MaxValue value
            /// http://msdn.microsoft.com/en-us/library/z2s077bc(v=VS.80).aspx
            /// </summary>
            public Int64 timestamp;
            };

        #endregion

        #region Determine the correct string encoding

        /// <summary>
        /// Null and empty input both give IntPtr.Zero, so the struct field receives a NULL pointer.
        /// The notes on each struct field say what NULL selects there. Any other string is copied
        /// to the unmanaged heap with the system ANSI code page, and the garbage collector does not
        /// track that block. The caller owns the returned pointer and must keep it alive while the
        /// library may still read it. It must then be released with FreeNativeString exactly once.
        /// Allocating per call without freeing grows unmanaged memory on every call.
        /// </summary>
        public static IntPtr StringToNative(string str)
            {
            // Just do a normal string to ANSI
            return (string.IsNullOrEmpty(str)) ? IntPtr.Zero : Marshal.StringToHGlobalAnsi(str);
            }

        /// <summary>
        /// The zero check means any result of StringToNative, including the IntPtr.Zero returned
        /// for null or empty text, can be passed back here without testing it first. FreeHGlobal
        /// only matches blocks from the HGlobal allocator used by StringToNative. Pointers read out
        /// of library structs, such as source_t names from find_get_current_sources, were not
        /// allocated here and must not be passed in. The caller's variable still holds the old
        /// address after the free, so setting it to IntPtr.Zero makes a later call here a no-op
        /// instead of a second free.
        /// </summary>
        public static void FreeNativeString(IntPtr ptr)
            {
            // Just do a normal str free
            if (ptr != IntPtr.Zero)
                Marshal.FreeHGlobal(ptr);
            }
        
        #endregion

        #region NDIlib_initialize

        /// <summary>
        /// Recommended NDI library methods
        /// NDIlib_find_create_v2(), NDIlib_find_destroy(), NDIlib_find_wait_for_sources()
        /// NDIlib_find_get_current_sources
        /// NDIlib_recv_create_v3(), NDIlib_recv_destroy(), NDIlib_recv_connect(),
        /// NDIlib_recv_free_video_v2(), NDIlib_recv_free_audio_v2(), NDIlib_recv_free_metadata(), NDIlib_recv_capture_v2()
        /// NDIlib_send_create(), NDIlib_send_destroy(), NDIlib_send_send_video_v2()
        /// NDIlib_send_send_audio_v2()
        /// NDIlib_initialize(), NDIlib_destroy()
        /// Initialize the use of NDIlib
        /// </summary>
        [DllImport(DllName, EntryPoint = "NDIlib_initialize", CallingConvention = CallingConvention.Cdecl)]
        public static extern bool initialize();

        /// <summary>
        /// Clean up resources allocated by NDIlib
        /// </summary>
        [DllImport(DllName, EntryPoint = "NDIlib_destroy", CallingConvention = CallingConvention.Cdecl)]
        public static extern void destroy();

        /// <summary>
        /// This function is the same as the older NDIlib_find_create() function except it is created
        /// Adding support for specifying multiple comma separated group names and extra IP addresses to check
        /// for NDI source on the network. IP address can also have port number, e.g. "192.168.0.1:5961"
        ///  NDIlib_find_create is deprecated and replaced with this new function
        /// </summary>
        [DllImport(DllName, EntryPoint = "NDIlib_find_create_v2", CallingConvention = CallingConvention.Cdecl)]
        public static extern IntPtr find_create_v2(ref find_create_t p_create_settings);

        /// <summary>
        /// When done with the source finder release this function is called to clean up any resources
        /// that it was using
        /// </summary>
        [DllImport(DllName, EntryPoint = "NDIlib_find_destroy", CallingConvention = CallingConvention.Cdecl)]
        public static extern void find_destroy(IntPtr p_instance);

        /// <summary>
        /// Once you have a find instance you can poll to find the list of current sources for this machine,
        /// this method will wait until the timeout is elapsed (in ms) and will either return true if the sources
        /// have changed, or false if they have not changed.
        /// </summary>
        [DllImport(DllName, EntryPoint = "NDIlib_find_wait_for_sources", CallingConvention = CallingConvention.Cdecl)]
        public static extern bool find_wait_for_sources(IntPtr p_instance, uint timeout_in_ms);

        /// <summary>
        /// Once you have a find instance you use this to find the set of NDI source available on the network.
        /// The name of each source is essentially a combination of the name of the machine and the NDI source 
        /// name exposed on that machine.
        /// The number of sources will be fed out into the p_no_sources value.
        /// </summary>
        [DllImport(DllName, EntryPoint = "NDIlib_find_get_current_sources", CallingConvention = CallingConvention.Cdecl)]
        public static extern IntPtr find_get_current_sources(IntPtr p_instance, ref uint p_no_sources);

        /// <summary>
        /// Create a receiver that allows for generic specifications of the source to connect to
        /// </summary>
        [DllImport(DllName, EntryPoint = "NDIlib_recv_create_v3", CallingConvention = CallingConvention.Cdecl)]
        public static extern IntPtr recv_create_v3(ref recv_create_v3_t p_create_settings);

        /// <summary>
        /// Destroy a receiver that was created with NDIlib_recv_create_v3()
        /// </summary>
        [DllImport(DllName, EntryPoint = "NDIlib_recv_destroy", CallingConvention = CallingConvention.Cdecl)]
        public static extern void recv_destroy(IntPtr p_instance);

        /// <summary>
        /// This will connect the receiver object to a new source which can be found using the 
        /// NDIlib_find APIs or received externally.
        /// </summary>
        [DllImport(DllName, EntryPoint = "NDIlib_recv_connect", CallingConvention = CallingConvention.Cdecl)]
        public static extern void recv_connect(IntPtr p_instance, ref source_t p_src);

        /// <summary>
        /// This version of NDIlib_recv_capture allows you to capture unadulterated YCbCr data without any
        /// conversion. This is valuable because it means that no unnecessary CPU cycles are spent correcting the
        /// image for viewing.
        /// After you are done with the video frame, you should 
        /// call NDIlib_recv_free_video_v2 to free the video
        /// </summary>
        [DllImport(DllName, EntryPoint = "NDIlib_recv_capture_v2", CallingConvention = CallingConvention.Cdecl)]
        public static extern frame_type_e recv_capture_v2(IntPtr p_instance, ref video_frame_v2_t p_video_data, ref audio_frame_v2_t p_audio_data, ref metadata_frame_t p_metadata, uint timeout_in_ms);

        /// <summary>
        /// Free video buffers that were captured using NDIlib_recv_capture_v2()
        /// </summary>
        [DllImport(DllName, EntryPoint = "NDIlib_recv_free_video_v2", CallingConvention = CallingConvention.Cdecl)]
        public static extern void recv_free_video_v2(IntPtr p_instance, ref video_frame_v2_t p_video_data);

        /// <summary>
        /// Free audio buffers that were captured using NDIlib_recv_capture_v2()
        /// </summary>
        [DllImport(DllName, EntryPoint = "NDIlib_recv_free_audio_v2", CallingConvention = CallingConvention.Cdecl)]
        public static extern void recv_free_audio_v2(IntPtr p_instance, ref audio_frame_v2_t p_audio_data);

        /// <summary>
        /// Free metadata buffers that were captured using NDIlib_recv_capture_v2()
        /// </summary>
        [DllImport(DllName, EntryPoint = "NDIlib_recv_free_metadata", CallingConvention = CallingConvention.Cdecl)]
        public static extern void recv_free_metadata(IntPtr p_instance, ref metadata_frame_t p_metadata);

        /// <summary>
        /// Create an NDI send instance through NDIlib_send_create(), including support
        /// for "clock_audio" in the structure
        /// </summary>
        [DllImport(DllName, EntryPoint = "NDIlib_send_create", CallingConvention = CallingConvention.Cdecl)]
        public static extern IntPtr send_create_v3(ref send_create_t p_create_settings);

        /// <summary>
        /// Destroy an NDI send instance
        /// </summary>
        [DllImport(DllName, EntryPoint = "NDIlib_send_destroy", CallingConvention = CallingConvention.Cdecl)]
        public static extern void send_destroy(IntPtr p_instance);

        /// <summary>
        /// This will add a video frame.
        /// 
        /// If the clock_video flag is specified then this function will be synchronous
        /// against the current video frame rate. It is important to understand the 
        /// impacts of a synchronous video source and an asynchronous audio source that
        /// is being sent at a slightly different rate.
        /// 
        /// If clock_video is true then this function will be synchronous to the video
        /// frame rate.
        ///
        /// Example code
        /// NDIlib_video_frame_v2_t video_frame;
        /// video_frame.xres = 1920;
        /// video_frame.yres = 1080;
        /// video_frame.FourCC = NDIlib_FourCC_type_UYVY;
        /// NDIlib_send_send_video_v2(pSend, video_frame);
        /// </summary>
        [DllImport(DllName, EntryPoint = "NDIlib_send_send_video_v2", CallingConvention = CallingConvention.Cdecl)]
        public static extern void send_send_video_v2(IntPtr p_instance, ref video_frame_v2_t p_video_data);

        /// <summary>
        /// This will add an audio frame.
        /// </summary>
        [DllImport(DllName, EntryPoint = "NDIlib_send_send_audio_v2", CallingConvention = CallingConvention.Cdecl)]
        public static extern void send_send_audio_v2(IntPtr p_instance, ref audio_frame_v2_t p_audio_data);

        /// <summary>
        /// This will allow you to determine how many connections are currently on a given input.
        /// </summary>
        [DllImport(DllName, EntryPoint = "NDIlib_send_get_no_connections", CallingConvention = CallingConvention.Cdecl)]
        public static extern int send_get_no_connections(IntPtr p_instance, int timeout_ms);

        /// <summary>
        /// .NET interop method
        /// Typically for copying memory between unmanaged / managed objects
        /// </summary>
        [DllImport("kernel32.dll", EntryPoint = "RtlMoveMemory")]
        public static extern void CopyMemory(IntPtr dest, IntPtr src, uint count);
        #endregion
        }
    }
