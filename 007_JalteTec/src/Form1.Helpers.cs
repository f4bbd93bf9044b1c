/*
 * Helper members for the main form. They fill the encoder summary labels and sync the audio gain
 * control to a chosen route, and they pass log messages onto the UI thread while dropping ffmpeg
 * progress lines. They also supply default addresses, ports and codec lists for each output kind,
 * and build WinForms controls in the dark styling. SetEncoderSummary raises
 * _updatingSummaryAudioGain only while it writes the gain control's value. AppendLog can be called
 * from any thread because it re-enters itself through BeginInvoke.
 */
using System.Drawing;
using System.Net.Sockets;
using System.Reflection;
using System.Windows.Forms;
using JalteTec.Models;
using JalteTec.Services;

namespace JalteTec;

public partial class Form1 : Form
{
    private void SetEncoderSummary(string routeName, string outputType, string mode, string target, string codec, string videoBitrate, string audio, string audioChannels, string phoneOverlay)
    {
        // A routeName of "-" leaves the bare title, so "Main" gives "Encoder Video Summary: Main".
        label3.Text = routeName == "-"
            ? "Encoder Video Summary"
            : "Encoder Video Summary: " + routeName;
        _summaryOutputTypeLabel.Text = outputType;
        _summaryModeLabel.Text = mode;
        _summaryTargetLabel.Text = target;
        _summaryCodecLabel.Text = codec;
        _summaryVideoBitrateLabel.Text = videoBitrate;
        _summaryPhoneOverlayLabel.Text = phoneOverlay;
        label9.Text = routeName == "-"
            ? "Encoder Audio Summary"
            : "Encoder Audio Summary: " + routeName;
        _summaryAudioLabel.Text = audio;
        _summaryAudioCHLabel.Text = audioChannels;

        if (_summaryAudioGainControl is not null)
        {
            // The flag is cleared in finally, so it cannot stay set if the value write throws.
            _updatingSummaryAudioGain = true;
            try
            {
                // Picks the route in this order: the selected one, then the first encoding one,
                // then the first enabled one, then any route. With no routes it is null and the
                // gain falls back to 0.
                var route = GetSelectedRoute()
                    ?? _routes.FirstOrDefault(IsRouteEncoding)
                    ?? _routes.FirstOrDefault(item => item.Enabled)
                    ?? _routes.FirstOrDefault();
                var gain = route?.AudioGainDb ?? 0d;
                // Clamps into the control's Minimum and Maximum before assignment, so a gain of 30
                // against a Maximum of 20 is shown as 20.
                _summaryAudioGainControl.Value = Math.Min(_summaryAudioGainControl.Maximum, Math.Max(_summaryAudioGainControl.Minimum, (decimal)gain));
            }
            finally
            {
                _updatingSummaryAudioGain = false;
            }
        }
    }

    private string GetSelectedSourceName()
    {
        // A null, empty or whitespace-only stored name all come back as "".
        if (!string.IsNullOrWhiteSpace(_selectedSourceName))
        {
            return _selectedSourceName;
        }

        return "";
    }

    /// <summary>
    /// Splits "Host (Source)" at the first '(' and the last ')', trimming both parts, so "PC1 (Cam
    /// 1)" gives "PC1" and "Cam 1". It fails when '(' is missing or first, when no ')' follows it,
    /// or when either trimmed part is empty. In that last case the outs keep the partial values.
    /// </summary>
    private static bool TrySplitNdiSourceName(string fullName, out string computerName, out string sourceName)
    {
        computerName = "";
        sourceName = "";
        var openIndex = fullName.IndexOf('(');
        var closeIndex = fullName.LastIndexOf(')');
        if (openIndex <= 0 || closeIndex <= openIndex)
        {
            return false;
        }

        computerName = fullName[..openIndex].Trim();
        sourceName = fullName[(openIndex + 1)..closeIndex].Trim();
        return computerName.Length > 0 && sourceName.Length > 0;
    }

    private void AppendLog(string message)
    {
        // Once shutdown has completed or the form is being disposed, messages are dropped.
        if (_shutdownComplete || IsDisposed || Disposing)
        {
            return;
        }

        // Background callers are queued onto the UI thread without waiting. A BeginInvoke that
        // fails during teardown is swallowed.
        if (InvokeRequired)
        {
            try
            {
                BeginInvoke(() => AppendLog(message));
            }
            catch
            {
                // Shutdown can race with background route logging; safe to ignore late messages.
            }
            return;
        }

        // Only lines containing both "frame=" and "fps=" count as progress and are skipped. The
        // check runs on the UI thread after marshalling.
        if (IsFfmpegProgressLine(message))
        {
            return;
        }

        _logTextBox.AppendText(message + Environment.NewLine);
    }

    private static bool IsFfmpegProgressLine(string message)
    {
        return message.Contains("frame=", StringComparison.Ordinal)
            && message.Contains("fps=", StringComparison.Ordinal);
    }

    private static string DefaultAddress(OutputKind kind)
    {
        // The File kind returns a path instead of an address. Unlisted kinds fall back to
        // loopback.
        return kind switch
        {
            OutputKind.Srt => "0.0.0.0",
            OutputKind.Udp => "239.10.10.10",
            OutputKind.Rtmp => "127.0.0.1",
            OutputKind.File => DefaultFilePath(),
            _ => "127.0.0.1"
        };
    }

    private static string DefaultFilePath()
    {
        var videos = Environment.GetFolderPath(Environment.SpecialFolder.MyVideos);
        // If the Videos folder resolves empty, Documents is used instead. The folder is not
        // created here.
        if (string.IsNullOrWhiteSpace(videos))
        {
            videos = Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments);
        }

        return Path.Combine(videos, "QUARILIX SRT", "output.ts");
    }

    private static int DefaultPort(OutputKind kind)
    {
        // File and any unlisted kind get port 0.
        return kind switch
        {
            OutputKind.Srt => 9000,
            OutputKind.Udp => 5000,
            OutputKind.Rtmp => 1935,
            _ => 0
        };
    }

    private static string[] VideoCodecs()
    {
        return ["h264_nvenc", "libx264", "hevc_nvenc", "libx265"];
    }

    private static string[] AudioCodecs()
    {
        return ["aac", "mp2", "ac3", "libmp3lame"];
    }

    private static string[] OutputStandards()
    {
        return OutputStandard.Labels;
    }

    private static GroupBox CreateGroup(string title)
    {
        return new GroupBox { Text = title, Dock = DockStyle.Fill, ForeColor = Color.White, Padding = new Padding(10) };
    }

    private void ApplyBranding()
    {
        // The icon is loaded from beside the executable only if the file exists. Otherwise the
        // current icon stays.
        var iconPath = Path.Combine(AppContext.BaseDirectory, "QUARILIX-S.ico");
        BackColor = Color.FromArgb(35, 35, 35);
        BackgroundImage = null;
        BackgroundImageLayout = ImageLayout.None;
        if (File.Exists(iconPath))
        {
            Icon = new Icon(iconPath);
        }
    }

    private void ApplyNdiSourcePickerFrame()
    {
        BrineTra.QUARILIXMessageDialog.ApplyPopupFrame(_ndiSourcePickerPanel, ndiPickerTitleLabel, _closeNdiSourcePickerButton);
        _ndiSourcePickerPanel.BackColor = Color.FromArgb(28, 28, 30);
        _ndiSourcesCountLabel.ForeColor = BrineTra.QUARILIXTheme.TextSecondary;
        _ndiSourcesTree.BackColor = BrineTra.QUARILIXTheme.ControlCharcoal;
        _ndiSourcesTree.ForeColor = BrineTra.QUARILIXTheme.TextPrimary;
        _refreshNdiSourcesButton.BackColor = BrineTra.QUARILIXTheme.ButtonBase;
        _refreshNdiSourcesButton.ForeColor = BrineTra.QUARILIXTheme.TextPrimary;
    }

    private static Label CreateLabel(string text)
    {
        return new Label
        {
            Text = text,
            Dock = DockStyle.Fill,
            TextAlign = ContentAlignment.MiddleLeft,
            ForeColor = Color.FromArgb(218, 222, 228)
        };
    }

    private static Button CreateButton(string text)
    {
        return new Button
        {
            Text = text,
            Height = 30,
            Width = 88,
            FlatStyle = FlatStyle.Flat,
            BackColor = Color.FromArgb(55, 64, 74),
            ForeColor = Color.White,
            Margin = new Padding(4)
        };
    }

    private static TextBox CreateTextArea()
    {
        return new TextBox
        {
            Dock = DockStyle.Fill,
            Multiline = true,
            ScrollBars = ScrollBars.Both,
            WordWrap = false,
            ReadOnly = true,
            BackColor = Color.FromArgb(17, 19, 22),
            ForeColor = Color.FromArgb(229, 234, 240),
            BorderStyle = BorderStyle.FixedSingle,
            Font = new Font("Consolas", 9F)
        };
    }

    private static void EnableDoubleBuffering(DataGridView grid)
    {
        // DoubleBuffered is not public on DataGridView, so it is set through reflection with
        // NonPublic binding.
        typeof(DataGridView).InvokeMember(
            "DoubleBuffered",
            BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.SetProperty,
            null,
            grid,
            [true]);
    }

    private void _ndiPreview_Load(object sender, EventArgs e)
    {
    }

    private void Form1_Load(object sender, EventArgs e)
    {
    }

    protected override void Dispose(bool disposing)
    {
        // The designer components container is released only on an explicit dispose, and the base
        // dispose always runs afterward.
        if (disposing && components != null)
        {
            components.Dispose();
        }

        base.Dispose(disposing);
    }
}
