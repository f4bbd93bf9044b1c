/*
 * Runs the application shutdown sequence, places the main window and its dialogs, and handles the
 * encoder summary, single-route start and stop, the phone overlay editor and throttled route,
 * snapshot and audio meter refreshes. ShutdownApplicationAsync reports each step on a label that
 * CreateShutdownDialog hands back through an out parameter. CompleteApplicationShutdown ends in
 * ForceProcessExit, and StartForceExitWatchdog schedules the same exit after 12 seconds. The phone
 * overlay handlers copy values between the selected EncoderRoute and the editor controls. While
 * they set controls themselves, they raise _updatingPhoneOverlayControls so the matching change
 * handlers return early. Audio peaks are gathered under _audioMeterSync by
 * HandleAudioLevelReceived and are read and reset by UpdateAudioMeters.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using JalteTec.Models;
using JalteTec.Services;
using JalteTec;
using BrineTra;
using System.Data;
using System.Diagnostics;
using System;
using System.Linq;
using System.Threading.Tasks;

namespace JalteTec;

public partial class Form1 : Form
{
    /// <summary>
    /// Steps run in a fixed order: save settings, stop routes, release the NDI preview, reset the
    /// buttons and views. Before each step the label text is set and Refresh is called so it
    /// repaints at once. ConfigureAwait(true) resumes each continuation on the UI thread, which the
    /// control updates need, and the short delays keep each status readable.
    /// </summary>
    private async Task ShutdownApplicationAsync(Label statusLabel)
    {
        // Disabling the form also disables its child controls, so no input reaches them during
        // shutdown.
        Enabled = false;

        statusLabel.Text = "Saving encoder settings...";
        statusLabel.Refresh();
        // Both timers are stopped before SaveSettings so their ticks do not run during the rest of
        // the shutdown.
        _audioMeterTimer.Stop();
        _settingsSaveTimer.Stop();
        SaveSettings();
        await Task.Delay(150).ConfigureAwait(true);

        statusLabel.Text = "Stopping SRT/UDP/RTMP routes...";
        statusLabel.Refresh();
        AppendLog("Application shutdown requested. Stopping active routes.");

        // StopAll runs on the thread pool so the UI thread stays responsive. If the 5 second delay
        // wins the WhenAny, only a log line is written and shutdown goes on. The stop task is not
        // cancelled and may keep running.
        var stopRoutesTask = Task.Run(() => _routerEngine.StopAll());
        if (await Task.WhenAny(stopRoutesTask, Task.Delay(TimeSpan.FromSeconds(5))).ConfigureAwait(true) != stopRoutesTask)
        {
            AppendLog("Route shutdown timed out. Forcing application exit.");
        }
        await Task.Delay(150).ConfigureAwait(true);

        statusLabel.Text = "Closing NDI preview receiver...";
        statusLabel.Refresh();
        // A failure while clearing the preview source is swallowed so the remaining steps still
        // run.
        try
        {
            _ndiPreview.ClearBackgroundSource();
        }
        catch
        {
        }

        // The buttons return to the idle state and the grid and cards are repainted to show the
        // stopped routes.
        _startButton.Enabled = true;
        _stopButton.Enabled = false;
        UpdateEncoderStatusBadge();
        _routesGrid.Refresh();
        RefreshAllRouteCards();
        await Task.Delay(150).ConfigureAwait(true);

        statusLabel.Text = "Shutdown complete.";
        statusLabel.Refresh();
        AppendLog("Shutdown complete.");
        await Task.Delay(250).ConfigureAwait(true);
    }

    /// <summary>
    /// The flags are set first, then timers and the preview are disposed and the picker is closed.
    /// The form is then closed and exit is requested, and ForceProcessExit runs last in any case.
    /// </summary>
    private void CompleteApplicationShutdown()
    {
        _shutdownComplete = true;
        _shutdownInProgress = false;
        DisposeShutdownResources();

        try
        {
            CloseNdiSourcePicker(true);
        }
        catch
        {
            // The forced process exit below is the final guarantee.
        }

        try
        {
            Enabled = true;
            Hide();
            // Unsubscribing Form1_FormClosing first means the Close call below runs without that
            // handler.
            FormClosing -= Form1_FormClosing;
            Close();
            Application.Exit();
            Application.ExitThread();
        }
        finally
        {
            // Because this runs in finally, the process is ended even if Close or Application.Exit
            // throws.
            ForceProcessExit();
        }
    }

    /// <summary>
    /// Each call has its own try block, so one failing Stop or Dispose does not skip the ones after
    /// it.
    /// </summary>
    private void DisposeShutdownResources()
    {
        try { _audioMeterTimer.Stop(); } catch { }
        try { _audioMeterTimer.Dispose(); } catch { }
        try { _settingsSaveTimer.Stop(); } catch { }
        try { _settingsSaveTimer.Dispose(); } catch { }
        try { _ndiPreview.Dispose(); } catch { }
    }

    /// <summary>
    /// _forceExitStarted makes later calls return at once, so only one watchdog task is started.
    /// The task waits 12 seconds and then ends the process whether or not normal shutdown has
    /// finished.
    /// </summary>
    private void StartForceExitWatchdog()
    {
        if (_forceExitStarted)
        {
            return;
        }

        _forceExitStarted = true;
        _ = Task.Run(async () =>
        {
            try
            {
                await Task.Delay(TimeSpan.FromSeconds(12)).ConfigureAwait(false);
            }
            catch
            {
            }

            // An exception from the delay is swallowed above, so this exit still runs.
            ForceProcessExit();
        });
    }

    /// <summary>
    /// Environment.Exit normally does not return. Process.Kill is only reached if Exit throws.
    /// entireProcessTree: true also ends the child processes that this process started.
    /// </summary>
    private static void ForceProcessExit()
    {
        try
        {
            Environment.Exit(0);
        }
        catch
        {
            // If CLR/native cleanup is stuck, the process kill below is the final guarantee.
        }

        try
        {
            using var process = Process.GetCurrentProcess();
            process.Kill(entireProcessTree: true);
        }
        catch
        {
            // The application is already shutting down.
        }
    }

    /// <summary>
    /// Centers the dialog in the working area of the screen showing this form. Integer division is
    /// used. For example, an area of 1920x1040 at (0,0) and a 430x170 dialog give the location
    /// (745, 435).
    /// </summary>
    private void CenterDialogOnCurrentScreen(Form dialog)
    {
        Rectangle area = Screen.FromControl(this).WorkingArea;
        dialog.StartPosition = FormStartPosition.Manual;
        dialog.Location = new Point(
            area.Left + ((area.Width - dialog.Width) / 2),
            area.Top + ((area.Height - dialog.Height) / 2));
    }

    /// <summary>
    /// Builds a borderless, topmost dialog that is not shown in the taskbar. It holds a top accent
    /// bar, a title, a status line, a marquee bar and a detail line. The status label comes back
    /// through statusLabel so the shutdown steps can update it. The caller owns the returned form.
    /// </summary>
    private static Form CreateShutdownDialog(out Label statusLabel)
    {
        var dialog = new Form
        {
            Text = "QUARILIX SRT Shutdown",
            FormBorderStyle = FormBorderStyle.None,
            StartPosition = FormStartPosition.Manual,
            ShowInTaskbar = false,
            TopMost = true,
            ClientSize = new Size(430, 170),
            BackColor = Color.FromArgb(28, 28, 30),
            ForeColor = Color.White
        };

        var accent = new Panel
        {
            Dock = DockStyle.Top,
            Height = 4,
            BackColor = QUARILIXTheme.BrandBlue
        };
        dialog.Controls.Add(accent);

        var title = new Label
        {
            Text = "Shutting Down QUARILIX SRT",
            Font = new Font("Segoe UI", 13F, FontStyle.Bold),
            ForeColor = Color.White,
            Location = new Point(24, 20),
            Size = new Size(360, 30)
        };
        dialog.Controls.Add(title);

        statusLabel = new Label
        {
            Text = "Preparing encoder shutdown...",
            Font = new Font("Segoe UI", 10F),
            ForeColor = QUARILIXTheme.TextPrimary,
            Location = new Point(24, 62),
            Size = new Size(380, 28)
        };
        dialog.Controls.Add(statusLabel);

        var progress = new QUARILIXMarqueeProgressBar
        {
            Location = new Point(24, 106),
            Size = new Size(382, 18)
        };
        dialog.Controls.Add(progress);

        var detail = new Label
        {
            Text = "Please wait while FFmpeg, NDI, and audio pipes are released.",
            Font = new Font("Segoe UI", 8.5F),
            ForeColor = QUARILIXTheme.TextSecondary,
            Location = new Point(24, 134),
            Size = new Size(382, 22)
        };
        dialog.Controls.Add(detail);

        return dialog;
    }
    /// <summary>
    /// Uses the screen under the mouse cursor. Bounds is set to that screen's working area before
    /// maximizing, so the maximized window opens on that screen.
    /// </summary>
    private void PlaceOnLaunchScreen()
    {
        StartPosition = FormStartPosition.Manual;
        var screen = Screen.FromPoint(Cursor.Position);
        Bounds = screen.WorkingArea;
        WindowState = FormWindowState.Maximized;
    }

        private void BuildEncoderSummaryPanel()
    {
        // The preview text box is hidden, but its Text is still read by ShowCommandPreviewDialog.
        _previewTextBox.Visible = false;
        _advancedCommandButton.Click += (_, _) => ShowCommandPreviewDialog();
        _showEncoderLogButton.Click += (_, _) => ShowEncoderLogDialog();
    }

    /// <summary>
    /// The control is created only once. A second call returns because the field is already set.
    /// </summary>
    private void AddSummaryAudioGainControl()
    {
        if (_summaryAudioGainControl is not null)
        {
            return;
        }

        var label = new Label
        {
            Text = "Gain dB:",
            Font = new Font("Segoe UI", 8.5F),
            ForeColor = Color.FromArgb(150, 154, 160),
            Location = new Point(12, 69),
            Size = new Size(64, 22),
            TextAlign = ContentAlignment.MiddleLeft
        };

        // Allows -30 to +30 dB with one decimal place and steps of 1 dB, starting at 0.
        _summaryAudioGainControl = new NumericUpDown
        {
            DecimalPlaces = 1,
            Increment = 1,
            Minimum = -30,
            Maximum = 30,
            Value = 0,
            Location = new Point(80, 68),
            Size = new Size(72, 24),
            BackColor = Color.FromArgb(31, 34, 38),
            ForeColor = Color.White,
            BorderStyle = BorderStyle.FixedSingle
        };
        _summaryAudioGainControl.ValueChanged += (_, _) => ApplySummaryAudioGainToSelectedRoute();

        panel5.Controls.Add(label);
        panel5.Controls.Add(_summaryAudioGainControl);
        // BringToFront puts the new control above any overlapping controls already in panel5.
        _summaryAudioGainControl.BringToFront();
    }

    /// <summary>
    /// Returns without writing while _updatingSummaryAudioGain is set, so setting the control from
    /// code does not change the route. The decimal value is stored as double on the selected route.
    /// After that the grid and command preview are refreshed and a settings save is queued.
    /// </summary>
    private void ApplySummaryAudioGainToSelectedRoute()
    {
        if (_updatingSummaryAudioGain || _summaryAudioGainControl is null)
        {
            return;
        }

        var route = GetSelectedRoute();
        if (route is null)
        {
            return;
        }

        route.AudioGainDb = (double)_summaryAudioGainControl.Value;
        _routesGrid.Refresh();
        RefreshCommandPreview();
        QueueSettingsSave();
    }

    
    /// <summary>
    /// Acts only on the Enabled column of a data-bound EncoderRoute row. Negative indices, such as
    /// header cells, are ignored. Checking the box starts that route and clearing it stops it.
    /// </summary>
    private void HandleRoutesGridCellValueChanged(DataGridViewCellEventArgs e)
    {
        if (e.RowIndex < 0 || e.ColumnIndex < 0)
        {
            return;
        }

        if (_routesGrid.Rows[e.RowIndex].DataBoundItem is not EncoderRoute route)
        {
            return;
        }

        if (!string.Equals(_routesGrid.Columns[e.ColumnIndex].DataPropertyName, "Enabled", StringComparison.Ordinal))
        {
            return;
        }

        if (route.Enabled)
        {
            StartSingleRoute(route, requireActiveEngine: true);
        }
        else
        {
            StopSingleRoute(route);
        }
    }

    /// <summary>
    /// With requireActiveEngine true, nothing starts while the engine is idle, so toggling Enabled
    /// then only changes the flag. Send routes need an input source from ResolveRouteInputSource,
    /// otherwise the start is logged as skipped.
    /// </summary>
    private void StartSingleRoute(EncoderRoute route, bool requireActiveEngine = true)
    {
        if (requireActiveEngine && !_routerEngine.IsRunning)
        {
            return;
        }

        if (route.Direction == RouteDirection.Send && string.IsNullOrWhiteSpace(ResolveRouteInputSource(route)))
        {
            AppendLog($"{route.Name}: Start skipped. Assign a route NDI source or select a master NDI source first.");
            return;
        }

        // The path is read from the text box before every start, so the latest edit is used.
        _routerEngine.FfmpegPath = _ffmpegPathTextBox.Text.Trim();
        _routerEngine.StartRoute(GetSelectedSourceName(), route);
        _startButton.Enabled = false;
        _stopButton.Enabled = true;
        UpdateEncoderStatusBadge();
        _routesGrid.Refresh();
        UpdateRouteCard(route);
        UpdateHealthStrip(route);
    }

    /// <summary>
    /// Stops the route synchronously on the UI thread. Start and Stop are reset to idle only when
    /// the engine reports that nothing is still running.
    /// </summary>
    private void StopSingleRoute(EncoderRoute route)
    {
        _routerEngine.StopRoute(route);

        if (!_routerEngine.IsRunning)
        {
            _startButton.Enabled = true;
            _stopButton.Enabled = false;
        }

        UpdateEncoderStatusBadge();
        _routesGrid.Refresh();
        UpdateRouteCard(route);
        UpdateHealthStrip(null);
    }

    /// <summary>
    /// Marks the route "Stopping" and repaints before the blocking StopRoute call. That call runs
    /// on the thread pool. The await resumes on the UI thread, so the buttons and views are updated
    /// there.
    /// </summary>
    private async Task StopSingleRouteAsync(EncoderRoute route)
    {
        route.Status = "Stopping";
        route.EncoderProgress = "Stopping route...";
        UpdateEncoderStatusBadge();
        _routesGrid.Refresh();
        UpdateRouteCard(route);
        UpdateHealthStrip(null);

        await Task.Run(() => _routerEngine.StopRoute(route));

        if (!_routerEngine.IsRunning)
        {
            _startButton.Enabled = true;
            _stopButton.Enabled = false;
        }

        UpdateEncoderStatusBadge();
        _routesGrid.Refresh();
        UpdateRouteCard(route);
        UpdateHealthStrip(null);
    }

    /// <summary>
    /// Shows a modal copy of the current command preview text. The using statement disposes the
    /// dialog once ShowDialog returns.
    /// </summary>
    private void ShowCommandPreviewDialog()
    {
        using var dialog = new Form
        {
            Text = "FFmpeg Command Preview",
            StartPosition = FormStartPosition.CenterParent,
            Size = new Size(920, 420),
            MinimizeBox = false,
            MaximizeBox = false,
            ShowIcon = false,
            BackColor = Color.FromArgb(28, 28, 30),
            ForeColor = Color.White
        };

        var textBox = CreateTextArea();
        textBox.Text = _previewTextBox.Text;
        textBox.Dock = DockStyle.Fill;
        textBox.Margin = new Padding(12);
        dialog.Controls.Add(textBox);
        dialog.ShowDialog(this);
    }

    /// <summary>
    /// The log text is copied when the dialog opens and does not update while it is shown. In the
    /// right-to-left button bar, Close is added first and so sits rightmost, followed by Copy Log
    /// and Command.
    /// </summary>
    private void ShowEncoderLogDialog()
    {
        using var dialog = new Form
        {
            Text = "Encoder Diagnostics Log",
            StartPosition = FormStartPosition.CenterParent,
            Size = new Size(980, 620),
            MinimizeBox = false,
            MaximizeBox = true,
            ShowIcon = false,
            BackColor = Color.FromArgb(24, 27, 31),
            ForeColor = Color.White
        };

        var logTextBox = CreateTextArea();
        logTextBox.Text = _logTextBox.Text;
        logTextBox.Dock = DockStyle.Fill;
        logTextBox.Margin = new Padding(12);

        var actions = new FlowLayoutPanel
        {
            Dock = DockStyle.Bottom,
            Height = 48,
            Padding = new Padding(12, 8, 12, 8),
            FlowDirection = FlowDirection.RightToLeft,
            BackColor = Color.FromArgb(20, 23, 27)
        };

        var closeButton = CreateButton("Close");
        closeButton.Width = 110;
        closeButton.Click += (_, _) => dialog.Close();

        var copyButton = CreateButton("Copy Log");
        copyButton.Width = 110;
        copyButton.Click += (_, _) =>
        {
            // Clipboard.SetText throws on an empty string, so an empty log is not copied.
            if (!string.IsNullOrWhiteSpace(logTextBox.Text))
            {
                Clipboard.SetText(logTextBox.Text);
            }
        };

        var commandButton = CreateButton("Command");
        commandButton.Width = 110;
        commandButton.Click += (_, _) => ShowCommandPreviewDialog();

        actions.Controls.Add(closeButton);
        actions.Controls.Add(copyButton);
        actions.Controls.Add(commandButton);
        // The fill text box is added before the bottom bar, so the bar is docked first and the
        // text box fills the space left.
        dialog.Controls.Add(logTextBox);
        dialog.Controls.Add(actions);
        dialog.ShowDialog(this);
    }
    /// <summary>
    /// Keeps only the preferred fonts that are installed, comparing names without case. If none
    /// match, Arial is added anyway. Arial is selected when listed, otherwise the first entry.
    /// Sizes come from a fixed list with 24 selected. BeginUpdate and EndUpdate hold off repaints
    /// while the items are added.
    /// </summary>
    private void LoadPhoneOverlayFonts()
    {
        string[] preferredFonts =
        {
            "Arial",
            "Arial Black",
            "Bahnschrift",
            "Calibri",
            "Candara",
            "Century Gothic",
            "Corbel",
            "Franklin Gothic Medium",
            "Microsoft Sans Serif",
            "Segoe UI",
            "Tahoma",
            "Trebuchet MS",
            "Verdana"
        };
        var installedFonts = new HashSet<string>(
            new System.Drawing.Text.InstalledFontCollection().Families.Select(font => font.Name),
            StringComparer.OrdinalIgnoreCase);

        comboBoxFontPO.BeginUpdate();
        comboBoxFontPO.Items.Clear();
        foreach (var fontName in preferredFonts.Where(installedFonts.Contains))
        {
            comboBoxFontPO.Items.Add(fontName);
        }
        if (comboBoxFontPO.Items.Count == 0)
        {
            comboBoxFontPO.Items.Add("Arial");
        }
        comboBoxFontPO.DropDownStyle = ComboBoxStyle.DropDownList;
        comboBoxFontPO.EndUpdate();
        comboBoxFontPO.SelectedItem = comboBoxFontPO.Items.Contains("Arial") ? "Arial" : comboBoxFontPO.Items[0];

        comboBoxFontSizePO.BeginUpdate();
        comboBoxFontSizePO.Items.Clear();
        foreach (var size in new[] { 12, 14, 16, 18, 20, 22, 24, 26, 28, 30, 32, 36, 40, 44, 48, 54, 60 })
        {
            comboBoxFontSizePO.Items.Add(size);
        }
        comboBoxFontSizePO.DropDownStyle = ComboBoxStyle.DropDownList;
        comboBoxFontSizePO.EndUpdate();
        comboBoxFontSizePO.SelectedItem = 24;
    }

    /// <summary>
    /// Copies the selected route's overlay settings into the controls with the guard flag raised,
    /// so the change handlers do not write them back. A stored font name or size missing from a
    /// list is added first so it can be selected. With no route, only the preview is refreshed.
    /// </summary>
    private void SyncPhoneOverlayControlsFromRoute()
    {
        var route = GetSelectedRoute();
        if (route is null)
        {
            UpdatePhoneOverlayPreview();
            return;
        }

        _updatingPhoneOverlayControls = true;
        try
        {
            var fontName = string.IsNullOrWhiteSpace(route.PhoneFontFamily) ? "Arial" : route.PhoneFontFamily;
            if (!comboBoxFontPO.Items.Contains(fontName))
            {
                comboBoxFontPO.Items.Add(fontName);
            }
            comboBoxFontPO.SelectedItem = fontName;

            if (!comboBoxFontSizePO.Items.Contains(route.PhoneFontSize))
            {
                comboBoxFontSizePO.Items.Add(route.PhoneFontSize);
            }
            comboBoxFontSizePO.SelectedItem = route.PhoneFontSize;
            panelPFC.BackColor = Color.FromArgb(route.PhoneFontColorArgb);
            checkBoxPhonePlacement43.Checked = string.Equals(route.PhoneOverlayPlacement, PhonePlacement43, StringComparison.OrdinalIgnoreCase);
            SetNumericValue(numericPhoneX, route.PhoneOverlayX);
            SetNumericValue(numericPhoneY, route.PhoneOverlayY);
            SetNumericValue(numericPhoneW, route.PhoneOverlayWidth);
            SetNumericValue(numericPhoneH, route.PhoneOverlayHeight);
        }
        finally
        {
            _updatingPhoneOverlayControls = false;
        }

        UpdatePhoneOverlayPreview();
    }

    /// <summary>
    /// Skipped while controls are being set from code. The size is stored only when the font item
    /// is a string. SavePhoneOverlayControlsToRoute then writes every overlay control back to the
    /// route.
    /// </summary>
    private void PhoneOverlayFontChanged()
    {
        if (_updatingPhoneOverlayControls)
        {
            return;
        }

        var route = GetSelectedRoute();
        if (route is not null)
        {
            if (comboBoxFontPO.SelectedItem is string fontName)
            {
                route.PhoneFontFamily = fontName;

                if (comboBoxFontSizePO.SelectedItem is int fontSize)
                {
                    route.PhoneFontSize = fontSize;
                }

                SavePhoneOverlayControlsToRoute(route);
            }
        }

        UpdatePhoneOverlayPreview();
    }

    /// <summary>
    /// NumericUpDown throws when Value is outside its range, so the value is clamped first. For a
    /// control ranging 0 to 1920, 2000 becomes 1920 and -5 becomes 0.
    /// </summary>
    private static void SetNumericValue(NumericUpDown control, int value)
    {
        control.Value = Math.Min(control.Maximum, Math.Max(control.Minimum, value));
    }

    /// <summary>
    /// Any manual position or size edit switches the route to "Custom". The 4:3 box is cleared
    /// under the guard so PhoneOverlayPlacementChanged returns early and does not apply a preset
    /// over the edit.
    /// </summary>
    private void PhoneOverlayLayoutChanged()
    {
        if (_updatingPhoneOverlayControls)
        {
            return;
        }

        var route = GetSelectedRoute();
        if (route is not null)
        {
            route.PhoneOverlayPlacement = "Custom";
            _updatingPhoneOverlayControls = true;
            try
            {
                checkBoxPhonePlacement43.Checked = false;
            }
            finally
            {
                _updatingPhoneOverlayControls = false;
            }
            SavePhoneOverlayControlsToRoute(route);
        }

        UpdatePhoneOverlayPreview();
    }

    /// <summary>
    /// The checkbox chooses the 4:3 or 16:9 preset. The preset values go to the route and then into
    /// the numeric controls under the guard, so PhoneOverlayLayoutChanged does not switch to
    /// Custom. SavePhoneOverlayControlsToRoute then reads the controls back, so a clamped value is
    /// what gets stored.
    /// </summary>
    private void PhoneOverlayPlacementChanged()
    {
        if (_updatingPhoneOverlayControls)
        {
            return;
        }

        var route = GetSelectedRoute();
        if (route is null)
        {
            return;
        }

        route.PhoneOverlayPlacement = checkBoxPhonePlacement43.Checked ? PhonePlacement43 : PhonePlacement169;
        ApplyPhoneOverlayPresetToRoute(route);

        _updatingPhoneOverlayControls = true;
        try
        {
            SetNumericValue(numericPhoneX, route.PhoneOverlayX);
            SetNumericValue(numericPhoneY, route.PhoneOverlayY);
            SetNumericValue(numericPhoneW, route.PhoneOverlayWidth);
            SetNumericValue(numericPhoneH, route.PhoneOverlayHeight);
        }
        finally
        {
            _updatingPhoneOverlayControls = false;
        }

        SavePhoneOverlayControlsToRoute(route);
        UpdatePhoneOverlayPreview();
    }

    /// <summary>
    /// Cancelling leaves the route unchanged. panelPFC.BackColor is set as well because
    /// SavePhoneOverlayControlsToRoute reads the color from it.
    /// </summary>
    private void ChoosePhoneFontColor()
    {
        var route = GetSelectedRoute();
        if (route is null)
        {
            return;
        }

        using var dialog = new ColorDialog
        {
            AllowFullOpen = true,
            AnyColor = true,
            FullOpen = true,
            Color = Color.FromArgb(route.PhoneFontColorArgb)
        };

        if (dialog.ShowDialog(this) != DialogResult.OK)
        {
            return;
        }

        route.PhoneFontColorArgb = dialog.Color.ToArgb();
        panelPFC.BackColor = dialog.Color;
        _routesGrid.Refresh();
        RefreshAllRouteCards();
        QueueSettingsSave();
    }

    /// <summary>
    /// Only the 4:3 and 16:9 placements change the coordinates. Any other value, such as "Custom",
    /// leaves them as they are.
    /// </summary>
    private static void ApplyPhoneOverlayPresetToRoute(EncoderRoute route)
    {
        if (string.Equals(route.PhoneOverlayPlacement, PhonePlacement43, StringComparison.OrdinalIgnoreCase))
        {
            route.PhoneOverlayX = 344;
            route.PhoneOverlayY = 943;
            route.PhoneOverlayWidth = 286;
            route.PhoneOverlayHeight = 45;
        }
        else if (string.Equals(route.PhoneOverlayPlacement, PhonePlacement169, StringComparison.OrdinalIgnoreCase))
        {
            route.PhoneOverlayX = 110;
            route.PhoneOverlayY = 945;
            route.PhoneOverlayWidth = 278;
            route.PhoneOverlayHeight = 45;
        }
    }

    /// <summary>
    /// The font and size are written only when the selected items have the expected type. The casts
    /// from decimal to int drop any fraction, so 12.7 becomes 12. After writing, the views are
    /// refreshed and a settings save is queued.
    /// </summary>
    private void SavePhoneOverlayControlsToRoute(EncoderRoute route)
    {
        if (comboBoxFontPO.SelectedItem is string fontName)
        {
            route.PhoneFontFamily = fontName;
        }

        if (comboBoxFontSizePO.SelectedItem is int fontSize)
        {
            route.PhoneFontSize = fontSize;
        }

        route.PhoneFontColorArgb = panelPFC.BackColor.ToArgb();
        route.PhoneOverlayX = (int)numericPhoneX.Value;
        route.PhoneOverlayY = (int)numericPhoneY.Value;
        route.PhoneOverlayWidth = (int)numericPhoneW.Value;
        route.PhoneOverlayHeight = (int)numericPhoneH.Value;

        _routesGrid.Refresh();
        RefreshAllRouteCards();
        RefreshCommandPreview();
        QueueSettingsSave();
    }

    /// <summary>
    /// Cancelling leaves the route unchanged. CheckFileExists means only an existing file can be
    /// chosen.
    /// </summary>
    private void BrowsePhoneOverlayImage()
    {
        var route = GetSelectedRoute();
        if (route is null)
        {
            return;
        }

        using var dialog = new OpenFileDialog
        {
            Title = "Choose phone overlay background",
            Filter = "Image files|*.png;*.jpg;*.jpeg;*.bmp;*.gif|All files|*.*",
            CheckFileExists = true,
            Multiselect = false
        };

        if (dialog.ShowDialog(this) != DialogResult.OK)
        {
            return;
        }

        route.PhoneOverlayImagePath = dialog.FileName;
        QueueSettingsSave();
        UpdatePhoneOverlayPreview();
    }


    /// <summary>
    /// Calls from other threads are marshaled to the UI thread. Repaints are limited to one every
    /// 250 ms per route, except that a status change repaints at once.
    /// </summary>
    private void RefreshRouteRow(EncoderRoute route)
    {
        if (InvokeRequired)
        {
            BeginInvoke(new Action(() => RefreshRouteRow(route)));
            return;
        }

        long now = Environment.TickCount64;
        // Skips the repaint when this route was painted under 250 ms ago and its painted status is
        // unchanged. For example, after a paint at tick 1000, a call at 1200 with the same status
        // is skipped, but a call at 1300 repaints. A null status counts as empty.
        if (_routeProgressPaintTicks.TryGetValue(route, out long lastPaintTick) && now - lastPaintTick < 250
            && _routeStatusPaintSnapshot.TryGetValue(route, out var paintedStatus)
            && string.Equals(paintedStatus, route.Status ?? string.Empty, StringComparison.Ordinal))
        {
            return;
        }

        _routeProgressPaintTicks[route] = now;
        UpdateRouteCard(route);
        // The route's index in _routes is used as its grid row index. The bounds check skips the
        // row if the grid has fewer rows.
        int rowIndex = _routes.IndexOf(route);
        if (rowIndex >= 0 && rowIndex < _routesGrid.Rows.Count)
        {

            var currentStatus = route.Status ?? string.Empty;

            // A status change invalidates the whole row and records the new status. Otherwise only
            // the progress strip of that row is invalidated.
            if (!_routeStatusPaintSnapshot.TryGetValue(route, out var previousStatus)
                || !string.Equals(previousStatus, currentStatus, StringComparison.Ordinal))
            {
                _routeStatusPaintSnapshot[route] = currentStatus;
                _routesGrid.InvalidateRow(rowIndex);
            }
            else
            {
                InvalidateRouteProgressStrip(rowIndex);
            }
        }
        RefreshEncoderSummary();
        UpdateEncoderStatusBadge();
        UpdateHealthStrip(route);
    }

    /// <summary>
    /// Can be called from any thread. Under the lock it keeps the highest level per channel, so
    /// UpdateAudioMeters sees the peak since its last read.
    /// </summary>
    private void HandleAudioLevelReceived(object? sender, RouteAudioLevelEventArgs e)
    {
        lock (_audioMeterSync)
        {
            if (e.Left > _currentAudioPeakLeft)
            {
                _currentAudioPeakLeft = e.Left;
            }

            if (e.Right > _currentAudioPeakRight)
            {
                _currentAudioPeakRight = e.Right;
            }
        }
    }

    /// <summary>
    /// Runs on the UI thread. Snapshots for routes no longer in _routes are disposed at once. The
    /// previous snapshot is disposed before the new one is stored, so each route keeps a single
    /// snapshot.
    /// </summary>
    private void HandleRouteSnapshotReceived(object? sender, RouteSnapshotEventArgs e)
    {
        if (InvokeRequired)
        {
            BeginInvoke(new Action(() => HandleRouteSnapshotReceived(sender, e)));
            return;
        }

        if (!_routes.Contains(e.Route))
        {
            e.Snapshot.Dispose();
            return;
        }

        if (_routeSnapshots.TryGetValue(e.Route, out var previousSnapshot))
        {
            previousSnapshot.Dispose();
        }

        _routeSnapshots[e.Route] = e.Snapshot;
        _routeSnapshotCapturedAt[e.Route] = e.CapturedAt;
        if (_routeCards.TryGetValue(e.Route, out var card))
        {
            UpdateRouteCardSnapshot(e.Route, card);
        }

        if (ReferenceEquals(GetSelectedRoute(), e.Route))
        {
            UpdateMasterRoutePreview(e.Route);
        }
    }

    /// <summary>
    /// Reads and zeroes the peaks under the same lock, so each tick shows the peak since the
    /// previous tick.
    /// </summary>
    private void UpdateAudioMeters()
    {
        float left;
        float right;

        lock (_audioMeterSync)
        {
            left = _currentAudioPeakLeft;
            right = _currentAudioPeakRight;
            _currentAudioPeakLeft = 0;
            _currentAudioPeakRight = 0;
        }

        // With the engine stopped, near-silent peaks below 0.001 are set to zero.
        if (!_routerEngine.IsRunning && left < 0.001f && right < 0.001f)
        {
            left = 0;
            right = 0;
        }

        _smoothedAudioLevelLeft = SmoothMeterLevel(_smoothedAudioLevelLeft, left);
        _smoothedAudioLevelRight = SmoothMeterLevel(_smoothedAudioLevelRight, right);

        // The smoothed levels are scaled by 100 for the meters. For example, 0.42 becomes 42.
        _audioMeterLeft.Value = _smoothedAudioLevelLeft * 100;
        _audioMeterRight.Value = _smoothedAudioLevelRight * 100;

        RefreshHealthStripOnMeterCadence();
    }

    /// <summary>
    /// Runs on the meter tick but updates the health strip at most once every 500 ms, and only
    /// while the chosen route is encoding.
    /// </summary>
    private void RefreshHealthStripOnMeterCadence()
    {
        long now = Environment.TickCount64;
        if (now - _lastHealthStripRefreshTick < 500)
        {
            return;
        }

        _lastHealthStripRefreshTick = now;
        var route = GetHealthRoute(null);
        if (route is not null && IsRouteEncoding(route))
        {
            UpdateHealthStrip(route);
        }
    }
}
