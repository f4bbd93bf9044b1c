/*
 * Builds and shows a borderless, top-most modal window of setup instructions in styled rich text.
 * Show gets a fresh form from CreateDialog on each call and disposes it when the modal loop
 * returns. CreateDialog positions fixed controls using values derived from the client size and
 * padding, then fills the read-only text box through BuildInstructionText. That method writes the
 * content as styled pieces through small helpers, all of which go through Append, which depends on
 * the caret being at the end of the text.
 */
using System.Drawing;
using System.Windows.Forms;
using BrineTra;

namespace JalteTec;

public static class InstructionsDialog
{
    public static void Show(IWin32Window? owner)
    {
        // The using declaration disposes the form and its controls after ShowDialog returns, so
        // every call builds a new dialog; with an owner, CenterParent centers it on that window.
        using var dialog = CreateDialog();
        if (owner != null)
            dialog.ShowDialog(owner);
        else
            dialog.ShowDialog();
    }

    /// <summary>
    /// Plain-text copy with "\n" breaks, kept separate from the rich text in BuildInstructionText,
    /// so a wording change in one does not reach the other.
    /// </summary>
    public static string GetInstructions()
    {
        return
            "QUARILIX SRT - Quick Setup\n\n" +
            "What This App Does\n\n" +
            "QUARILIX SRT takes one Master NDI Source and sends it to one or more output routes.\n\n" +
            "Every enabled SRT, UDP, RTMP, or file output uses that same Master source.\n\n\n" +
            "1. Choose the Master NDI Source\n\n" +
            "Click the blue gear near the preview.\n\n" +
            "Choose the incoming NDI feed from the picker.\n\n" +
            "The selected source will:\n" +
            "- appear under the preview\n" +
            "- load into the preview window\n" +
            "- become the input for every output route\n\n\n" +
            "2. Confirm FFmpeg\n\n" +
            "The FFmpeg field can usually stay as ffmpeg if FFmpeg is in the Windows PATH.\n\n" +
            "If not, use the full path to ffmpeg.exe.\n\n" +
            "Example:\n" +
            @"C:\ffmpeg\bin\ffmpeg.exe" + "\n\n\n" +
            "3. Add or edit output routes\n\n" +
            "Use + SRT, + UDP, + RTMP, or + File to create outputs.\n\n" +
            "Edit the route IP / host / file, mode, port, codec, bitrate, audio bitrate, and latency in the route grid.\n\n\n" +
            "4. SRT mode basics\n\n" +
            "Caller:\n" +
            "QUARILIX SRT connects out to a receiver that is already listening.\n\n" +
            "Listener:\n" +
            "QUARILIX SRT waits for a caller to connect.\n\n" +
            "If mode is Caller and the receiver is not listening, FFmpeg will retry or exit with an I/O error.\n\n\n" +
            "5. Start and stop streaming\n\n" +
            "Enable the routes you want in the grid.\n\n" +
            "Click Start.\n\n" +
            "Use Stop or Restart when needed.\n\n\n" +
            "Notes\n\n" +
            "The encoder receives NDI inside QUARILIX SRT, then pipes raw video and embedded audio into FFmpeg.\n\n" +
            "This avoids requiring FFmpeg to include libndi_newtek input support.";
    }

    private static Form CreateDialog()
    {
        // With no border there is no title bar or close box, so the OK button and the accept
        // button are the closing paths set up here; TopMost keeps it above other windows.
        var dialog = new Form
        {
            Text = "QUARILIX SRT Instructions",
            FormBorderStyle = FormBorderStyle.None,
            StartPosition = FormStartPosition.CenterParent,
            ShowInTaskbar = false,
            TopMost = true,
            BackColor = Color.FromArgb(28, 28, 30),
            ForeColor = QUARILIXTheme.TextPrimary,
            ClientSize = new Size(840, 660),
            MinimumSize = new Size(760, 560)
        };

        var accent = new Panel
        {
            Dock = DockStyle.Top,
            Height = 4,
            BackColor = QUARILIXTheme.BrandBlue
        };
        dialog.Controls.Add(accent);

        var root = new Panel
        {
            Dock = DockStyle.Fill,
            BackColor = Color.FromArgb(28, 28, 30),
            Padding = new Padding(24, 18, 24, 20)
        };
        dialog.Controls.Add(root);

        // With the 840 x 660 client size this gives 840 - 24 - 24 = 792 wide and 660 - 18 - 20 =
        // 622 high; the fixed sizes and positions below are computed once from these two values.
        var contentWidth = dialog.ClientSize.Width - root.Padding.Left - root.Padding.Right;
        var contentHeight = dialog.ClientSize.Height - root.Padding.Top - root.Padding.Bottom;

        var title = new Label
        {
            Text = "QUARILIX SRT Instructions",
            Font = new Font("Segoe UI", 14f, FontStyle.Bold),
            ForeColor = Color.White,
            Location = new Point(0, 0),
            Size = new Size(contentWidth, 32),
            TextAlign = ContentAlignment.MiddleLeft
        };
        root.Controls.Add(title);

        var subtitle = new Label
        {
            Text = "Quick setup notes for selecting NDI, configuring outputs, and starting routes.",
            Font = new Font("Segoe UI", 9.5f),
            ForeColor = QUARILIXTheme.TextSecondary,
            Location = new Point(0, 34),
            Size = new Size(contentWidth, 24),
            TextAlign = ContentAlignment.MiddleLeft
        };
        root.Controls.Add(subtitle);

        // Starts at y = 72, below the title (0–32) and subtitle (34–58), and is 622 - 136 = 486
        // high, so it ends at 558 and stays clear of the OK button at y = 590; the four-side
        // anchor stretches it if the dialog is resized.
        var instructionPanel = new Panel
        {
            Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right | AnchorStyles.Bottom,
            BackColor = Color.FromArgb(17, 19, 22),
            BorderStyle = BorderStyle.FixedSingle,
            Location = new Point(22, 72),
            Size = new Size(contentWidth, contentHeight - 136),
            Padding = new Padding(18, 14, 18, 14)
        };
        root.Controls.Add(instructionPanel);

        var box = new RichTextBox
        {
            Dock = DockStyle.Fill,
            BackColor = Color.FromArgb(17, 19, 22),
            BorderStyle = BorderStyle.None,
            ForeColor = QUARILIXTheme.TextPrimary,
            ReadOnly = true,
            DetectUrls = false,
            WordWrap = true,
            ScrollBars = RichTextBoxScrollBars.Vertical
        };
        instructionPanel.Controls.Add(box);

        // Runs after the box is created and added; it clears the box first, so a second call
        // rebuilds the text instead of duplicating it.
        BuildInstructionText(box);

        var ok = new Button
        {
            Text = "OK",
            Anchor = AnchorStyles.Bottom | AnchorStyles.Right,
            Size = new Size(100, 32),
            Location = new Point(contentWidth - 75, contentHeight - 32),
            FlatStyle = FlatStyle.Flat,
            BackColor = QUARILIXTheme.BrandBlue,
            ForeColor = Color.Black,
            Font = QUARILIXTheme.ButtonFont
        };
        ok.FlatAppearance.BorderSize = 1;
        ok.FlatAppearance.BorderColor = QUARILIXTheme.BrandBlue;
        ok.FlatAppearance.MouseOverBackColor = Color.FromArgb(84, 178, 248);
        ok.FlatAppearance.MouseDownBackColor = Color.FromArgb(37, 122, 186);
        ok.Click += (_, _) => dialog.Close();
        root.Controls.Add(ok);

        // Makes OK the form's accept button, which Enter activates when the focused control does
        // not consume that key.
        dialog.AcceptButton = ok;
        return dialog;
    }

    private static void BuildInstructionText(RichTextBox box)
    {
        box.Clear();

        // Each helper appends at the current end of the text, so the calls below produce the
        // content top to bottom in exactly this order.
        AppendTitle(box, "QUARILIX SRT - Quick Setup");
        AppendBody(box, "QUARILIX SRT takes one Master NDI Source and sends it to one or more output routes. Every enabled SRT, UDP, RTMP, or file output uses that same Master source.");

        AppendSection(box, "1. Choose The Master NDI Source");
        AppendBody(box, "Click the blue gear near the preview, then choose the incoming NDI feed from the picker.");
        AppendBullet(box, "The selected source appears under the preview.");
        AppendBullet(box, "It loads into the preview window.");
        AppendBullet(box, "It becomes the input for every output route.");

        AppendSection(box, "2. Confirm FFmpeg");
        AppendBody(box, "The FFmpeg field can usually stay as ffmpeg when FFmpeg is in the Windows PATH.");
        AppendCode(box, @"C:\ffmpeg\bin\ffmpeg.exe");

        AppendSection(box, "3. Add Or Edit Output Routes");
        AppendBody(box, "Use + SRT, + UDP, + RTMP, or + File to create outputs. Edit IP / host / file, mode, port, codec, bitrate, audio bitrate, and latency in the route grid.");

        AppendSection(box, "4. SRT Mode Basics");
        AppendKeyValue(box, "Caller", "QUARILIX SRT connects out to a receiver that is already listening.");
        AppendKeyValue(box, "Listener", "QUARILIX SRT waits for a caller to connect.");
        AppendBody(box, "If mode is Caller and the receiver is not listening, FFmpeg will retry or exit with an I/O error.");

        AppendSection(box, "5. Start And Stop Streaming");
        AppendBullet(box, "Enable the routes you want in the grid.");
        AppendBullet(box, "Click Start.");
        AppendBullet(box, "Use Stop or Restart when needed.");

        AppendSection(box, "Notes");
        AppendBody(box, "The encoder receives NDI inside QUARILIX SRT, then pipes raw video and embedded audio into FFmpeg. This avoids requiring FFmpeg to include libndi_newtek input support.");

        // AppendText leaves the caret and view at the end; moving the caret to 0 and scrolling
        // makes the dialog open at the title.
        box.SelectionStart = 0;
        box.ScrollToCaret();
    }

    private static void AppendTitle(RichTextBox box, string text)
    {
        Append(box, text + Environment.NewLine, new Font("Segoe UI", 16f, FontStyle.Bold), QUARILIXTheme.BrandBlue);
        AppendSpacer(box);
    }

    private static void AppendSection(RichTextBox box, string text)
    {
        // The spacer comes before the heading, unlike AppendTitle which adds it after, so every
        // section is parted from the preceding text by one short blank line.
        AppendSpacer(box);
        Append(box, text + Environment.NewLine, new Font("Segoe UI", 11.5f, FontStyle.Bold), Color.White);
    }

    private static void AppendBody(RichTextBox box, string text)
    {
        Append(box, text + Environment.NewLine, new Font("Segoe UI", 10f), QUARILIXTheme.TextPrimary);
    }

    private static void AppendBullet(RichTextBox box, string text)
    {
        Append(box, "- " + text + Environment.NewLine, new Font("Segoe UI", 10f), QUARILIXTheme.TextPrimary);
    }

    private static void AppendKeyValue(RichTextBox box, string key, string value)
    {
        // Only the value carries the line break, so the bold blue "Caller: " is followed on the
        // same line by plain text.
        Append(box, key + ": ", new Font("Segoe UI", 10f, FontStyle.Bold), QUARILIXTheme.BrandBlue);
        Append(box, value + Environment.NewLine, new Font("Segoe UI", 10f), QUARILIXTheme.TextPrimary);
    }

    private static void AppendCode(RichTextBox box, string text)
    {
        Append(box, text + Environment.NewLine, new Font("Consolas", 10f, FontStyle.Bold), Color.White);
    }

    private static void AppendSpacer(RichTextBox box, int lines = 1)
    {
        // Each spacer is a bare newline in a 5-point font, giving a gap shorter than a 10-point
        // body line; a count of zero or less appends nothing.
        for (var i = 0; i < lines; i++)
            Append(box, Environment.NewLine, new Font("Segoe UI", 5f), QUARILIXTheme.TextPrimary);
    }

    private static void Append(RichTextBox box, string text, Font font, Color color)
    {
        // Font and color are set on the empty selection at the end of the text, so the appended
        // run takes this style; appends must not be mixed with caret moves, which is why
        // BuildInstructionText resets the caret only after the last one.
        box.SelectionFont = font;
        box.SelectionColor = color;
        box.AppendText(text);
    }
}
