/*
 * Keeps the MPEG-TS muxrate text box and slider in step, copies every dialog control into the
 * route, and mirrors the phone overlay controls into the route as they change. Overlay edits are
 * written into _route while the dialog is still open. The _loadingRoute flag blocks those writes
 * during programmatic control updates, and OnFormClosed restores the saved overlay if the dialog
 * was not accepted. Muxrates are clamped to MinMuxrateKbps..MaxMuxrateKbps and, in manual mode,
 * raised to at least the audio plus video payload plus 512 kbps.
 */
using System;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net.Sockets;
using System.Windows.Forms;
using BrineTra;
using JalteTec.Models;

namespace JalteTec
{
    public sealed partial class RouteEditDialog : Form
    {
        /// <summary>
        /// Uses the typed value, or the slider's own value when the text is not a number, then
        /// clamps it to the slider's Minimum..Maximum, which can differ from the muxrate limits.
        /// </summary>
        private void SyncMuxrateSliderFromInput()
        {
            if (_muxrateSlider == null) return;
            int value = GetMuxrateValueOrSlider();
            _muxrateSlider.Value = Math.Max(_muxrateSlider.Minimum, Math.Min(_muxrateSlider.Maximum, value));
        }

        private bool TryGetMuxrateTextValue(out int value)
        {
            // Non-integer text returns false so callers fall back to the slider. A parsed value is
            // clamped, so an oversized entry becomes MaxMuxrateKbps.
            if (!int.TryParse(_muxrateInput.Text.Trim(), out value)) return false;
            value = ClampMuxrate(value);
            return true;
        }

        private int GetMuxrateValueOrSlider()
        {
            int value;
            return TryGetMuxrateTextValue(out value)
                ? value
                : ClampMuxrate(_muxrateSlider.Value);
        }

        /// <summary>
        /// With auto checked, the route stores 0 and only the displayed estimate is refreshed.
        /// Otherwise the value is raised to the payload floor and written back to both controls
        /// while _syncingMuxrate marks the writes as programmatic.
        /// </summary>
        private int NormalizeMuxrateInputValue()
        {
            if (_muxrateAutoCheckBox.Checked)
            {
                UpdateAutomaticMuxrateEstimate();
                return 0;
            }

            int value = Math.Max(GetMuxrateValueOrSlider(), CalculateMinimumMuxrateKbps());
            _syncingMuxrate = true;
            SetMuxrateText(value);
            _muxrateSlider.Value = value;
            _syncingMuxrate = false;
            return value;
        }

        private void SetMuxrateText(int value)
        {
            _muxrateInput.Text = ClampMuxrate(value).ToString(CultureInfo.InvariantCulture);
        }

        private int CalculateAutoMuxrateKbps()
        {
            int videoBitrate = GetVideoBitrateValueOrSlider();
            int audioBitrate = (int)_audioBitrateInput.Value;
            // Each bitrate is floored at 1, so zero or negative inputs still add to the payload.
            int payload = Math.Max(1, videoBitrate) + Math.Max(1, audioBitrate);
            // Adds 30% plus 512 kbps and rounds up to a multiple of 100. For example, video 5000
            // and audio 128 give a payload of 5128, then 6667, then 7179, then 7200. That beats
            // the 5640 floor and is then clamped.
            int recommended = (int)(Math.Ceiling((Math.Ceiling(payload * 1.30) + 512d) / 100d) * 100d);
            return ClampMuxrate(Math.Max(CalculateMinimumMuxrateKbps(payload), recommended));
        }

        private int CalculateMinimumMuxrateKbps()
        {
            int videoBitrate = GetVideoBitrateValueOrSlider();
            int audioBitrate = (int)_audioBitrateInput.Value;
            return CalculateMinimumMuxrateKbps(Math.Max(1, videoBitrate) + Math.Max(1, audioBitrate));
        }

        private static int CalculateMinimumMuxrateKbps(int payloadKbps)
        {
            // The floor is the payload plus a fixed 512 kbps of headroom, so 5128 gives 5640.
            return payloadKbps + 512;
        }

        private static int ClampMuxrate(int value)
        {
            return Math.Max(MinMuxrateKbps, Math.Min(MaxMuxrateKbps, value));
        }

        /// <summary>
        /// Copies every control into _route, using defaults for empty selections. The muxrate is
        /// normalized last, after the video and audio bitrates are read, because its floor is
        /// computed from those inputs.
        /// </summary>
        private void ApplyRoute()
        {
            _route.Enabled = _enabledCheckBox.Checked;
            _route.Direction = _directionComboBox.SelectedItem is RouteDirection dir ? dir : RouteDirection.Send;
            _route.Name = _nameTextBox.Text.Trim();
            _route.Kind = _typeComboBox.SelectedItem is OutputKind kind ? kind : OutputKind.Srt;
            _route.Mode = _modeComboBox.SelectedItem is SrtConnectionMode mode ? mode : SrtConnectionMode.Caller;
            _route.Address = _route.Kind == OutputKind.Srt && _route.Mode == SrtConnectionMode.Listener ? "0.0.0.0" : _addressTextBox.Text.Trim();
            _route.Port = (int)_portInput.Value;
            _route.Path = _pathTextBox.Text.Trim();
            _route.FilePath = _filePathTextBox.Text.Trim();
            // A blank receive output name falls back to a fixed default instead of being stored
            // empty.
            _route.ReceiveOutputName = string.IsNullOrWhiteSpace(_receiveOutputNameTextBox.Text) ? "QUARILIX SRT Receive" : _receiveOutputNameTextBox.Text.Trim();
            // An empty source name means the route follows the master source.
            _route.InputSourceName = _inputUseMasterSourceCheckBox.Checked ? "" : _inputSourceComboBox.Text.Trim();
            _route.UdpPacketSize = (int)_udpPacketInput.Value;
            _route.PhoneOverlayEnabled = _phoneOverlayCheckBox.Checked;
            _route.PhoneNumber = _phoneNumberTextBox.Text.Trim();
            _route.PhoneFontFamily = Convert.ToString(_phoneFontComboBox.SelectedItem) ?? "Arial";
            _route.PhoneFontSize = (int)_phoneFontSizeInput.Value;
            _route.PhoneFontColorArgb = _phoneColorPanel.BackColor.ToArgb();
            _route.PhoneOverlayPlacement = Convert.ToString(_phonePlacementComboBox.SelectedItem) ?? PhonePlacement169;
            _route.PhoneOverlayX = (int)_phoneXInput.Value;
            _route.PhoneOverlayY = (int)_phoneYInput.Value;
            _route.PhoneOverlayWidth = (int)_phoneWInput.Value;
            _route.PhoneOverlayHeight = (int)_phoneHInput.Value;
            _route.PhoneOverlayImagePath = _phoneImagePathTextBox.Text.Trim();
            _route.VideoCodec = Convert.ToString(_videoCodecComboBox.SelectedItem) ?? "h264_nvenc";
            _route.OutputSizeLabel = Convert.ToString(_standardComboBox.SelectedItem) ?? "720p59.94";
            _route.VideoFraming = VideoFramingMode.Normalize(Convert.ToString(_framingComboBox.SelectedItem));
            _route.VideoBitrateKbps = NormalizeVideoBitrateInputText();
            _route.Preset = string.IsNullOrWhiteSpace(_presetTextBox.Text) ? "veryfast" : _presetTextBox.Text.Trim();
            _route.AudioCodec = Convert.ToString(_audioCodecComboBox.SelectedItem) ?? "aac";
            _route.AudioBitrateKbps = (int)_audioBitrateInput.Value;
            _route.AudioGainDb = (double)_audioGainInput.Value;
            _route.LatencyMs = NormalizeLatencyInputText();
            _route.MpegTsMuxrateKbps = NormalizeMuxrateInputValue();
        }

        private void ChoosePhoneColor()
        {
            // The picker opens on the current swatch colour. A confirmed choice is pushed to the
            // route at once.
            using (var dialog = new ColorDialog { AllowFullOpen = true, AnyColor = true, FullOpen = true, Color = _phoneColorPanel.BackColor })
            {
                if (dialog.ShowDialog(this) == DialogResult.OK)
                {
                    _phoneColorPanel.BackColor = dialog.Color;
                    ApplyLiveOverlayFields();
                }
            }
        }

        private void BrowsePhoneImage()
        {
            using (var dialog = new OpenFileDialog
            {
                Title = "Choose phone overlay background",
                Filter = "Image files|*.png;*.jpg;*.jpeg;*.bmp;*.gif|All files|*.*",
                CheckFileExists = true,
                Multiselect = false
            })
            {
                if (dialog.ShowDialog(this) == DialogResult.OK)
                {
                    SetPhoneImagePath(dialog.FileName);
                }
            }
        }

        /// <summary>
        /// A null path is shown as empty text. The preview is reloaded and the overlay fields are
        /// re-applied, so the route reflects the new image immediately.
        /// </summary>
        private void SetPhoneImagePath(string filePath)
        {
            _phoneImagePathTextBox.Text = filePath ?? string.Empty;
            LoadPhoneImagePreview(filePath);
            ApplyLiveOverlayFields();
        }

        /// <summary>
        /// Simple overlay fields apply straight to the route. Placement and bounds go through
        /// handlers that also keep each other consistent before applying.
        /// </summary>
        private void WireLiveOverlayEvents()
        {
            _phoneOverlayCheckBox.CheckedChanged += (_, _) => ApplyLiveOverlayFields();
            _phoneNumberTextBox.TextChanged += (_, _) => ApplyLiveOverlayFields();
            _phoneFontComboBox.SelectedIndexChanged += (_, _) => ApplyLiveOverlayFields();
            _phoneFontSizeInput.ValueChanged += (_, _) => ApplyLiveOverlayFields();
            _phonePlacementComboBox.SelectedIndexChanged += (_, _) => PhonePlacementSelectionChanged();
            _phoneXInput.ValueChanged += (_, _) => OverlayBoundsChanged();
            _phoneYInput.ValueChanged += (_, _) => OverlayBoundsChanged();
            _phoneWInput.ValueChanged += (_, _) => OverlayBoundsChanged();
            _phoneHInput.ValueChanged += (_, _) => OverlayBoundsChanged();
        }

        /// <summary>
        /// Choosing a preset fills the bounds inputs with that preset's fixed rectangle, clamped to
        /// each input's range. _loadingRoute is held during the fill so the resulting ValueChanged
        /// events do not reach OverlayBoundsChanged and flip the placement to custom. The route is
        /// then updated once with the final values.
        /// </summary>
        private void PhonePlacementSelectionChanged()
        {
            if (_loadingRoute) return;
            string placement = Convert.ToString(_phonePlacementComboBox.SelectedItem) ?? PhonePlacement169;
            // Any other placement, such as custom, leaves the current bounds untouched.
            if (placement == PhonePlacement169 || placement == PhonePlacement43)
            {
                _loadingRoute = true;
                try
                {
                    var rect = placement == PhonePlacement43
                        ? new Rectangle(344, 943, 286, 45)
                        : new Rectangle(110, 945, 278, 45);
                    _phoneXInput.Value = Clamp(rect.X, _phoneXInput.Minimum, _phoneXInput.Maximum);
                    _phoneYInput.Value = Clamp(rect.Y, _phoneYInput.Minimum, _phoneYInput.Maximum);
                    _phoneWInput.Value = Clamp(rect.Width, _phoneWInput.Minimum, _phoneWInput.Maximum);
                    _phoneHInput.Value = Clamp(rect.Height, _phoneHInput.Minimum, _phoneHInput.Maximum);
                }
                finally
                {
                    _loadingRoute = false;
                }
            }
            ApplyLiveOverlayFields();
        }

        /// <summary>
        /// Editing any bound by hand switches the placement to custom. The flag is raised so that
        /// selection change does not run the preset logic.
        /// </summary>
        private void OverlayBoundsChanged()
        {
            if (_loadingRoute) return;
            if (!string.Equals(Convert.ToString(_phonePlacementComboBox.SelectedItem), PhonePlacementCustom, StringComparison.OrdinalIgnoreCase))
            {
                _loadingRoute = true;
                try { _phonePlacementComboBox.SelectedItem = PhonePlacementCustom; }
                finally { _loadingRoute = false; }
            }
            ApplyLiveOverlayFields();
        }

        private void ApplyLiveOverlayFields()
        {
            // Returns early during programmatic fills, so half-updated control values are never
            // written. Callers clear the flag before their final call so that call does apply.
            if (_loadingRoute) return;

            _route.PhoneOverlayEnabled = _phoneOverlayCheckBox.Checked;
            _route.PhoneNumber = _phoneNumberTextBox.Text.Trim();
            _route.PhoneFontFamily = Convert.ToString(_phoneFontComboBox.SelectedItem) ?? "Arial";
            _route.PhoneFontSize = (int)_phoneFontSizeInput.Value;
            _route.PhoneFontColorArgb = _phoneColorPanel.BackColor.ToArgb();
            _route.PhoneOverlayPlacement = Convert.ToString(_phonePlacementComboBox.SelectedItem) ?? PhonePlacement169;
            _route.PhoneOverlayX = (int)_phoneXInput.Value;
            _route.PhoneOverlayY = (int)_phoneYInput.Value;
            _route.PhoneOverlayWidth = (int)_phoneWInput.Value;
            _route.PhoneOverlayHeight = (int)_phoneHInput.Value;
            _route.PhoneOverlayImagePath = _phoneImagePathTextBox.Text.Trim();
        }

        private void LoadPhoneImagePreview(string filePath)
        {
            // The old image is detached before it is disposed, so the picture box never holds a
            // disposed image.
            Image old = _phoneImagePreview.Image;
            _phoneImagePreview.Image = null;
            old?.Dispose();
            if (string.IsNullOrWhiteSpace(filePath) || !File.Exists(filePath)) return;
            try
            {
                // Copying into a new Bitmap lets the using block release the file, which
                // Image.FromFile would otherwise keep locked. Unreadable or invalid images leave
                // the preview empty.
                using (Image source = Image.FromFile(filePath))
                {
                    _phoneImagePreview.Image = new Bitmap(source);
                }
            }
            catch
            {
                _phoneImagePreview.Image = null;
            }
        }

        protected override void OnFormClosed(FormClosedEventArgs e)
        {
            // Overlay edits were already written to _route live, so a cancelled dialog restores
            // the saved overlay values.
            if (!_accepted)
            {
                _originalOverlay.ApplyTo(_route);
            }

            // The preview bitmap is owned by this form and disposed here, as on each reload.
            Image oldImage = _phoneImagePreview.Image;
            _phoneImagePreview.Image = null;
            oldImage?.Dispose();
            base.OnFormClosed(e);
        }

        /// <summary>
        /// Minimum and Maximum are set before Value, and the value is clamped, because
        /// NumericUpDown throws when Value falls outside its range.
        /// </summary>
        private static void ConfigureNumeric(NumericUpDown input, decimal minimum, decimal maximum, decimal value, decimal increment)
        {
            input.Minimum = minimum;
            input.Maximum = maximum;
            input.Value = Clamp(value, minimum, maximum);
            input.Increment = increment;
            input.BackColor = QUARILIXTheme.ControlCharcoal;
            input.ForeColor = QUARILIXTheme.TextPrimary;
            input.BorderStyle = BorderStyle.FixedSingle;
        }

        /// <summary>
        /// If minimum exceeds maximum, the result is maximum.
        /// </summary>
        private static decimal Clamp(decimal value, decimal minimum, decimal maximum)
        {
            return Math.Min(maximum, Math.Max(minimum, value));
        }
    }
}
