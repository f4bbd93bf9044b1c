// Stand-in for the NDI SDK .NET wrapper's NewTek.NDI.Finder and NewTek.NDI.Source: the source
// list comes from the native runtime's finder (NDIlib_find_*), so it shows the senders that the
// native stand-in (stubs/native/ndi.c) publishes.
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace NewTek.NDI
{
    public class Source
    {
        public Source(string name)
        {
            Name = name;
        }

        // "MACHINE NAME (NDI SOURCE NAME)"
        public string Name { get; }
    }

    public class Finder : IDisposable
    {
        private IntPtr _findInstance;
        private readonly object _lock = new object();

        public Finder(bool showLocalSources = false, string[] groups = null, string[] extraIps = null)
        {
            IntPtr groupsPtr = NDIlib.Utf8ToNative(groups == null ? null : string.Join(",", groups));
            IntPtr extraIpsPtr = NDIlib.Utf8ToNative(extraIps == null ? null : string.Join(",", extraIps));
            NDIlib.find_create_t settings = new NDIlib.find_create_t
            {
                show_local_sources = showLocalSources,
                p_groups = groupsPtr,
                p_extra_ips = extraIpsPtr
            };
            try
            {
                _findInstance = NDIlib.find_create_v2(ref settings);
            }
            finally
            {
                if (groupsPtr != IntPtr.Zero) Marshal.FreeHGlobal(groupsPtr);
                if (extraIpsPtr != IntPtr.Zero) Marshal.FreeHGlobal(extraIpsPtr);
            }
        }

        // The sources discovered so far, read from the runtime on every call.
        public List<Source> Sources
        {
            get
            {
                List<Source> sources = new List<Source>();
                lock (_lock)
                {
                    if (_findInstance == IntPtr.Zero) return sources;
                    uint count = 0;
                    IntPtr array = NDIlib.find_get_current_sources(_findInstance, ref count);
                    int size = Marshal.SizeOf(typeof(NDIlib.source_t));
                    for (int i = 0; i < count; i++)
                    {
                        NDIlib.source_t src = (NDIlib.source_t)Marshal.PtrToStructure(new IntPtr(array.ToInt64() + (long)i * size), typeof(NDIlib.source_t));
                        sources.Add(new Source(NDIlib.Utf8FromNative(src.p_ndi_name)));
                    }
                }
                return sources;
            }
        }

        public void Dispose()
        {
            lock (_lock)
            {
                if (_findInstance != IntPtr.Zero)
                {
                    NDIlib.find_destroy(_findInstance);
                    _findInstance = IntPtr.Zero;
                }
            }
        }
    }
}
