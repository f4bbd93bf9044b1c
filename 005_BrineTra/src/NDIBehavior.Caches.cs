/*
 * Caches rendered text bitmaps and manages one NDI output: a bitmap, a drawing surface and a
 * native sender. The two cache classes store the inputs last used to render a bitmap, so a caller
 * can check IsValid before drawing again and hand a new bitmap to Update when the check fails.
 * NdiOutputContext creates its drawing buffers and its sender lazily through EnsureBuffers and
 * EnsureSender. DestroySender and Dispose tear them down again, zeroing each handle or reference
 * so that repeated calls do nothing.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.Net.Http.Headers;
using System.Runtime.CompilerServices;
using System.Security.Authentication;
using System.Windows.Forms;

namespace BrineTra
{
    public partial class NDIBehavior
    {
        /// <summary>
        /// Same parameter shape as Control.Invalidate(Rectangle, bool), so a handler can forward a
        /// request straight to a control.
        /// </summary>
        public delegate void InvalidateRequestHandler(Rectangle rect, bool invalidateChildren);

        /// <summary>
        /// Holds one rendered description bitmap plus every input that produced it. The cache owns
        /// the bitmap: Update and Dispose both dispose the bitmap it holds.
        /// </summary>
        private class CachedDescription : IDisposable
        {
            private string _lastDesc;
            private List<RichTextSegment> _lastSegments;
            private int _lastWidth;
            private float _lastLCM;
            private float _lastSize;
            private string _lastColorSignature;

            public Bitmap Bitmap { get; private set; }
            public SizeF Size { get; private set; }

            public void Dispose()
            {
                Bitmap?.Dispose();
                Bitmap = null;
            }

            /// <summary>
            /// A hit needs a bitmap and equal inputs. Font size and LCM count as equal within 0.01,
            /// so 12.004 matches a cached 12.0 but 12.02 does not. Strings compare by value, and a
            /// null colour signature matches only a stored null.
            /// </summary>
            public bool IsValid(string desc, List<RichTextSegment> segments, int width, float fontSize, float lcm, string colorSignature)
            {
                if (Bitmap == null) return false;
                if (desc != _lastDesc) return false;
                if (width != _lastWidth) return false;
                if (Math.Abs(fontSize - _lastSize) > 0.01f) return false;
                if (Math.Abs(lcm - _lastLCM) > 0.01f) return false;
                if (colorSignature != _lastColorSignature) return false;
                // Segments compare by reference, not by content, so a new list with identical
                // segments still forces a re-render.
                if (!object.ReferenceEquals(segments, _lastSegments)) return false;
                return true;
            }

            /// <summary>
            /// Disposes the old bitmap before taking the new one, so a caller must not pass the
            /// bitmap already held here.
            /// </summary>
            public void Update(Bitmap bmp, SizeF size, string desc, List<RichTextSegment> segments, int width, float fontSize, float lcm, string colorSignature)
            {
                Bitmap?.Dispose();
                Bitmap = bmp;
                Size = size;
                _lastDesc = desc;
                _lastSegments = segments;
                _lastWidth = width;
                _lastSize = fontSize;
                _lastLCM = lcm;
                _lastColorSignature = colorSignature;
            }
        }

        /// <summary>
        /// Same caching scheme as CachedDescription, for plain text with a single colour string and
        /// no segment list.
        /// </summary>
        private class CachedTextBlock : IDisposable
        {
            private string _lastText;
            private float _lastSize;
            private int _lastWidth;
            private float _lastLCM;
            private string _lastColor;

            public Bitmap Bitmap { get; private set; }
            public SizeF Size { get; private set; }

            public void Dispose()
            {
                Bitmap?.Dispose();
                Bitmap = null;
            }

            public bool IsValid(string text, float fontSize, int width, float lcm, string color)
            {
                if (Bitmap == null) return false;
                if (text != _lastText) return false;
                if (width != _lastWidth) return false;
                if (Math.Abs(fontSize - _lastSize) > 0.01f) return false;
                if (Math.Abs(lcm - _lastLCM) > 0.01f) return false;
                if (color != _lastColor) return false;
                return true;
            }

            public void Update(Bitmap bmp, SizeF size, string text, float fontSize, int width, float lcm, string color)
            {
                Bitmap?.Dispose();
                Bitmap = bmp;
                Size = size;
                _lastText = text;
                _lastSize = fontSize;
                _lastWidth = width;
                _lastLCM = lcm;
                _lastColor = color;
            }
        }

        private sealed partial class NdiOutputContext : IDisposable
        {
            /// <summary>
            /// Zeroing the handle makes a second call, or a later Dispose, skip send_destroy.
            /// </summary>
            public void DestroySender()
            {
                if (SenderHandle != IntPtr.Zero)
                {
                    NDIlib.send_destroy(SenderHandle);
                    SenderHandle = IntPtr.Zero;
                    Console.WriteLine("[NDIBehavior] " + SourceName + " sender stopped.");
                }
            }

            /// <summary>
            /// Once both the bitmap and the graphics exist they are reused as they are; nothing
            /// here compares them to Width or Height. Premultiplied ARGB is the pixel format the
            /// bitmap is created with.
            /// </summary>
            private void EnsureBuffers()
            {
                if (Bitmap != null && Graphics != null)
                {
                    return;
                }

                Bitmap = new Bitmap(Width, Height, PixelFormat.Format32bppPArgb);
                Graphics = Graphics.FromImage(Bitmap);
                Graphics.SmoothingMode = SmoothingMode.HighQuality;
                Graphics.TextRenderingHint = System.Drawing.Text.TextRenderingHint.ClearTypeGridFit;
            }

            /// <summary>
            /// Returns true at once if a sender exists. Otherwise it initialises the NDI runtime
            /// and then creates a sender named SourceName, logging and returning false when either
            /// step fails.
            /// </summary>
            private bool EnsureSender()
            {
                if (SenderHandle != IntPtr.Zero)
                {
                    return true;
                }

                if (!NDIlib.initialize())
                {
                    Console.WriteLine("[NDIBehavior] NDI runtime failed to initialize.");
                    return false;
                }

                IntPtr nameHandle = IntPtr.Zero;
                try
                {
                    nameHandle = NDIlib.StringToNative(SourceName);
                    NDIlib.send_create_t settings = default(NDIlib.send_create_t);
                    settings.p_ndi_name = nameHandle;
                    settings.p_groups = IntPtr.Zero;
                    // With clocking off, the NDI send calls are not paced by the library, so the
                    // caller sets the frame rate.
                    settings.clock_video = false;
                    settings.clock_audio = false;
                    SenderHandle = NDIlib.send_create_v3(ref settings);
                }
                finally
                {
                    // The name buffer is freed on every path once send_create_v3 returns; a null
                    // or empty SourceName yields a zero pointer and nothing to free.
                    if (nameHandle != IntPtr.Zero)
                    {
                        NDIlib.FreeNativeString(nameHandle);
                    }
                }

                if (SenderHandle == IntPtr.Zero)
                {
                    Console.WriteLine("[NDIBehavior] Failed to create " + SourceName + " sender.");
                    return false;
                }

                Console.WriteLine("[NDIBehavior] " + SourceName + " sender created.");
                return true;
            }

            /// <summary>
            /// The graphics draws onto the bitmap, so it is disposed first.
            /// </summary>
            public void Dispose()
            {
                DestroySender();

                Graphics?.Dispose();
                Graphics = null;

                Bitmap?.Dispose();
                Bitmap = null;
            }
        }
    }
}
