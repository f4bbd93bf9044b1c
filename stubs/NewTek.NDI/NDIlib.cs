// Stand-in for the NDI SDK's .NET wrapper (static class NewTek.NDIlib), which no package registry
// serves. Only the declarations its callers use are here; every call goes to the native runtime
// "Processing.NDI.Lib.x64.dll", which Mono maps to the native stand-in (stubs/native/ndi.c).
// Structs and enums mirror the suite's own copies (005_BrineTra/src/NDIlib.cs): bool fields are
// marshalled as 4-byte BOOLs, which is what the native stand-in reads.
using System;
using System.Runtime.InteropServices;

namespace NewTek
{
    public static class NDIlib
    {
        const string DllName = "Processing.NDI.Lib.x64.dll";

        [DllImport(DllName, EntryPoint = "NDIlib_initialize", CallingConvention = CallingConvention.Cdecl)]
        public static extern bool initialize();
        [DllImport(DllName, EntryPoint = "NDIlib_destroy", CallingConvention = CallingConvention.Cdecl)]
        public static extern void destroy();

        [DllImport(DllName, EntryPoint = "NDIlib_find_create_v2", CallingConvention = CallingConvention.Cdecl)]
        public static extern IntPtr find_create_v2(ref find_create_t p_create_settings);
        [DllImport(DllName, EntryPoint = "NDIlib_find_destroy", CallingConvention = CallingConvention.Cdecl)]
        public static extern void find_destroy(IntPtr p_instance);
        // Returns an array of p_no_sources source_t owned by the finder, valid until the next call.
        [DllImport(DllName, EntryPoint = "NDIlib_find_get_current_sources", CallingConvention = CallingConvention.Cdecl)]
        public static extern IntPtr find_get_current_sources(IntPtr p_instance, ref uint p_no_sources);

        [DllImport(DllName, EntryPoint = "NDIlib_send_create", CallingConvention = CallingConvention.Cdecl)]
        public static extern IntPtr send_create(ref send_create_t p_create_settings);
        [DllImport(DllName, EntryPoint = "NDIlib_send_destroy", CallingConvention = CallingConvention.Cdecl)]
        public static extern void send_destroy(IntPtr p_instance);
        [DllImport(DllName, EntryPoint = "NDIlib_send_send_video_v2", CallingConvention = CallingConvention.Cdecl)]
        public static extern void send_send_video_v2(IntPtr p_instance, ref video_frame_v2_t p_video_data);
        [DllImport(DllName, EntryPoint = "NDIlib_send_send_audio_v2", CallingConvention = CallingConvention.Cdecl)]
        public static extern void send_send_audio_v2(IntPtr p_instance, ref audio_frame_v2_t p_audio_data);
        [DllImport(DllName, EntryPoint = "NDIlib_send_get_no_connections", CallingConvention = CallingConvention.Cdecl)]
        public static extern int send_get_no_connections(IntPtr p_instance, int timeout_ms);

        public enum FourCC_type_e : uint
        {
            FourCC_type_BGRA = 1095911234, // 'B', 'G', 'R', 'A'
            FourCC_type_BGRX = 1481787202, // 'B', 'G', 'R', 'X'
            FourCC_type_RGBA = 1094862674, // 'R', 'G', 'B', 'A'
            FourCC_type_RGBX = 1480738642, // 'R', 'G', 'B', 'X'
            FourCC_type_UYVY = 1498831189, // 'U', 'Y', 'V', 'Y'
            FourCC_type_UYVA = 1096178005, // 'U', 'Y', 'V', 'A'
        }

        public enum frame_format_type_e : int
        {
            frame_format_type_progressive = 1,
            frame_format_type_interleaved = 0,
            frame_format_type_field_0 = 2,
            frame_format_type_field_1 = 3,
        }

        [StructLayout(LayoutKind.Sequential)]
        public struct find_create_t
        {
            public bool show_local_sources;
            public IntPtr p_groups;
            public IntPtr p_extra_ips;
        }

        [StructLayout(LayoutKind.Sequential)]
        public struct source_t
        {
            // "MACHINE NAME (NDI SOURCE NAME)", UTF-8
            public IntPtr p_ndi_name;
            public IntPtr p_url_address;
        }

        [StructLayout(LayoutKind.Sequential)]
        public struct send_create_t
        {
            public IntPtr p_ndi_name;
            public IntPtr p_groups;
            [MarshalAs(UnmanagedType.U1)]
            public bool clock_video;
            [MarshalAs(UnmanagedType.U1)]
            public bool clock_audio;
        }

        [StructLayout(LayoutKind.Sequential)]
        public struct video_frame_v2_t
        {
            public int xres, yres;
            public FourCC_type_e FourCC;
            public int frame_rate_N, frame_rate_D;
            public float picture_aspect_ratio;
            public frame_format_type_e frame_format_type;
            public long timecode;
            public IntPtr p_data;
            public int line_stride_in_bytes;
            public IntPtr p_metadata;
            public long timestamp;
        }

        [StructLayout(LayoutKind.Sequential)]
        public struct audio_frame_v2_t
        {
            public int sample_rate;
            public int no_channels;
            public int no_samples;
            public long timecode;
            public IntPtr p_data;
            public int channel_stride_in_bytes;
            public IntPtr p_metadata;
            public long timestamp;
        }

        // Names go to the runtime as NULL-terminated UTF-8; IntPtr.Zero for null or empty.
        internal static IntPtr Utf8ToNative(string text)
        {
            if (string.IsNullOrEmpty(text)) return IntPtr.Zero;
            byte[] bytes = System.Text.Encoding.UTF8.GetBytes(text);
            IntPtr ptr = Marshal.AllocHGlobal(bytes.Length + 1);
            Marshal.Copy(bytes, 0, ptr, bytes.Length);
            Marshal.WriteByte(ptr, bytes.Length, 0);
            return ptr;
        }

        internal static string Utf8FromNative(IntPtr ptr)
        {
            if (ptr == IntPtr.Zero) return null;
            int length = 0;
            while (Marshal.ReadByte(ptr, length) != 0) length++;
            byte[] bytes = new byte[length];
            Marshal.Copy(ptr, bytes, 0, length);
            return System.Text.Encoding.UTF8.GetString(bytes);
        }
    }
}
