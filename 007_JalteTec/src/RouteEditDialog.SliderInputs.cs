/*
 * Keeps the route editing dialog's controls in step with a route. LoadRoute copies the route's
 * values into the controls, and the getters read the selections back, falling back to the route's
 * own values when a combo holds no matching item. Video bitrate, latency and muxrate each pair a
 * text box with a slider. A separate _syncing flag for each pair stops one control's change
 * handler from re-firing the other's, and the text is normalized when the box loses focus. Section
 * buttons map to pages in _sectionPages, and every page stays hidden until SelectSection shows
 * one.
 */
using System;
using System.IO;
using System.Windows.Forms;
using System.Drawing;
using BrineTra;
using JalteTec.Models;

namespace JalteTec
{
    public sealed partial class RouteEditDialog : Form
    {
        /// <summary>
        /// Fills the read-only input summary labels from the current selections and the route's
        /// runtime status. Receive routes set the role and output labels here and fall through to
        /// the route status at the end. Send routes set all four labels in their own branch and
        /// return early, showing the master snapshot, a "not assigned" placeholder, or the route's
        /// status strings.
        /// </summary>
        private void UpdateInputPageInfo()
        {
            // Returns when the labels are not yet created, so a call made before the page is built
            // does nothing.
            if (_inputRoleValueLabel == null)
            {
                return;
            }

            var direction = GetSelectedDirection();
            var kind = GetSelectedKind();
            var mode = GetSelectedSrtMode();
            var destinationHost = string.IsNullOrWhiteSpace(_addressTextBox.Text) ? _route.Address : _addressTextBox.Text.Trim();
            var destinationPort = (int)_portInput.Value;
            // Blank runtime strings get placeholders; for example, an empty EncoderProgress shows
            // "Waiting".
            var inputStatus = string.IsNullOrWhiteSpace(_route.Status) ? "Idle" : _route.Status;
            var inputVideo = string.IsNullOrWhiteSpace(_route.EncoderProgress) ? "Waiting" : _route.EncoderProgress;
            var inputAudio = string.IsNullOrWhiteSpace(_route.AudioProgress) ? "Embedded / waiting" : _route.AudioProgress;

            if (direction == RouteDirection.Receive)
            {
                // Only SRT receive shows the host and port; for example, Listener on port 9000
                // gives "SRT Listener input on <host>:9000".
                _inputRoleValueLabel.Text = kind == OutputKind.Srt
                    ? $"SRT {mode} input on {destinationHost}:{destinationPort}"
                    : $"{kind} receive route";
                // A blank output name shows the same default that LoadRoute puts into the box.
                _inputOutputValueLabel.Text = string.IsNullOrWhiteSpace(_receiveOutputNameTextBox.Text)
                    ? "NDI output: QUARILIX SRT Receive"
                    : "NDI output: " + _receiveOutputNameTextBox.Text.Trim();
            }
            else
            {
                // With the master checkbox ticked this is the snapshot's name; the emptiness test
                // below applies only to the per-route combo text.
                var sourceName = GetRouteInputSourceName();
                if (UsesMasterInputSource())
                {
                    // Master mode shows the shared snapshot in all four labels instead of this
                    // route's status.
                    _inputRoleValueLabel.Text = "Master NDI: " + _inputSnapshot.SourceText;
                    _inputSignalValueLabel.Text = _inputSnapshot.SignalText;
                    _inputVideoValueLabel.Text = _inputSnapshot.VideoText;
                    _inputAudioValueLabel.Text = _inputSnapshot.AudioText;
                }
                else
                {
                    // A blank combo means no per-route source, so placeholders replace the route's
                    // status.
                    if (string.IsNullOrWhiteSpace(sourceName))
                    {
                        _inputRoleValueLabel.Text = "Route NDI: not assigned";
                        _inputSignalValueLabel.Text = "No source assigned";
                        _inputVideoValueLabel.Text = "Waiting for source";
                        _inputAudioValueLabel.Text = "Waiting";
                    }
                    else
                    {
                        _inputRoleValueLabel.Text = "Route NDI: " + sourceName;
                        _inputSignalValueLabel.Text = inputStatus;
                        _inputVideoValueLabel.Text = inputVideo;
                        _inputAudioValueLabel.Text = inputAudio;
                    }
                }
                _inputOutputValueLabel.Text = $"{kind} output";
                return;
            }

            // Reached only by receive routes, because the send branch returns above.
            _inputSignalValueLabel.Text = inputStatus;
            _inputVideoValueLabel.Text = inputVideo;
            _inputAudioValueLabel.Text = inputAudio;
        }

        private bool UsesMasterInputSource()
        {
            return _inputUseMasterSourceCheckBox.Checked;
        }

        /// <summary>
        /// Both sources are trimmed, so whitespace-only text yields an empty name.
        /// </summary>
        private string GetRouteInputSourceName()
        {
            return UsesMasterInputSource() ? _inputSnapshot.SourceName.Trim() : _inputSourceComboBox.Text.Trim();
        }

        private string FormatDestinationSummary()
        {
            var kind = GetSelectedKind();
            var mode = GetSelectedSrtMode();
            var host = string.IsNullOrWhiteSpace(_addressTextBox.Text) ? "0.0.0.0" : _addressTextBox.Text.Trim();
            var port = (int)_portInput.Value;
            return kind switch
            {
                OutputKind.Srt when mode == SrtConnectionMode.Listener => $"SRT | Listener | Port {port}",
                OutputKind.Srt when mode == SrtConnectionMode.Caller => $"SRT | Call {host}:{port}",
                OutputKind.Srt when mode == SrtConnectionMode.Rendezvous => $"SRT | Rendezvous {host}:{port}",
                OutputKind.Srt => $"SRT | {mode} {host}:{port}",
                OutputKind.Udp => $"UDP | {host}:{port}",
                OutputKind.Rtmp => $"RTMP | {host}:{port}",
                OutputKind.File => "File | " + (string.IsNullOrWhiteSpace(_filePathTextBox.Text) ? "output.ts" : Path.GetFileName(_filePathTextBox.Text.Trim())),
                _ => $"{kind} | {host}:{port}"
            };
        }

        /// <summary>
        /// Falls back to the route's saved kind when the combo's SelectedItem is not an OutputKind,
        /// for example when nothing is selected.
        /// </summary>
        private OutputKind GetSelectedKind()
        {
            return _typeComboBox.SelectedItem is OutputKind kind ? kind : _route.Kind;
        }

        private RouteDirection GetSelectedDirection()
        {
            return _directionComboBox.SelectedItem is RouteDirection direction ? direction : _route.Direction;
        }

        private SrtConnectionMode GetSelectedSrtMode()
        {
            return _modeComboBox.SelectedItem is SrtConnectionMode mode ? mode : _route.Mode;
        }

        /// <summary>
        /// DropDownList stops free typing, so SelectedItem is always one of the RouteDirection
        /// values that GetSelectedDirection pattern-matches.
        /// </summary>
        private void ConfigureDestinationDirectionField()
        {
            _directionComboBox.DropDownStyle = ComboBoxStyle.DropDownList;
            _directionComboBox.DataSource = Enum.GetValues<RouteDirection>();
        }


        /// <summary>
        /// Sets a 932 x 660 size and minimum, then moves every section page into _contentPanel,
        /// docked to fill and hidden. Pages already in _contentPanel are not re-added, so running
        /// this again does not duplicate them.
        /// </summary>
        private void PrepareRuntimeHost()
        {
            ClientSize = new Size(932, 660);
            MinimumSize = new Size(932, 660);
            _shellPanel.Dock = DockStyle.Fill;
            Panel[] pages = { _panelDestination, _panelVideo, _panelAudio, _panelOverlay, _panelAdvanced };
            foreach (var page in pages)
            {
                if (page.Parent != _contentPanel)
                {
                    // Removing the page from its old parent first keeps it in a single control
                    // collection; a null parent is skipped.
                    page.Parent?.Controls.Remove(page);
                    _contentPanel.Controls.Add(page);
                }
                page.Dock = DockStyle.Fill;
                page.Visible = false;
            }
        }

        /// <summary>
        /// Applies Segoe UI throughout: 13pt bold headers, a 12pt bold title, 9.5pt regular field
        /// labels, 10pt regular for values and inputs, and 9.5pt bold for buttons and mode toggles.
        /// New Font objects are created on each call.
        /// </summary>
        private void ApplyReadableTypography()
        {
            var compact = new Font("Segoe UI", 9.5f, FontStyle.Regular);
            var normal = new Font("Segoe UI", 10f, FontStyle.Regular);
            var strong = new Font("Segoe UI", 9.5f, FontStyle.Bold);
            var header = new Font("Segoe UI", 13f, FontStyle.Bold);
            Font = normal;
            _titleLabel.Font = new Font("Segoe UI", 12f, FontStyle.Bold);
            _closeButton.Font = normal;
            foreach (var label in new[] { _destinationHeaderLabel, _videoHeaderLabel, _encodingAudioHeaderLabel, _audioHeaderLabel, _overlayHeaderLabel, _advancedHeaderLabel })
            {
                label.Font = header;
            }
            foreach (var label in new[] { _destinationEnabledLabel, _destinationRouteNameLabel, _destinationTypeLabel, _destinationAddressLabel, _destinationPortLabel, _destinationModeLabel, _destinationPathLabel, _destinationFilePathLabel, _mpegTsMuxrateLabel, _videoStandardLabel, _videoFramingLabel, _videoCodecLabel, _videoBitrateLabel, _videoPresetLabel, _audioCodecLabel, _audioBitrateLabel, _audioGainLabel, _inputRoleLabel, _inputSignalLabel, _inputVideoLabel, _inputAudioLabel, _inputOutputLabel, _overlayEnabledLabel, _overlayImageLabel, _overlayPhoneNumberLabel, _overlayFontLabel, _overlayFontSizeLabel, _overlayColorLabel, _overlayPlacementLabel, _overlayBoundsLabel, _phoneImageHintLabel, _phoneXLabel, _phoneYLabel, _phoneWLabel, _phoneHLabel, _advancedLatencyLabel, _advancedUdpPacketLabel })
            {
                label.Font = compact;
            }
            foreach (var label in new[] { _inputRoleValueLabel, _inputSignalValueLabel, _inputVideoValueLabel, _inputAudioValueLabel, _inputOutputValueLabel })
            {
                label.Font = normal;
            }
            foreach (var box in new[] { _nameTextBox, _addressTextBox, _pathTextBox, _filePathTextBox, _receiveOutputNameTextBox, _presetTextBox, _phoneImagePathTextBox, _phoneNumberTextBox, _videoBitrateInput, _latencyInput, _muxrateInput })
            {
                box.Font = normal;
            }
            foreach (var combo in new[] { _directionComboBox, _typeComboBox, _modeComboBox, _standardComboBox, _framingComboBox, _videoCodecComboBox, _audioCodecComboBox, _phoneFontComboBox, _phonePlacementComboBox, _inputSourceComboBox })
            {
                combo.Font = normal;
            }
            foreach (var number in new[] { _portInput, _audioBitrateInput, _audioGainInput, _phoneFontSizeInput, _phoneXInput, _phoneYInput, _phoneWInput, _phoneHInput, _udpPacketInput })
            {
                number.Font = normal;
            }
            _enabledCheckBox.Font = normal;
            _phoneOverlayCheckBox.Font = normal;
            _muxrateAutoCheckBox.Font = normal;
            foreach (var button in new[] { _destinationSectionButton, _videoSectionButton, _audioSectionButton, _overlaySectionButton, _advancedSectionButton })
            {
                button.Font = strong;
            }
            foreach (var button in new[] { _okButton, _cancelButton, _phoneImageBrowseButton, _phoneColorButton })
            {
                button.Font = strong;
            }
            foreach (var toggle in new[] { _modeCallerToggle, _modeListenerToggle, _modeRendezvousToggle })
            {
                toggle.Font = strong;
            }
        }

        /// <summary>
        /// Links a section button to its page: the page is docked and hidden, and a click handler
        /// that selects the button is added. Each call adds another handler, while the dictionary
        /// keeps only the last page given for a button.
        /// </summary>
        private void RegisterSection(Button sectionButton, Control page)
        {
            page.Dock = DockStyle.Fill;
            page.Visible = false;
            sectionButton.Click += (_, _) => SelectSection(sectionButton);
            _sectionPages[sectionButton] = page;
        }

        /// <summary>
        /// Shows only the page mapped to the chosen button and restyles every registered button,
        /// filling the selected one with brand blue and black text and resetting the rest. A button
        /// missing from _sectionPages is still stored and focused, but no page becomes visible.
        /// </summary>
        private void SelectSection(Button selectedButton)
        {
            foreach (var entry in _sectionPages)
            {
                var isSelected = entry.Key == selectedButton;
                entry.Value.Visible = isSelected;
                entry.Key.BackColor = isSelected ? QUARILIXTheme.BrandBlue : QUARILIXTheme.ButtonBase;
                entry.Key.ForeColor = isSelected ? Color.Black : QUARILIXTheme.TextPrimary;
                entry.Key.FlatAppearance.BorderColor = isSelected ? QUARILIXTheme.BrandBlue : QUARILIXTheme.ButtonBorder;
            }

            _activeSectionButton = selectedButton;
            selectedButton.Focus();
        }

        /// <summary>
        /// Copies every route field into the controls while _loadingRoute is set, and clears the
        /// flag in finally so it cannot stay set if an assignment throws. Numeric values go through
        /// Clamp into each control's range, because the NumericUpDown Value setter throws outside
        /// Minimum..Maximum; a saved port above the maximum loads as the maximum. The field-state,
        /// muxrate and summary refreshes run only after the flag is cleared.
        /// </summary>
        private void LoadRoute()
        {
            _loadingRoute = true;
            try
            {
                _enabledCheckBox.Checked = _route.Enabled;
                _directionComboBox.SelectedItem = _route.Direction;
                _nameTextBox.Text = _route.Name;
                _typeComboBox.SelectedItem = _route.Kind;
                _addressTextBox.Text = _route.Address;
                _portInput.Value = Clamp(_route.Port, _portInput.Minimum, _portInput.Maximum);
                _modeComboBox.SelectedItem = _route.Mode;
                _pathTextBox.Text = _route.Path;
                _filePathTextBox.Text = _route.FilePath;
                _receiveOutputNameTextBox.Text = string.IsNullOrWhiteSpace(_route.ReceiveOutputName) ? "QUARILIX SRT Receive" : _route.ReceiveOutputName;
                // An empty saved source name means the route follows the master source, and the
                // combo then shows the snapshot's name.
                _inputUseMasterSourceCheckBox.Checked = string.IsNullOrWhiteSpace(_route.InputSourceName);
                _inputSourceComboBox.Text = string.IsNullOrWhiteSpace(_route.InputSourceName) ? _inputSnapshot.SourceName : _route.InputSourceName;
                UpdateInputSourceFieldState();
                _udpPacketInput.Value = Clamp(_route.UdpPacketSize, _udpPacketInput.Minimum, _udpPacketInput.Maximum);
                _phoneOverlayCheckBox.Checked = _route.PhoneOverlayEnabled;
                _phoneNumberTextBox.Text = _route.PhoneNumber;
                _phoneFontComboBox.SelectedItem = _route.PhoneFontFamily;
                _phoneFontSizeInput.Value = Clamp(_route.PhoneFontSize, _phoneFontSizeInput.Minimum, _phoneFontSizeInput.Maximum);
                _phoneColorPanel.BackColor = Color.FromArgb(_route.PhoneFontColorArgb);
                _phonePlacementComboBox.SelectedItem = string.IsNullOrWhiteSpace(_route.PhoneOverlayPlacement) ? PhonePlacement169 : _route.PhoneOverlayPlacement;
                _phoneXInput.Value = Clamp(_route.PhoneOverlayX, _phoneXInput.Minimum, _phoneXInput.Maximum);
                _phoneYInput.Value = Clamp(_route.PhoneOverlayY, _phoneYInput.Minimum, _phoneYInput.Maximum);
                _phoneWInput.Value = Clamp(_route.PhoneOverlayWidth, _phoneWInput.Minimum, _phoneWInput.Maximum);
                _phoneHInput.Value = Clamp(_route.PhoneOverlayHeight, _phoneHInput.Minimum, _phoneHInput.Maximum);
                SetPhoneImagePath(_route.PhoneOverlayImagePath);
                _standardComboBox.SelectedItem = _route.OutputSizeLabel;
                _framingComboBox.SelectedItem = VideoFramingMode.Normalize(_route.VideoFraming);
                _videoCodecComboBox.SelectedItem = _route.VideoCodec;
                // The text is set first and the slider is then synced from it, so both controls
                // show the same clamped value; latency below follows the same order.
                SetVideoBitrateText(ClampVideoBitrate(_route.VideoBitrateKbps));
                SyncVideoBitrateSliderFromInput();
                _presetTextBox.Text = _route.Preset;
                _audioCodecComboBox.SelectedItem = _route.AudioCodec;
                _audioBitrateInput.Value = Clamp(_route.AudioBitrateKbps, _audioBitrateInput.Minimum, _audioBitrateInput.Maximum);
                _audioGainInput.Value = Clamp((decimal)_route.AudioGainDb, _audioGainInput.Minimum, _audioGainInput.Maximum);
                SetLatencyText(ClampLatency(_route.LatencyMs));
                SyncLatencySliderFromInput();
                // A saved muxrate of zero or less means auto: the checkbox is ticked and the text
                // shows the computed estimate, while a positive value is clamped into the muxrate
                // range.
                SetMuxrateAutoState(_route.MpegTsMuxrateKbps <= 0);
                SetMuxrateText(_route.MpegTsMuxrateKbps > 0
                    ? ClampMuxrate(_route.MpegTsMuxrateKbps)
                    : CalculateAutoMuxrateKbps());
                SyncMuxrateSliderFromInput();
                // Runs after the mode combo is set, because RefreshSrtModeSelector reads the mode
                // through GetSelectedSrtMode.
                RefreshSrtModeSelector();
            }
            finally
            {
                _loadingRoute = false;
            }
            UpdateDestinationFieldState();
            UpdateAutomaticMuxrateEstimate();
            RefreshSectionSummaries();
        }

        /// <summary>
        /// Blank text is seeded with 2000 before the slider is synced, so the slider has a value to
        /// copy. MaxLength 5 caps typing at five digits.
        /// </summary>
        private void ConfigureVideoBitrateControls()
        {
            _videoBitrateControlPanel.BackColor = Color.Transparent;
            _videoBitrateInput.MaxLength = 5;
            _videoBitrateInput.TextAlign = HorizontalAlignment.Right;
            if (string.IsNullOrWhiteSpace(_videoBitrateInput.Text))
            {
                _videoBitrateInput.Text = "2000";
            }

            _videoBitrateSlider.Minimum = MinVideoBitrateKbps;
            _videoBitrateSlider.Maximum = MaxVideoBitrateKbps;
            _videoBitrateSlider.SmallChange = 100;
            _videoBitrateSlider.LargeChange = MinMuxrateKbps;
            _videoBitrateSlider.TickFrequency = MinMuxrateKbps;
            SyncVideoBitrateSliderFromInput();
        }

        /// <summary>
        /// Moves the slider to the typed value when it parses, clamped into range. Unparsable text,
        /// such as an empty box, leaves the slider where it is. The muxrate estimate and the
        /// summaries update in both cases.
        /// </summary>
        private void VideoBitrateInput_TextChanged(object? sender, EventArgs e)
        {
            // Skips while the slider is writing the text, so the two handlers do not call each
            // other.
            if (_syncingVideoBitrate)
            {
                return;
            }

            if (TryGetVideoBitrateTextValue(out var value))
            {
                _syncingVideoBitrate = true;
                // The value is already clamped to MinVideoBitrateKbps..MaxVideoBitrateKbps, the
                // bounds that ConfigureVideoBitrateControls gives the slider; a TrackBar throws on
                // out-of-range values.
                _videoBitrateSlider.Value = value;
                _syncingVideoBitrate = false;
            }

            UpdateAutomaticMuxrateEstimate();
            RefreshSectionSummaries();
        }

        /// <summary>
        /// Rewrites the box with a clean number on leaving: unparsable text takes the slider's
        /// value, and a parsable value is replaced by its clamped form.
        /// </summary>
        private void VideoBitrateInput_Leave(object? sender, EventArgs e)
        {
            NormalizeVideoBitrateInputText();
        }

        /// <summary>
        /// Writes the slider's value back as text under the guard, so TextChanged does not move the
        /// slider again.
        /// </summary>
        private void VideoBitrateSlider_ValueChanged(object? sender, EventArgs e)
        {
            if (_syncingVideoBitrate)
            {
                return;
            }

            _syncingVideoBitrate = true;
            SetVideoBitrateText(ClampVideoBitrate(_videoBitrateSlider.Value));
            _syncingVideoBitrate = false;
            UpdateAutomaticMuxrateEstimate();
            RefreshSectionSummaries();
        }

        /// <summary>
        /// The null check covers calls made before the slider exists. The extra clamp to the
        /// slider's own bounds keeps the Value setter from throwing.
        /// </summary>
        private void SyncVideoBitrateSliderFromInput()
        {
            if (_videoBitrateSlider == null)
            {
                return;
            }

            var value = GetVideoBitrateValueOrSlider();
            _videoBitrateSlider.Value = Math.Max(_videoBitrateSlider.Minimum, Math.Min(_videoBitrateSlider.Maximum, value));
        }

        /// <summary>
        /// Returns false for text that int.TryParse rejects, such as an empty box. Otherwise the
        /// value is clamped, so "99999" becomes min(MaxVideoBitrateKbps, 99999).
        /// </summary>
        private bool TryGetVideoBitrateTextValue(out int value)
        {
            if (!int.TryParse(_videoBitrateInput.Text.Trim(), out value))
            {
                return false;
            }

            value = ClampVideoBitrate(value);
            return true;
        }

        /// <summary>
        /// Prefers the typed value and falls back to the slider's position, so the result is always
        /// within the bitrate range.
        /// </summary>
        private int GetVideoBitrateValueOrSlider()
        {
            return TryGetVideoBitrateTextValue(out var value)
                ? value
                : ClampVideoBitrate(_videoBitrateSlider.Value);
        }

        /// <summary>
        /// Writes the resolved value to both controls under the guard and returns it, so a caller
        /// can use the committed number.
        /// </summary>
        private int NormalizeVideoBitrateInputText()
        {
            var value = GetVideoBitrateValueOrSlider();
            _syncingVideoBitrate = true;
            SetVideoBitrateText(value);
            _videoBitrateSlider.Value = value;
            _syncingVideoBitrate = false;
            return value;
        }

        private void SetVideoBitrateText(int value)
        {
            _videoBitrateInput.Text = ClampVideoBitrate(value).ToString(System.Globalization.CultureInfo.InvariantCulture);
        }

        private static int ClampVideoBitrate(int value)
        {
            return Math.Max(MinVideoBitrateKbps, Math.Min(MaxVideoBitrateKbps, value));
        }

        /// <summary>
        /// Hides the mode combo, which stays as the stored selection, and styles the three toggles
        /// shown in its place. Handlers are removed before being added, so running this more than
        /// once leaves each toggle with one subscription.
        /// </summary>
        private void ConfigureSrtModeSelector()
        {
            _modeComboBox.Visible = false;
            _modeButtonPanel.BackColor = Color.Transparent;

            foreach (var toggle in new[] { _modeCallerToggle, _modeListenerToggle, _modeRendezvousToggle })
            {
                toggle.CheckedFillColor = QUARILIXTheme.BrandBlue;
                toggle.CheckedTextColor = Color.Black;
                toggle.UncheckedFillColor = QUARILIXTheme.ButtonBase;
                toggle.UncheckedTextColor = QUARILIXTheme.TextPrimary;
                toggle.BorderColor = QUARILIXTheme.ButtonBorder;
                toggle.HoverBorderColor = QUARILIXTheme.BrandBlue;
                toggle.CornerRadius = 4;
            }

            _modeCallerToggle.CheckedChanged -= ModeToggle_CheckedChanged;
            _modeListenerToggle.CheckedChanged -= ModeToggle_CheckedChanged;
            _modeRendezvousToggle.CheckedChanged -= ModeToggle_CheckedChanged;
            _modeCallerToggle.CheckedChanged += ModeToggle_CheckedChanged;
            _modeListenerToggle.CheckedChanged += ModeToggle_CheckedChanged;
            _modeRendezvousToggle.CheckedChanged += ModeToggle_CheckedChanged;
        }

        /// <summary>
        /// Acts only on the toggle that became checked. The unchecks that follow on its neighbours,
        /// and the changes made under _syncingSrtMode, are ignored.
        /// </summary>
        private void ModeToggle_CheckedChanged(object? sender, EventArgs e)
        {
            if (_syncingSrtMode || sender is not QUARILIXRadioToggle { Checked: true } toggle)
            {
                return;
            }

            if (ReferenceEquals(toggle, _modeCallerToggle))
            {
                SetSelectedSrtMode(SrtConnectionMode.Caller);
            }
            else if (ReferenceEquals(toggle, _modeListenerToggle))
            {
                SetSelectedSrtMode(SrtConnectionMode.Listener);
            }
            else if (ReferenceEquals(toggle, _modeRendezvousToggle))
            {
                SetSelectedSrtMode(SrtConnectionMode.Rendezvous);
            }
        }

        /// <summary>
        /// Stores the mode in the hidden combo under the guard, re-checks the toggles to match,
        /// then reports the destination change.
        /// </summary>
        private void SetSelectedSrtMode(SrtConnectionMode mode)
        {
            _syncingSrtMode = true;
            _modeComboBox.SelectedItem = mode;
            _syncingSrtMode = false;
            RefreshSrtModeSelector();
            DestinationFieldsChanged();
        }

        /// <summary>
        /// Checks only the toggle that matches the current mode; any other mode value leaves all
        /// three unchecked. The guard keeps these assignments from re-entering
        /// ModeToggle_CheckedChanged.
        /// </summary>
        private void RefreshSrtModeSelector()
        {
            if (_modeCallerToggle == null || _modeListenerToggle == null || _modeRendezvousToggle == null)
            {
                return;
            }

            var mode = GetSelectedSrtMode();
            _syncingSrtMode = true;
            _modeCallerToggle.Checked = mode == SrtConnectionMode.Caller;
            _modeListenerToggle.Checked = mode == SrtConnectionMode.Listener;
            _modeRendezvousToggle.Checked = mode == SrtConnectionMode.Rendezvous;
            _syncingSrtMode = false;
        }

        /// <summary>
        /// Follows the bitrate pattern with a range of 0 to MaxLatencyMs. Blank text defaults to
        /// 1000, and MaxLength 4 limits typing to four digits.
        /// </summary>
        private void ConfigureLatencyControls()
        {
            _latencyControlPanel.BackColor = Color.Transparent;
            _latencyInput.MaxLength = 4;
            _latencyInput.TextAlign = HorizontalAlignment.Right;
            if (string.IsNullOrWhiteSpace(_latencyInput.Text))
            {
                _latencyInput.Text = "1000";
            }

            _latencySlider.Minimum = 0;
            _latencySlider.Maximum = MaxLatencyMs;
            _latencySlider.SmallChange = 100;
            _latencySlider.LargeChange = MinMuxrateKbps;
            _latencySlider.TickFrequency = MinMuxrateKbps;
            SyncLatencySliderFromInput();
        }

        /// <summary>
        /// Latency does not feed the muxrate estimate, so only the summaries refresh here.
        /// </summary>
        private void LatencyInput_TextChanged(object? sender, EventArgs e)
        {
            if (_syncingLatency)
            {
                return;
            }

            if (TryGetLatencyTextValue(out var value))
            {
                _syncingLatency = true;
                _latencySlider.Value = value;
                _syncingLatency = false;
            }

            RefreshSectionSummaries();
        }

        private void LatencyInput_Leave(object? sender, EventArgs e)
        {
            NormalizeLatencyInputText();
        }

        /// <summary>
        /// Rejects any key that is neither a digit nor a control character, so Backspace still
        /// works. All reads of the text still go through int.TryParse.
        /// </summary>
        private static void WholeNumberTextBox_KeyPress(object? sender, KeyPressEventArgs e)
        {
            if (!char.IsControl(e.KeyChar) && !char.IsDigit(e.KeyChar))
            {
                e.Handled = true;
            }
        }

        private void LatencySlider_ValueChanged(object? sender, EventArgs e)
        {
            if (_syncingLatency)
            {
                return;
            }

            _syncingLatency = true;
            SetLatencyText(ClampLatency(_latencySlider.Value));
            _syncingLatency = false;
            RefreshSectionSummaries();
        }

        private void SyncLatencySliderFromInput()
        {
            if (_latencySlider == null)
            {
                return;
            }

            var value = GetLatencyValueOrSlider();
            _latencySlider.Value = Math.Max(_latencySlider.Minimum, Math.Min(_latencySlider.Maximum, value));
        }

        private bool TryGetLatencyTextValue(out int value)
        {
            if (!int.TryParse(_latencyInput.Text.Trim(), out value))
            {
                return false;
            }

            value = ClampLatency(value);
            return true;
        }

        private int GetLatencyValueOrSlider()
        {
            return TryGetLatencyTextValue(out var value)
                ? value
                : ClampLatency(_latencySlider.Value);
        }

        private int NormalizeLatencyInputText()
        {
            var value = GetLatencyValueOrSlider();
            _syncingLatency = true;
            SetLatencyText(value);
            _latencySlider.Value = value;
            _syncingLatency = false;
            return value;
        }

        private void SetLatencyText(int value)
        {
            _latencyInput.Text = ClampLatency(value).ToString(System.Globalization.CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Clamps to 0..MaxLatencyMs; for example, -50 becomes 0.
        /// </summary>
        private static int ClampLatency(int value)
        {
            return Math.Max(0, Math.Min(MaxLatencyMs, value));
        }

        /// <summary>
        /// Blank text is seeded with the auto estimate. The slider spans MinMuxrateKbps to
        /// MaxMuxrateKbps with a tick every 2,500, and the Auto checkbox decides whether the manual
        /// controls are enabled.
        /// </summary>
        private void ConfigureMuxrateControls()
        {
            _muxrateControlPanel.BackColor = Color.Transparent;
            _muxrateAutoCheckBox.Text = "Auto";
            _muxrateAutoCheckBox.BoxSize = 16;
            _muxrateInput.MaxLength = 5;
            _muxrateInput.TextAlign = HorizontalAlignment.Right;
            if (string.IsNullOrWhiteSpace(_muxrateInput.Text))
            {
                _muxrateInput.Text = CalculateAutoMuxrateKbps().ToString(System.Globalization.CultureInfo.InvariantCulture);
            }

            _muxrateSlider.Minimum = MinMuxrateKbps;
            _muxrateSlider.Maximum = MaxMuxrateKbps;
            _muxrateSlider.SmallChange = 100;
            _muxrateSlider.LargeChange = MinMuxrateKbps;
            _muxrateSlider.TickFrequency = 2_500;
            SyncMuxrateSliderFromInput();
            UpdateMuxrateManualControlState();
        }

        /// <summary>
        /// Ignored while code sets the checkbox. A user toggle enables or disables the manual
        /// controls, and switching to auto overwrites the text with the estimate.
        /// </summary>
        private void MuxrateAutoCheckBox_CheckedChanged(object? sender, EventArgs e)
        {
            if (_syncingMuxrate)
            {
                return;
            }

            UpdateMuxrateManualControlState();
            UpdateAutomaticMuxrateEstimate();
            RefreshSectionSummaries();
        }

        /// <summary>
        /// Only moves the slider; unlike the other text boxes, it refreshes no summaries.
        /// </summary>
        private void MuxrateInput_TextChanged(object? sender, EventArgs e)
        {
            if (_syncingMuxrate)
            {
                return;
            }

            if (TryGetMuxrateTextValue(out var value))
            {
                _syncingMuxrate = true;
                _muxrateSlider.Value = value;
                _syncingMuxrate = false;
            }
        }

        /// <summary>
        /// In auto mode the text comes from the estimate, so it is left as it is.
        /// </summary>
        private void MuxrateInput_Leave(object? sender, EventArgs e)
        {
            if (!_muxrateAutoCheckBox.Checked)
            {
                NormalizeMuxrateInputValue();
            }
        }

        /// <summary>
        /// Ignored in auto mode, so moving the slider cannot replace the estimated text.
        /// </summary>
        private void MuxrateSlider_ValueChanged(object? sender, EventArgs e)
        {
            if (_syncingMuxrate || _muxrateAutoCheckBox.Checked)
            {
                return;
            }

            _syncingMuxrate = true;
            SetMuxrateText(ClampMuxrate(_muxrateSlider.Value));
            _syncingMuxrate = false;
        }

        private void UpdateMuxrateManualControlState()
        {
            var manual = !_muxrateAutoCheckBox.Checked;
            _muxrateInput.Enabled = manual;
            _muxrateSlider.Enabled = manual;
        }

        /// <summary>
        /// Sets the checkbox under the guard so its CheckedChanged handler stays idle, then enables
        /// or disables the manual controls to match.
        /// </summary>
        private void SetMuxrateAutoState(bool auto)
        {
            _syncingMuxrate = true;
            _muxrateAutoCheckBox.Checked = auto;
            _syncingMuxrate = false;
            UpdateMuxrateManualControlState();
        }

        /// <summary>
        /// Does nothing in manual mode, which keeps the user's muxrate. In auto mode the text and
        /// slider are rewritten under the guard so their handlers stay idle. Runs after bitrate
        /// changes, on load and on an auto toggle.
        /// </summary>
        private void UpdateAutomaticMuxrateEstimate()
        {
            if (!_muxrateAutoCheckBox.Checked)
            {
                return;
            }

            _syncingMuxrate = true;
            SetMuxrateText(CalculateAutoMuxrateKbps());
            SyncMuxrateSliderFromInput();
            _syncingMuxrate = false;
        }
    }
}
