/*
 * Builds and keeps up to date the cards in the route list. Each card is a panel with a snapshot
 * thumbnail, text labels, a hidden status label, a strip of five mini health tiles, a start/stop
 * toggle and an edit button. CreateRouteCard builds these controls once and returns them bundled
 * as RouteCardControls. UpdateRouteCard refills them from the route's name, settings, Status,
 * EncoderProgress and AudioProgress. ResizeRouteCards and ConfigureRouteMiniHealthTiles move and
 * resize them when the list panel's width changes. Selection lives in _selectedRoute: SelectRoute
 * sets it, mirrors it into _routesGrid and repaints the old and new cards, and GetSelectedRoute
 * fills it from fallbacks when it is unset or stale.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Text.Json;
using System.Text.Json.Serialization;
using System.Threading.Channels;
using System.Windows.Forms;
using JalteTec.Controls;
using JalteTec.Helpers;
using JalteTec.Models;

namespace JalteTec
{
    public partial class Form1 : Form
    {
        /// <summary>
        /// Builds one card with fixed positions for a narrow layout, which ResizeRouteCards later
        /// widens. Clicks on the card, the snapshot, its status text and the nine text labels all
        /// call SelectRoute. The status label and health panel get no click handler here. Tag holds
        /// the route on the panel itself.
        /// </summary>
        private RouteCardControls CreateRouteCard(EncoderRoute route)
        {
            var card = new Panel
            {
                Height = 140,
                BackColor = Color.FromArgb(24, 28, 32),
                BorderStyle = BorderStyle.FixedSingle,
                Margin = new Padding(0, 0, 0, 8),
                Cursor = Cursors.Hand,
                Tag = route
            };

            card.Click += (_, _) => SelectRoute(route);

            var snapshotBox = new PictureBox
            {
                Location = new Point(12, 12),
                Size = new Size(128, 72),
                BackColor = Color.Black,
                BorderStyle = BorderStyle.FixedSingle,
                SizeMode = PictureBoxSizeMode.Zoom,
                Cursor = Cursors.Hand
            };
            snapshotBox.Click += (_, _) => SelectRoute(route);

            var snapshotStatusLabel = new Label
            {
                AutoEllipsis = true,
                Font = new Font("Segoe UI", 8.0f, FontStyle.Bold),
                ForeColor = Color.FromArgb(174, 182, 192),
                TextAlign = ContentAlignment.MiddleCenter,
                Location = new Point(12, 88),
                Size = new Size(128, 20),
                Text = "No snapshot",
                Cursor = Cursors.Hand
            };
            snapshotStatusLabel.Click += (_, _) => SelectRoute(route);

            var nameLabel = CreateRouteCardLabel(
                font: new Font("Segoe UI", 11.5f, FontStyle.Bold),
                foreColor: Color.White);
            nameLabel.Location = new Point(154, 10);
            nameLabel.Size = new Size(190, 24);
            nameLabel.Click += (_, _) => SelectRoute(route);

            var phoneLabel = CreateRouteCardLabel(
                font: new Font("Segoe UI", 9.5f, FontStyle.Bold),
                foreColor: Color.FromArgb(218, 222, 228));
            phoneLabel.Location = new Point(354, 11);
            phoneLabel.Size = new Size(132, 22);
            phoneLabel.Click += (_, _) => SelectRoute(route);

            var destinationLabel = CreateRouteCardLabel(
                font: new Font("Segoe UI", 9.5f, FontStyle.Bold),
                foreColor: Color.FromArgb(218, 222, 228));
            destinationLabel.Location = new Point(496, 11);
            destinationLabel.Size = new Size(190, 22);
            destinationLabel.Click += (_, _) => SelectRoute(route);

            var standardLabel = CreateRouteCardLabel(
                font: new Font("Segoe UI", 9.5f, FontStyle.Bold),
                foreColor: Color.FromArgb(48, 159, 242));
            standardLabel.Location = new Point(154, 39);
            standardLabel.Size = new Size(112, 22);
            standardLabel.Click += (_, _) => SelectRoute(route);

            var fpsLabel = CreateRouteCardLabel(
                font: new Font("Segoe UI", 9.0f, FontStyle.Bold),
                foreColor: Color.FromArgb(218, 222, 228));
            fpsLabel.Location = new Point(272, 39);
            fpsLabel.Size = new Size(74, 22);
            fpsLabel.Click += (_, _) => SelectRoute(route);

            var bitrateLabel = CreateRouteCardLabel(
                font: new Font("Segoe UI", 9.0f, FontStyle.Bold),
                foreColor: Color.FromArgb(218, 222, 228));
            bitrateLabel.Location = new Point(354, 39);
            bitrateLabel.Size = new Size(116, 22);
            bitrateLabel.Click += (_, _) => SelectRoute(route);

            var codecLabel = CreateRouteCardLabel(
                font: new Font("Segoe UI", 9.0f, FontStyle.Bold),
                foreColor: Color.FromArgb(218, 222, 228));
            codecLabel.Location = new Point(478, 39);
            codecLabel.Size = new Size(140, 22);
            codecLabel.Click += (_, _) => SelectRoute(route);

            var sourceLabel = CreateRouteCardLabel(
                font: new Font("Segoe UI", 8.5f, FontStyle.Bold),
                foreColor: Color.FromArgb(174, 182, 192));
            sourceLabel.Location = new Point(154, 59);
            sourceLabel.Size = new Size(450, 18);
            sourceLabel.Click += (_, _) => SelectRoute(route);

            var statusLabel = new Label
            {
                Font = new Font("Segoe UI", 9.0f, FontStyle.Bold),
                ForeColor = Color.White,
                TextAlign = ContentAlignment.MiddleCenter,
                Location = new Point(626, 38),
                Size = new Size(88, 24),
                Visible = false
            };

            var healthPanel = new FlowLayoutPanel
            {
                Location = new Point(154, 80),
                Size = new Size(515, 54),
                BackColor = Color.Transparent,
                FlowDirection = FlowDirection.LeftToRight,
                WrapContents = false,
                Margin = Padding.Empty,
                Padding = Padding.Empty
            };

            var videoHealthTile = CreateRouteMiniHealthTile("VIDEO");
            var audioHealthTile = CreateRouteMiniHealthTile("AUDIO");
            var encoderHealthTile = CreateRouteMiniHealthTile("ENCODER");
            var outputHealthTile = CreateRouteMiniHealthTile("OUTPUT");
            var signalHealthTile = CreateRouteMiniHealthTile("SIGNAL");
            healthPanel.Controls.AddRange(new Control[]
            {
                videoHealthTile,
                audioHealthTile,
                encoderHealthTile,
                outputHealthTile,
                signalHealthTile
            });

            // AutoCheck is off, so a click does not flip Checked. Only UpdateRouteCard sets
            // Checked, from IsRouteStarted, so the button shows the route's real state rather than
            // the click. The click itself goes to ToggleRouteFromCard.
            var enableToggle = new CheckBox
            {
                Appearance = Appearance.Button,
                AutoCheck = false,
                Text = "Start Feed",
                TextAlign = ContentAlignment.MiddleCenter,
                Location = new Point(586, 12),
                Size = new Size(92, 28),
                FlatStyle = FlatStyle.Flat,
                BackColor = Color.FromArgb(55, 64, 74),
                ForeColor = Color.White,
                Font = new Font("Segoe UI", 9.0f, FontStyle.Bold),
                Cursor = Cursors.Hand
            };
            enableToggle.FlatAppearance.BorderColor = Color.FromArgb(96, 104, 112);
            enableToggle.FlatAppearance.CheckedBackColor = Color.FromArgb(48, 159, 242);
            enableToggle.Click += (_, _) => ToggleRouteFromCard(route);

            // Placed to the left of the toggle; ResizeRouteCards keeps it 8 pixels left of the
            // toggle as the card widens.
            var editButton = CreateButton("...");
            editButton.Location = new Point(502, 12);
            editButton.Size = new Size(76, 28);
            editButton.Click += (_, _) => EditRouteFromCard(route);

            card.Controls.AddRange(new Control[]
            {
                snapshotBox,
                snapshotStatusLabel,
                nameLabel,
                phoneLabel,
                destinationLabel,
                standardLabel,
                fpsLabel,
                bitrateLabel,
                codecLabel,
                sourceLabel,
                statusLabel,
                healthPanel,
                enableToggle,
                editButton
            });

            // The five tiles sit inside healthPanel and are also passed one by one, so update code
            // can reach each tile by its role.
            return new RouteCardControls(
                card,
                snapshotBox,
                snapshotStatusLabel,
                nameLabel,
                phoneLabel,
                destinationLabel,
                standardLabel,
                fpsLabel,
                bitrateLabel,
                codecLabel,
                sourceLabel,
                statusLabel,
                healthPanel,
                videoHealthTile,
                audioHealthTile,
                encoderHealthTile,
                outputHealthTile,
                signalHealthTile,
                enableToggle,
                editButton);
        }

        /// <summary>
        /// Caller must set Location and Size; AutoEllipsis then cuts overlong text with an ellipsis
        /// to fit that fixed box.
        /// </summary>
        private static Label CreateRouteCardLabel(Font font, Color foreColor)
        {
            return new Label
            {
                AutoEllipsis = true,
                Font = font,
                ForeColor = foreColor,
                TextAlign = ContentAlignment.MiddleLeft
            };
        }

        /// <summary>
        /// Starts each tile at 104 by 50 with a 4-pixel right gap; ConfigureRouteMiniHealthTiles
        /// later recomputes width and margins from the panel width.
        /// </summary>
        private static Controls.RouteHealthTile CreateRouteMiniHealthTile(string title)
        {
            return new Controls.RouteHealthTile
            {
                Title = title,
                Size = new Size(104, 50),
                Margin = new Padding(0, 0, 4, 0),
                Font = new Font("Segoe UI", 9.0f, FontStyle.Bold)
            };
        }

        /// <summary>
        /// Splits the health panel width evenly across the tiles. Example: a 515-wide panel with
        /// five tiles gives (515 - 4*4) / 5 = 99 by integer division, which is above the 84 floor,
        /// so each tile is 99 wide. The last tile gets no right margin, so 5*99 + 16 = 511 fits.
        /// The 260 panel floor and 84 tile floor mean that on a very narrow panel the tiles keep a
        /// minimum size and run past the edge.
        /// </summary>
        private static void ConfigureRouteMiniHealthTiles(RouteCardControls controls)
        {
            int gap = 4;
            int panelWidth = Math.Max(260, controls.RouteHealthPanel.Width);
            int tileWidth = Math.Max(84, (panelWidth - (gap * (controls.RouteHealthTiles.Length - 1))) / controls.RouteHealthTiles.Length);
            for (int i = 0; i < controls.RouteHealthTiles.Length; i++)
            {
                var tile = controls.RouteHealthTiles[i];
                tile.Width = tileWidth;
                tile.Height = 50;
                tile.Margin = new Padding(0, 0, i == controls.RouteHealthTiles.Length - 1 ? 0 : gap, 0);
            }
        }

        /// <summary>
        /// Places the source and signal tiles side by side in the health strip, each taking half
        /// the width inside a 10-pixel margin. Example: a 400 by 60 client area gives available
        /// 380, height max(44, 44) = 44 and width (380 - 6) / 2 = 187. The source tile lands at
        /// (10, 8) and the signal tile at (203, 8). The method does nothing until all three
        /// controls exist.
        /// </summary>
        private void LayoutHealthStripTiles()
        {
            if (_healthStripPanel == null || _sourceHealthTile == null || _signalHealthTile == null)
            {
                return;
            }

            _sourceHealthTile.Visible = true;
            _signalHealthTile.Visible = true;

            int margin = 10;
            int gap = 6;
            int available = Math.Max(260, _healthStripPanel.ClientSize.Width - (margin * 2));
            int tileHeight = Math.Max(44, _healthStripPanel.ClientSize.Height - 16);
            int tileWidth = Math.Max(120, (available - gap) / 2);

            _sourceHealthTile.Location = new Point(margin, 8);
            _sourceHealthTile.Size = new Size(tileWidth, tileHeight);

            _signalHealthTile.Location = new Point(margin + tileWidth + gap, 8);
            _signalHealthTile.Size = new Size(tileWidth, tileHeight);
        }

        /// <summary>
        /// Stretches every card to the list width and right-aligns the toggle and edit button.
        /// Worked example with a 1000-wide client area and the created sizes of 92 and 76: card
        /// width is 978 and the toggle sits at max(586, 978 - 92 - 12) = 874. The edit button then
        /// sits at max(502, 874 - 76 - 8) = 790. The health panel and source label both get
        /// max(floor, 790 - 154 - 10) = 626. Below about 842 client width the 820 floor holds and
        /// the cards keep their narrow positions.
        /// </summary>
        private void ResizeRouteCards()
        {
            if (_routeCardsPanel == null || _routeCardsPanel.IsDisposed)
            {
                return;
            }

            int width = Math.Max(820, _routeCardsPanel.ClientSize.Width - 22);
            foreach (var controls in _routeCards.Values)
            {
                controls.Card.Width = width;
                controls.EnableToggle.Left = Math.Max(586, width - controls.EnableToggle.Width - 12);
                controls.EditButton.Left = Math.Max(502, controls.EnableToggle.Left - controls.EditButton.Width - 8);
                // Keeps the edit button on the same row as the toggle, whatever the toggle's top
                // is.
                controls.EditButton.Top = controls.EnableToggle.Top;
                controls.RouteHealthPanel.Width = Math.Max(260, controls.EditButton.Left - controls.RouteHealthPanel.Left - 10);
                controls.SourceLabel.Width = Math.Max(240, controls.EditButton.Left - controls.SourceLabel.Left - 10);
                // Must run after the health panel width is set, because tile widths are derived
                // from it.
                ConfigureRouteMiniHealthTiles(controls);
            }
        }

        /// <summary>
        /// With a stored snapshot, shows it with green text and the capture time as HH:mm:ss, or
        /// "Snapshot ready" if no time was recorded. Without one, it clears the box and colours the
        /// text amber for a started route, grey otherwise. Receive routes always read "Receive
        /// preview pending", whether started or not.
        /// </summary>
        private void UpdateRouteCardSnapshot(EncoderRoute route, RouteCardControls controls)
        {
            if (_routeSnapshots.TryGetValue(route, out var snapshot))
            {
                ReplacePictureBoxImage(controls.SnapshotBox, snapshot);
                controls.SnapshotStatusLabel.ForeColor = Color.FromArgb(105, 235, 135);
                controls.SnapshotStatusLabel.Text = _routeSnapshotCapturedAt.TryGetValue(route, out var capturedAt)
                    ? $"Updated {capturedAt:HH:mm:ss}"
                    : "Snapshot ready";
                return;
            }

            ReplacePictureBoxImage(controls.SnapshotBox, null);
            controls.SnapshotStatusLabel.ForeColor = IsRouteStarted(route)
                ? Color.FromArgb(244, 198, 87)
                : Color.FromArgb(174, 182, 192);
            controls.SnapshotStatusLabel.Text = route.Direction == RouteDirection.Receive
                ? "Receive preview pending"
                : IsRouteStarted(route)
                    ? "Waiting for frame"
                    : "No snapshot";
        }

        /// <summary>
        /// Puts a new Bitmap copy of the source in the box, so disposing the box's old image can
        /// never affect the stored snapshot. The old image is disposed only after the new one is
        /// assigned, so the box never holds a disposed image. Passing null just clears the box and
        /// disposes the old image.
        /// </summary>
        private static void ReplacePictureBoxImage(PictureBox pictureBox, Image? source)
        {
            var previous = pictureBox.Image;
            pictureBox.Image = source == null ? null : new Bitmap(source);
            previous?.Dispose();
        }

        /// <summary>
        /// A route without a card makes the whole list rebuild, and this call then returns without
        /// filling any labels.
        /// </summary>
        private void UpdateRouteCard(EncoderRoute route)
        {
            if (!_routeCards.TryGetValue(route, out var controls))
            {
                RebuildRouteCards();
                return;
            }

            controls.NameLabel.Text = string.IsNullOrWhiteSpace(route.Name) ? "(unnamed route)" : route.Name;
            controls.PhoneLabel.Text = string.IsNullOrWhiteSpace(route.PhoneNumber) ? "phone: -" : route.PhoneNumber;
            controls.DestinationLabel.Text = FormatRouteDestination(route);
            controls.StandardLabel.Text = route.OutputSizeLabel;
            // Zero or negative frame rates mean the output keeps the source rate; otherwise "0.##"
            // gives "30 fps" for 30 and "29.97 fps" for 29.97.
            controls.FpsLabel.Text = route.OutputFrameRate > 0
                ? $"{route.OutputFrameRate:0.##} fps"
                : "source fps";
            controls.BitrateLabel.Text = $"{route.VideoBitrateKbps} / {route.AudioBitrateKbps} kbps";
            controls.CodecLabel.Text = route.VideoCodec + " / " + route.AudioCodec;
            controls.SourceLabel.Text = FormatRouteInputSource(route);
            var displayStatus = GetRouteDisplayStatus(route);
            controls.StatusLabel.Text = displayStatus;
            controls.StatusLabel.BackColor = GetRouteStatusBackColor(displayStatus);
            bool routeStarted = IsRouteStarted(route);
            // The toggle follows IsRouteStarted rather than route.Enabled, so an enabled but
            // stopped route still offers "Start Feed".
            controls.EnableToggle.Checked = routeStarted;
            controls.EnableToggle.Text = routeStarted ? "Stop Feed" : "Start Feed";
            controls.EnableToggle.BackColor = routeStarted
                ? Color.FromArgb(48, 159, 242)
                : Color.FromArgb(55, 64, 74);
            controls.EnableToggle.ForeColor = routeStarted ? Color.Black : Color.White;
            UpdateRouteCardSnapshot(route, controls);
            UpdateRouteCardHealthTiles(route, controls);
            // GetSelectedRoute can itself store a fallback route in _selectedRoute, so this
            // highlight may land on a route nobody clicked.
            controls.Card.BackColor = GetSelectedRoute() == route
                ? Color.FromArgb(30, 42, 54)
                : Color.FromArgb(24, 28, 32);

            var selected = GetSelectedRoute();
            // An encoding route always pushes itself to the health strip. The selected route does
            // so only when no route is encoding, so a running feed is not hidden by selecting an
            // idle one.
            if (IsRouteEncoding(route) || (selected == route && !_routes.Any(IsRouteEncoding)))
            {
                UpdateHealthStrip(route);
            }
        }

        /// <summary>
        /// Decides the status in priority order. A disabled route reads "Disabled". "Stopping"
        /// shows only while a global stop is in progress and this route still encodes. Otherwise
        /// any non-blank route.Status shows, and "Idle" is the last fallback.
        /// </summary>
        private string GetRouteDisplayStatus(EncoderRoute route)
        {
            if (!route.Enabled)
            {
                return "Disabled";
            }

            if (_stopRoutesInProgress && IsRouteEncoding(route))
            {
                return "Stopping";
            }

            if (!string.IsNullOrWhiteSpace(route.Status))
            {
                return route.Status;
            }

            return "Idle";
        }

        /// <summary>
        /// Picks one of four layouts for the five tiles. A disabled route gets all tiles Disabled
        /// at 0. During a global stop, an encoding route gets all tiles Warning at 55. A receive
        /// route still waiting for its first frame gets fixed Waiting and Starting tiles. In every
        /// other case each tile's state comes from the progress strings and status.
        /// </summary>
        private void UpdateRouteCardHealthTiles(EncoderRoute route, RouteCardControls controls)
        {
            if (!route.Enabled)
            {
                SetHealthTile(controls.VideoHealthTile, RouteHealthState.Disabled, 0, "Disabled", route.OutputSizeLabel);
                SetHealthTile(controls.AudioHealthTile, RouteHealthState.Disabled, 0, "Disabled", route.AudioCodec.ToUpperInvariant());
                SetHealthTile(controls.EncoderHealthTile, RouteHealthState.Disabled, 0, "Disabled", "Route off");
                SetHealthTile(controls.OutputHealthTile, RouteHealthState.Disabled, 0, "Disabled", CompactHealthDetail(FormatRouteDestination(route), 22));
                SetHealthTile(controls.SignalHealthTile, RouteHealthState.Disabled, 0, "Disabled", "Route off");
                return;
            }

            bool routeRunning = IsRouteEncoding(route);
            string status = string.IsNullOrWhiteSpace(route.Status) ? "Idle" : route.Status;
            // Null progress becomes empty so the Contains checks and helpers below never see null.
            string encoderProgress = route.EncoderProgress ?? "";
            string audioProgress = route.AudioProgress ?? "";
            if (_stopRoutesInProgress && routeRunning)
            {
                SetHealthTile(controls.VideoHealthTile, RouteHealthState.Warning, 55, "Stopping", route.OutputSizeLabel);
                SetHealthTile(controls.AudioHealthTile, RouteHealthState.Warning, 55, "Stopping", route.AudioCodec.ToUpperInvariant());
                SetHealthTile(controls.EncoderHealthTile, RouteHealthState.Warning, 55, "Stopping", CompactHealthDetail(route.VideoCodec, 18));
                SetHealthTile(controls.OutputHealthTile, RouteHealthState.Warning, 55, "Stopping", CompactHealthDetail(FormatRouteDestination(route), 22));
                SetHealthTile(controls.SignalHealthTile, RouteHealthState.Warning, 55, "Stopping", CompactHealthDetail(string.IsNullOrWhiteSpace(route.Name) ? "Route" : route.Name, 18));
                return;
            }

            if (IsReceiveWaitingForFirstFrame(route))
            {
                SetHealthTile(controls.VideoHealthTile, RouteHealthState.Warning, 35, "Waiting", route.OutputSizeLabel);
                SetHealthTile(controls.AudioHealthTile, RouteHealthState.Warning, 20, "Waiting", route.AudioCodec.ToUpperInvariant());
                SetHealthTile(controls.EncoderHealthTile, RouteHealthState.Starting, 45, "FFmpeg", "No frames yet");
                SetHealthTile(controls.OutputHealthTile, RouteHealthState.Starting, 45, route.Kind.ToString().ToUpperInvariant(),
                    CompactHealthDetail(route.EncoderProgress ?? "", 22));
                SetHealthTile(controls.SignalHealthTile, RouteHealthState.Warning, 35, CompactHealthDetail(
                    string.IsNullOrWhiteSpace(route.Name) ? "Receive" : route.Name, 18), "No video yet");
                return;
            }

            // Video is Good at 100 when encoding with a non-zero frame rate, Warning at 55 when
            // encoding at zero fps, and Idle at 10 when not encoding.
            var videoState = routeRunning
                ? (IsZeroFps(encoderProgress) ? RouteHealthState.Warning : RouteHealthState.Good)
                : RouteHealthState.Idle;
            SetHealthTile(
                controls.VideoHealthTile,
                videoState,
                videoState == RouteHealthState.Good ? 100 : (routeRunning ? 55 : 10),
                CompactRouteVideoValue(route),
                CompactRouteFpsValue(route));

            var audioState = GetAudioHealthState(audioProgress, routeRunning);
            // Audio maps Good to 100, Warning to 45, Starting to 55 and any other state, Idle
            // included, to 10.
            SetHealthTile(
                controls.AudioHealthTile,
                audioState,
                audioState == RouteHealthState.Good ? 100 : audioState == RouteHealthState.Warning ? 45 : audioState == RouteHealthState.Starting ? 55 : 10,
                CompactRouteAudioValue(route, audioProgress),
                CompactRouteAudioLevelDetail(route, audioProgress));

            var encoderState = GetStatusHealthState(status);
            // Encoder and output use the same map as audio, except that Starting gives 65 rather
            // than 55.
            SetHealthTile(
                controls.EncoderHealthTile,
                encoderState,
                encoderState == RouteHealthState.Good ? 100 : encoderState == RouteHealthState.Warning ? 45 : encoderState == RouteHealthState.Starting ? 65 : 10,
                CompactHealthDetail(route.VideoCodec, 18),
                $"{route.AudioCodec.ToUpperInvariant()} {route.AudioBitrateKbps}k");

            var outputState = GetOutputHealthState(status, routeRunning);
            SetHealthTile(
                controls.OutputHealthTile,
                outputState,
                outputState == RouteHealthState.Good ? 100 : outputState == RouteHealthState.Warning ? 45 : outputState == RouteHealthState.Starting ? 65 : 10,
                route.Kind.ToString().ToUpperInvariant(),
                CompactHealthDetail(FormatRouteDestination(route), 22));

            // The signal tile shows one merged state from the other four, with its own number per
            // state and an empty detail line.
            var overallState = MergeHealthStates(videoState, audioState, encoderState, outputState);
            SetHealthTile(
                controls.SignalHealthTile,
                overallState,
                overallState switch
                {
                    RouteHealthState.Good => 100,
                    RouteHealthState.Warning => 55,
                    RouteHealthState.Starting => 65,
                    RouteHealthState.Error => 20,
                    RouteHealthState.Disabled => 0,
                    _ => 10
                },
                CompactHealthDetail(string.IsNullOrWhiteSpace(route.Name) ? "Route" : route.Name, 18),
                "");
        }

        /// <summary>
        /// Shortens the formatted bitrate, for example "2500 kbit/s" becomes "2500k". A blank or
        /// "-" result falls back to the output size label.
        /// </summary>
        private static string CompactRouteVideoValue(EncoderRoute route)
        {
            string bitrate = FormatRouteVideoBitrate(route).Replace(" kbit/s", "k", StringComparison.OrdinalIgnoreCase);
            if (!string.IsNullOrWhiteSpace(bitrate) && bitrate != "-")
            {
                return bitrate;
            }

            return route.OutputSizeLabel;
        }

        /// <summary>
        /// Drops the space before the unit, so "30 fps" becomes "30fps"; matching ignores case.
        /// </summary>
        private static string CompactRouteFpsValue(EncoderRoute route)
        {
            return FormatRouteFps(route).Replace(" fps", "fps", StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        /// Trim removes the joining space when either part is empty.
        /// </summary>
        private static string CompactRouteVideoDetail(EncoderRoute route)
        {
            return $"{CompactRouteVideoValue(route)} {CompactRouteFpsValue(route)}".Trim();
        }

        /// <summary>
        /// Only live audio progress, marked by "audio=live", is searched for a token ending in
        /// "kHz". Otherwise, or when no such token is found, it shows codec and bitrate, for
        /// example "AAC 128k" for codec "aac" at 128.
        /// </summary>
        private static string CompactRouteAudioValue(EncoderRoute route, string audioProgress)
        {
            if (audioProgress.Contains("audio=live", StringComparison.OrdinalIgnoreCase))
            {
                var channels = ExtractAudioToken(audioProgress, "kHz");
                if (!string.IsNullOrWhiteSpace(channels))
                {
                    return channels;
                }
            }

            return $"{route.AudioCodec.ToUpperInvariant()} {route.AudioBitrateKbps}k";
        }

        /// <summary>
        /// For live audio it joins the "ch" token and the level, with " dB" shortened to "dB".
        /// Parts that are blank or "-" are dropped, and the rest are joined with " | ". Without
        /// live audio it is just the bitrate, such as "128k".
        /// </summary>
        private static string CompactRouteAudioLevelDetail(EncoderRoute route, string audioProgress)
        {
            if (audioProgress.Contains("audio=live", StringComparison.OrdinalIgnoreCase))
            {
                var channels = ExtractAudioToken(audioProgress, "ch");
                var level = FormatAudioLevel(audioProgress).Replace(" dB", "dB", StringComparison.OrdinalIgnoreCase);
                return string.Join(" | ", new[] { channels, level }.Where(value => !string.IsNullOrWhiteSpace(value) && value != "-"));
            }

            return $"{route.AudioBitrateKbps}k";
        }

        /// <summary>
        /// Joins the value and the level detail with " | ", skipping either part when blank.
        /// </summary>
        private static string CompactRouteAudioDetail(EncoderRoute route, string audioProgress)
        {
            return string.Join(" | ", new[]
                {
                    CompactRouteAudioValue(route, audioProgress),
                    CompactRouteAudioLevelDetail(route, audioProgress)
                }
                .Where(value => !string.IsNullOrWhiteSpace(value)));
        }

        /// <summary>
        /// Refreshes every card first; the final UpdateHealthStrip(null) runs last, so whatever the
        /// loop pushed to the strip is followed by a call without a route.
        /// </summary>
        private void RefreshAllRouteCards()
        {
            foreach (var route in _routes)
            {
                UpdateRouteCard(route);
            }

            UpdateHealthStrip(null);
        }

        /// <summary>
        /// Sets _selectedRoute before anything else so GetSelectedRoute, called from
        /// UpdateRouteCard, already sees the new route. A route missing from _routes or beyond the
        /// grid's rows leaves the grid untouched but still becomes selected.
        /// </summary>
        private void SelectRoute(EncoderRoute route)
        {
            var previous = _selectedRoute;
            _selectedRoute = route;
            var rowIndex = _routes.IndexOf(route);
            if (rowIndex >= 0 && rowIndex < _routesGrid.Rows.Count)
            {
                // Raised only while the grid selection is being set in code, and reset in finally
                // so an exception cannot leave it stuck on.
                _suppressRouteGridSelectionChanged = true;
                try
                {
                    _routesGrid.ClearSelection();
                    _routesGrid.Rows[rowIndex].Selected = true;
                    // Puts the current cell in the second column when there is one, else in the
                    // first.
                    _routesGrid.CurrentCell = _routesGrid.Rows[rowIndex].Cells[Math.Min(1, _routesGrid.Columns.Count - 1)];
                }
                finally
                {
                    _suppressRouteGridSelectionChanged = false;
                }
            }

            SyncPhoneOverlayControlsFromRoute();
            RefreshEncoderSummary();
            // Repaints the previous card so its selected background is removed; reselecting the
            // same route skips this.
            if (previous != null && previous != route)
            {
                UpdateRouteCard(previous);
            }

            UpdateRouteCard(route);
            UpdateHealthStrip(route);
            UpdateMasterRoutePreview(route);
        }

        /// <summary>
        /// Returns the stored route while it is still in _routes. Otherwise it falls back, in
        /// order, to the grid's current row, the first encoding route, the first enabled route,
        /// then the first route. Each fallback is stored in _selectedRoute as a side effect. The
        /// result is null when _routes is empty and the grid's current row holds no EncoderRoute.
        /// </summary>
        private EncoderRoute? GetSelectedRoute()
        {
            if (_selectedRoute != null && _routes.Contains(_selectedRoute))
            {
                return _selectedRoute;
            }

            if (_routesGrid?.CurrentRow?.DataBoundItem is EncoderRoute gridRoute)
            {
                _selectedRoute = gridRoute;
                return _selectedRoute;
            }

            _selectedRoute = _routes.FirstOrDefault(IsRouteEncoding)
                ?? _routes.FirstOrDefault(route => route.Enabled)
                ?? _routes.FirstOrDefault();
            return _selectedRoute;
        }

        /// <summary>
        /// Does nothing until both preview controls exist. It always hides the preview first, so a
        /// null route or a route with no preview source leaves it hidden. Otherwise it points
        /// _ndiPreview at the source name, shows it, and brings the source-select button to the
        /// front.
        /// </summary>
        private void UpdateMasterRoutePreview(EncoderRoute? route)
        {
            if (_routeSnapshotPreview == null || _routeSnapshotPreviewStatus == null)
            {
                return;
            }

            HideMasterRoutePreview();

            if (route == null)
            {
                return;
            }

            if (TryGetRoutePreviewSource(route, out var sourceName))
            {
                _ndiPreview.SourceFullName = sourceName;
                _ndiPreview.ToggleBackgroundVisibility(true);
                _selectNdiSourceButton?.BringToFront();
                return;
            }
        }
    }
}
