/*
 * Tracks the chosen NDI source, drives starting, stopping and restarting of the router engine's
 * routes, and keeps the encoder badge, encoder summary and two health tiles in line with route
 * state. Picking a child node in the source tree records the source, resets the input metadata
 * labels, rebuilds the command preview and restarts routes that are already running. The flags
 * _stopRoutesInProgress, _manualRestartInProgress and _restartRoutesAfterSourceChange keep stop,
 * manual restart and source-change restart from re-entering themselves, and the badge code reads
 * the stop flag. The health tiles are built from the selected source, the resolution label text
 * and each route's Status and AudioProgress strings.
 */
using NewTek;
using JalteTec.Controls;
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Forms;
using JalteTec.Models;
using JalteTec.Services;

namespace JalteTec;

public partial class Form1 : Form
{
	/// <summary>
	/// Closes the picker without destroying the shared panel, so it can be shown again later.
	/// </summary>
	private void HideNdiSourcePicker()
	{
		CloseNdiSourcePicker(destroyPanel: false);
	}

	/// <summary>
	/// With destroyPanel false, the panel is moved back onto this form before the picker form is
	/// disposed, because disposing a form also disposes the controls it still holds. With
	/// destroyPanel true, the panel goes down with the form. If there is no live picker form, the
	/// panel is only hidden.
	/// </summary>
	private void CloseNdiSourcePicker(bool destroyPanel)
	{
		Form ndiSourcePickerForm = _ndiSourcePickerForm;
		if (ndiSourcePickerForm != null && !((Control)ndiSourcePickerForm).IsDisposed)
		{
			if (!destroyPanel)
			{
				ReleaseNdiSourcePickerPanel();
			}
			ndiSourcePickerForm.Close();
			((Component)ndiSourcePickerForm).Dispose();
			// Clearing the field makes the next call take the no-form branch.
			_ndiSourcePickerForm = null;
		}
		else if (!destroyPanel && !((Control)_ndiSourcePickerPanel).IsDisposed)
		{
			((Control)_ndiSourcePickerPanel).Visible = false;
		}
	}

	/// <summary>
	/// Detaches the panel from whatever host it is on and parks it hidden, undocked and at the back
	/// of this form at a fixed location and size. The Contains check keeps it from being added
	/// twice.
	/// </summary>
	private void ReleaseNdiSourcePickerPanel()
	{
		if (!((Control)_ndiSourcePickerPanel).IsDisposed)
		{
			((Control)_ndiSourcePickerPanel).Visible = false;
			((Control)_ndiSourcePickerPanel).Dock = System.Windows.Forms.DockStyle.None;
			((Control)_ndiSourcePickerPanel).Parent?.Controls.Remove((Control)(object)_ndiSourcePickerPanel);
			if (!((Control)this).Controls.Contains((Control)(object)_ndiSourcePickerPanel))
			{
				((Control)this).Controls.Add((Control)(object)_ndiSourcePickerPanel);
			}
			((Control)_ndiSourcePickerPanel).Location = new Point(1102, 22);
			((Control)_ndiSourcePickerPanel).Size = new Size(311, 302);
			((Control)_ndiSourcePickerPanel).SendToBack();
		}
	}

	/// <summary>
	/// Only child nodes are sources: the parent node's text is the computer name. The suppress flag
	/// lets code change the selection without triggering a source change.
	/// </summary>
	private void TreeViewNdiSourcesAfterSelect(object? sender, TreeViewEventArgs e)
	{
		if (!_suppressNdiSourceSelection && e.Node != null && e.Node.Parent != null)
		{
			SetSelectedNdiSource(e.Node.Parent.Text, e.Node.Text);
			HideNdiSourcePicker();
		}
	}

	private void SetSelectedNdiSource(string computerName, string sourceName)
	{
		// Example: computer "STUDIO" and source "Cam 1" give "STUDIO (Cam 1)" as the stored and
		// previewed name, while the label shows "STUDIO / Cam 1".
		string text = computerName + " (" + sourceName + ")";
		_selectedSourceName = text;
		((Control)_selectedNdiSourceLabel).Text = computerName + " / " + sourceName;
		ResetVideoInputMetadata();
		_ndiPreview.SourceFullName = text;
		_ndiPreview.ToggleBackgroundVisibility(show: true);
		RefreshCommandPreview();
		AppendLog("Previewing NDI source: " + computerName + " / " + sourceName);
		// Has an effect only when the engine is already running.
		RestartRoutesForSourceChange();
	}

	/// <summary>
	/// Empties the stored name, which later makes UpdateHealthStrip show the source tile as Idle.
	/// </summary>
	private void ClearSelectedNdiSource()
	{
		_selectedSourceName = "";
		((Control)_selectedNdiSourceLabel).Text = "None";
		ResetVideoInputMetadata();
		_ndiPreview.ClearBackgroundSource();
		RefreshCommandPreview();
		AppendLog("Cleared NDI preview source.");
		RestartRoutesForSourceChange();
	}

	/// <summary>
	/// The flag blocks a nested restart if something in this sequence changes the source again. The
	/// finally block always clears it, but an exception from StopAll or Start still reaches the
	/// caller.
	/// </summary>
	private void RestartRoutesForSourceChange()
	{
		if (_restartRoutesAfterSourceChange || !_routerEngine.IsRunning)
		{
			return;
		}
		_restartRoutesAfterSourceChange = true;
		try
		{
			AppendLog("Master source changed. Restarting active routes with the selected NDI source.");
			_routerEngine.StopAll();
			// The path is re-read from the text box on every restart, so edits take effect without
			// a full stop.
			_routerEngine.FfmpegPath = ((Control)_ffmpegPathTextBox).Text.Trim();
			_routerEngine.Start(GetSelectedSourceName(), _routes);
			((Control)_startButton).Enabled = false;
			((Control)_stopButton).Enabled = true;
			UpdateEncoderStatusBadge();
			((Control)_routesGrid).Refresh();
			RefreshAllRouteCards();
		}
		finally
		{
			_restartRoutesAfterSourceChange = false;
		}
	}

	private void ResetVideoInputMetadata()
	{
		((Control)_videoInputResolutionLabel).Text = "Waiting";
		((Control)_videoInputFrameRateLabel).Text = "Waiting";
		((Control)_videoInputModeLabel).Text = "NDI";
		((Control)_videoInputAudioLabel).Text = "Embedded";
	}

	/// <summary>
	/// Calls from worker threads are queued to the UI thread with BeginInvoke and then return
	/// without waiting. The metadata is pipe-separated as resolution|fps|mode|audio. For example,
	/// "1920x1080|29.97|Progressive|Stereo" sets the frame-rate label to "29.97 fps", while "Auto"
	/// stays as it is.
	/// </summary>
	private void UpdateVideoInputMetadata(string metadata)
	{
		if (base.InvokeRequired)
		{
			((Control)this).BeginInvoke((Action)(() => UpdateVideoInputMetadata(metadata)));
			return;
		}
		string[] array = metadata.Split('|');
		// With fewer than four fields the labels keep their old text, but the health strip is
		// still refreshed below. Fields after the fourth are ignored.
		if (array.Length >= 4)
		{
			((Control)_videoInputResolutionLabel).Text = array[0];
			((Control)_videoInputFrameRateLabel).Text = ((array[1] == "Auto") ? "Auto" : (array[1] + " fps"));
			((Control)_videoInputModeLabel).Text = array[2];
			((Control)_videoInputAudioLabel).Text = array[3];
		}
		UpdateHealthStrip();
	}

	/// <summary>
	/// This is async void, so callers cannot await it or catch its errors, which is why the catch
	/// below logs failures. The stop flag set by SetStoppingVisualState makes a second click return
	/// at once.
	/// </summary>
	private async void StopRoutes()
	{
		if (_stopRoutesInProgress)
		{
			return;
		}
		// Refresh and Task.Yield let the "stopping" badge and wait cursor paint before the stop
		// work begins.
		SetStoppingVisualState(stopping: true);
		((Control)this).Refresh();
		await Task.Yield();
		try
		{
			AppendLog("Stopping all routes.");
			// StopAll runs on the thread pool so the UI stays responsive while routes shut down.
			Task stopTask = Task.Run(delegate
			{
				_routerEngine.StopAll();
			});
			// Waits at most 8 seconds. On timeout, the stop task keeps running unobserved, and the
			// UI still leaves the stopping state in the finally block.
			if (await Task.WhenAny(stopTask, Task.Delay(TimeSpan.FromSeconds(8.0))).ConfigureAwait(continueOnCapturedContext: true) == stopTask)
			{
				await stopTask.ConfigureAwait(continueOnCapturedContext: true);
				AppendLog("All routes stopped.");
			}
			else
			{
				AppendLog("Route stop cleanup is still finishing in the background.");
			}
			((Control)_routesGrid).Refresh();
			RefreshAllRouteCards();
			UpdateHealthStrip();
		}
		catch (Exception ex2)
		{
			AppendLog("Stop failed: " + ex2.Message);
		}
		finally
		{
			// Always runs, so the stop flag is cleared even after a failure or timeout. The badge
			// is then recomputed from the engine's actual state.
			SetStoppingVisualState(stopping: false);
			UpdateEncoderStatusBadge();
		}
	}

	/// <summary>
	/// Sets the flag that StopRoutes and UpdateEncoderStatusBadge read. The stop button and button1
	/// are disabled in both directions; when stopping is false, a later UpdateEncoderStatusBadge
	/// call re-enables button1 if routes are running.
	/// </summary>
	private void SetStoppingVisualState(bool stopping)
	{
		_stopRoutesInProgress = stopping;
		if ((object)_encoderStatusBadge != null)
		{
			((Control)_encoderStatusBadge).Text = (stopping ? "stopping" : "off line");
			((Control)_encoderStatusBadge).BackColor = (stopping ? Color.FromArgb(238, 154, 42) : Color.FromArgb(48, 159, 242));
			((Control)_encoderStatusBadge).ForeColor = Color.White;
		}
		((Control)_startButton).Enabled = !stopping;
		((Control)_stopButton).Enabled = false;
		((Control)button1).Enabled = false;
		((Control)this).UseWaitCursor = stopping;
		((Control)this).Cursor = (stopping ? Cursors.WaitCursor : Cursors.Default);
	}

	/// <summary>
	/// Does nothing unless the engine is running. Unlike StopRoutes, StopAll runs on the UI thread
	/// here, followed by a 500 ms pause before Start.
	/// </summary>
	private async Task RestartRoutes()
	{
		if (_manualRestartInProgress || !_routerEngine.IsRunning)
		{
			return;
		}
		_manualRestartInProgress = true;
		((Control)_startButton).Enabled = false;
		((Control)_stopButton).Enabled = false;
		((Control)button1).Enabled = false;
		AppendLog("Refreshing all active routes.");
		try
		{
			_routerEngine.StopAll();
			((Control)_routesGrid).Refresh();
			RefreshAllRouteCards();
			UpdateEncoderStatusBadge();
			UpdateHealthStrip();
			// Control comes back on the UI thread, so the text box and buttons can be used after
			// the delay.
			await Task.Delay(500).ConfigureAwait(continueOnCapturedContext: true);
			_routerEngine.FfmpegPath = ((Control)_ffmpegPathTextBox).Text.Trim();
			_routerEngine.Start(GetSelectedSourceName(), _routes);
			((Control)_startButton).Enabled = false;
			((Control)_stopButton).Enabled = true;
			UpdateHealthStrip();
			AppendLog("Refresh All command sent.");
		}
		catch (Exception ex)
		{
			// On failure the buttons are set as if stopped, and the finally block still refreshes
			// everything from the actual state.
			AppendLog("Refresh All failed: " + ex.Message);
			((Control)_startButton).Enabled = true;
			((Control)_stopButton).Enabled = false;
		}
		finally
		{
			_manualRestartInProgress = false;
			UpdateEncoderStatusBadge();
			((Control)_routesGrid).Refresh();
			RefreshAllRouteCards();
			UpdateHealthStrip();
		}
}

	/// <summary>
	/// "stopping" takes priority. Otherwise the badge shows running when the engine reports running
	/// or any route has an encoding status, and button1 is enabled only in that case and only when
	/// no manual restart is underway.
	/// </summary>
	private void UpdateEncoderStatusBadge()
	{
		if ((object)_encoderStatusBadge != null)
		{
			bool flag = _routerEngine.IsRunning || _routes.Any(IsRouteEncoding);
			if (_stopRoutesInProgress)
			{
				((Control)_encoderStatusBadge).Text = "stopping";
				((Control)_encoderStatusBadge).BackColor = Color.FromArgb(238, 154, 42);
				((Control)_encoderStatusBadge).ForeColor = Color.White;
				if ((object)button1 != null)
				{
					((Control)button1).Enabled = false;
				}
			}
			else
			{
				((Control)_encoderStatusBadge).Text = (flag ? "running" : "off line");
				((Control)_encoderStatusBadge).BackColor = (flag ? Color.FromArgb(44, 174, 74) : Color.FromArgb(48, 159, 242));
				((Control)_encoderStatusBadge).ForeColor = Color.White;
				if ((object)button1 != null)
				{
					((Control)button1).Enabled = flag && !_manualRestartInProgress;
				}
			}
		}
	}

	/// <summary>
	/// With no preview box or no routes, only the summary is refreshed and the preview text is left
	/// as it was. Disabled routes are skipped. Receive routes are previewed with an empty input,
	/// and send routes without a resolved input source get a hint line instead. Blocks are
	/// separated by a blank line.
	/// </summary>
	private void RefreshCommandPreview()
	{
		if ((object)_previewTextBox == null || _routes.Count == 0)
		{
			RefreshEncoderSummary();
			return;
		}
		// Falls back to "ffmpeg" when the text box is null.
		_routerEngine.FfmpegPath = ((Control)_ffmpegPathTextBox)?.Text.Trim() ?? "ffmpeg";
		IEnumerable<string> values = from route in _routes
			where route.Enabled
			select (route.Direction != RouteDirection.Receive) ? ((!string.IsNullOrWhiteSpace(ResolveRouteInputSource(route))) ? _routerEngine.PreviewCommand(ResolveRouteInputSource(route), route) : (route.Name + ": assign a route NDI source or select a master NDI source to preview send command")) : _routerEngine.PreviewCommand("", route);
		((Control)_previewTextBox).Text = string.Join(Environment.NewLine + Environment.NewLine, values);
		RefreshEncoderSummary();
}

	/// <summary>
	/// Chooses a route in this order: the selected route, then the first encoding route, then the
	/// first enabled route, then the first route. Every field shows "-" when there are no routes.
	/// </summary>
	private void RefreshEncoderSummary()
	{
		if ((object)_summaryOutputTypeLabel == null)
		{
			return;
		}
		EncoderRoute selectedRoute = GetSelectedRoute();
		if (selectedRoute == null)
		{
			selectedRoute = _routes.FirstOrDefault(IsRouteEncoding) ?? _routes.FirstOrDefault((EncoderRoute route) => route.Enabled) ?? _routes.FirstOrDefault();
		}
		EncoderRoute encoderRoute = selectedRoute;
		if (encoderRoute == null)
		{
			SetEncoderSummary("-", "-", "-", "-", "-", "-", "-", "-", "-");
			return;
		}
		// Example: Rtmp with Address "host", Port 9000 and Path "/live" shows "host:9000/live".
		// File routes show only the file path, and every other kind shows address:port.
		string text = encoderRoute.Kind switch
		{
			OutputKind.Rtmp => $"{encoderRoute.Address}:{encoderRoute.Port}{encoderRoute.Path}", 
			OutputKind.File => encoderRoute.FilePath, 
			_ => $"{encoderRoute.Address}:{encoderRoute.Port}", 
		};
		// Srt routes show their Mode instead of the kind name.
		string text2 = ((encoderRoute.Kind != OutputKind.Srt) ? encoderRoute.Kind.ToString() : encoderRoute.Mode.ToString());
		string text3 = encoderRoute.Kind.ToString().ToUpperInvariant();
		string text4 = ((!string.IsNullOrWhiteSpace(encoderRoute.Name)) ? encoderRoute.Name : "-");
		SetEncoderSummary(text4, text3, text2, text, encoderRoute.VideoCodec, $"{encoderRoute.VideoBitrateKbps} kbps", $"{encoderRoute.AudioCodec.ToUpperInvariant()} {encoderRoute.AudioBitrateKbps} kbps", "2", encoderRoute.PhoneOverlayEnabled ? "On" : "Off");
	}

	/// <summary>
	/// Uses exact, case-insensitive matches against seven statuses. Any other text, such as
	/// "Stopped", an error message or null, counts as not encoding.
	/// </summary>
	private static bool IsRouteEncoding(EncoderRoute route)
	{
		return string.Equals(route.Status, "Running", StringComparison.OrdinalIgnoreCase) || string.Equals(route.Status, "Starting", StringComparison.OrdinalIgnoreCase) || string.Equals(route.Status, "Connecting", StringComparison.OrdinalIgnoreCase) || string.Equals(route.Status, "Listening", StringComparison.OrdinalIgnoreCase) || string.Equals(route.Status, "Waiting for caller", StringComparison.OrdinalIgnoreCase) || string.Equals(route.Status, "Sending raw", StringComparison.OrdinalIgnoreCase) || string.Equals(route.Status, "Reconnecting", StringComparison.OrdinalIgnoreCase);
	}

	private static bool IsRouteStarted(EncoderRoute route)
	{
		return route.Enabled && IsRouteEncoding(route);
	}

	/// <summary>
	/// True for an enabled receive route that is in an encoding status but not yet "Running" and
	/// has no entry in _routeSnapshots.
	/// </summary>
	private bool IsReceiveWaitingForFirstFrame(EncoderRoute route)
	{
		return route.Enabled && route.Direction == RouteDirection.Receive && !string.Equals(route.Status, "Running", StringComparison.OrdinalIgnoreCase) && !_routeSnapshots.ContainsKey(route) && IsRouteEncoding(route);
	}

	/// <summary>
	/// The source tile has three outcomes: no source gives Idle at 10%. A source whose resolution
	/// label is neither blank nor "Waiting" gives Good at 100%. Any other case gives Starting at
	/// 55%. Because the state is read from the label, ResetVideoInputMetadata returns the tile to
	/// Starting until new metadata arrives.
	/// </summary>
	private void UpdateHealthStrip(EncoderRoute focusRoute = null)
	{
		if ((object)_sourceHealthTile == null || (object)_signalHealthTile == null)
		{
			return;
		}
		string selectedSourceName = GetSelectedSourceName();
		bool num = !string.IsNullOrWhiteSpace(selectedSourceName);
		string text = ((Control)_videoInputResolutionLabel)?.Text ?? "";
		bool flag = num && !string.IsNullOrWhiteSpace(text) && !string.Equals(text, "Waiting", StringComparison.OrdinalIgnoreCase);
		RouteHealthState state = RouteHealthState.Idle;
		if (!num)
		{
			SetHealthTile(_sourceHealthTile, state, 10, "Idle", "Select NDI");
		}
		else if (flag)
		{
			state = RouteHealthState.Good;
			SetHealthTile(_sourceHealthTile, state, 100, CompactHealthDetail(selectedSourceName, 28), "NDI");
		}
		else
		{
			state = RouteHealthState.Starting;
			SetHealthTile(_sourceHealthTile, state, 55, "Waiting", CompactHealthDetail(selectedSourceName, 28));
		}
		UpdateSignalSummaryTile(focusRoute);
	}

	/// <summary>
	/// Uses the same fallback chain as RefreshEncoderSummary, but an explicit focusRoute wins.
	/// </summary>
	private EncoderRoute GetHealthRoute(EncoderRoute focusRoute = null)
	{
		return focusRoute ?? GetSelectedRoute() ?? _routes.FirstOrDefault(IsRouteEncoding) ?? _routes.FirstOrDefault((EncoderRoute route) => route.Enabled) ?? _routes.FirstOrDefault();
	}

	/// <summary>
	/// Blank input counts as zero fps, while text without "fps=" does not. Example: "frame=10
	/// fps=0.0 q=28" reads "0.0" and returns true, "fps=25" returns false, and "fps= 3" reads no
	/// characters because of the space, so it returns false.
	/// </summary>
	private static bool IsZeroFps(string progress)
	{
		if (string.IsNullOrWhiteSpace(progress))
		{
			return true;
		}
		int num = progress.IndexOf("fps=", StringComparison.OrdinalIgnoreCase);
		if (num < 0)
		{
			return false;
		}
		int num2 = num + "fps=".Length;
		int num3 = num2;
		while (num3 < progress.Length && (char.IsDigit(progress[num3]) || progress[num3] == '.' || progress[num3] == '-'))
		{
			num3++;
		}
		if (num3 == num2)
		{
			return false;
		}
		double result;
		return double.TryParse(progress.Substring(num2, num3 - num2), out result) && result <= 0.1;
	}

	/// <summary>
	/// Live markers are checked before "silence", so text containing both is Good. Blank or
	/// unrecognized text while encoding counts as Starting.
	/// </summary>
	private static RouteHealthState GetAudioHealthState(string audioProgress, bool routeEncoding)
	{
		if (!routeEncoding)
		{
			return RouteHealthState.Idle;
		}
		if (string.IsNullOrWhiteSpace(audioProgress))
		{
			return RouteHealthState.Starting;
		}
		if (audioProgress.Contains("audio=live", StringComparison.OrdinalIgnoreCase) || audioProgress.Contains("audio-live", StringComparison.OrdinalIgnoreCase) || audioProgress.Contains("audio live", StringComparison.OrdinalIgnoreCase))
		{
			return RouteHealthState.Good;
		}
		if (audioProgress.Contains("silence", StringComparison.OrdinalIgnoreCase))
		{
			return RouteHealthState.Warning;
		}
		return RouteHealthState.Starting;
	}

	/// <summary>
	/// Order matters: error words are checked first, so "Reconnecting after error" is Error, and
	/// "reconnecting" is checked before "connecting", so reconnects are Warning. Blank or
	/// unrecognized text is Idle.
	/// </summary>
	private static RouteHealthState GetStatusHealthState(string status)
	{
		if (string.IsNullOrWhiteSpace(status))
		{
			return RouteHealthState.Idle;
		}
		if (status.Contains("error", StringComparison.OrdinalIgnoreCase) || status.Contains("failed", StringComparison.OrdinalIgnoreCase) || status.Contains("i/o error", StringComparison.OrdinalIgnoreCase))
		{
			return RouteHealthState.Error;
		}
		if (status.Contains("stopping", StringComparison.OrdinalIgnoreCase) || status.Contains("reconnecting", StringComparison.OrdinalIgnoreCase))
		{
			return RouteHealthState.Warning;
		}
		if (status.Contains("starting", StringComparison.OrdinalIgnoreCase) || status.Contains("connecting", StringComparison.OrdinalIgnoreCase) || status.Contains("sending raw", StringComparison.OrdinalIgnoreCase) || status.Contains("waiting", StringComparison.OrdinalIgnoreCase))
		{
			return RouteHealthState.Starting;
		}
		if (status.Contains("running", StringComparison.OrdinalIgnoreCase) || status.Contains("live", StringComparison.OrdinalIgnoreCase) || status.Contains("connected", StringComparison.OrdinalIgnoreCase))
		{
			return RouteHealthState.Good;
		}
		if (status.Contains("disabled", StringComparison.OrdinalIgnoreCase) || status.Contains("stopped", StringComparison.OrdinalIgnoreCase) || status.Contains("route off", StringComparison.OrdinalIgnoreCase) || status.Contains("idle", StringComparison.OrdinalIgnoreCase))
		{
			return RouteHealthState.Disabled;
		}
		return RouteHealthState.Idle;
	}

	/// <summary>
	/// Any encoding route is Good whatever its status text says. Only non-encoding routes are
	/// judged by their status.
	/// </summary>
	private static RouteHealthState GetOutputHealthState(string status, bool routeEncoding)
	{
		if (!routeEncoding)
		{
			return GetStatusHealthState(status);
		}
		return RouteHealthState.Good;
	}

	/// <summary>
	/// Precedence runs Error, Warning, Starting, Good, Idle, Disabled. An empty array gives
	/// Disabled.
	/// </summary>
	private static RouteHealthState MergeHealthStates(params RouteHealthState[] states)
	{
		if (states.Any((RouteHealthState state) => state == RouteHealthState.Error))
		{
			return RouteHealthState.Error;
		}
		if (states.Any((RouteHealthState state) => state == RouteHealthState.Warning))
		{
			return RouteHealthState.Warning;
		}
		if (states.Any((RouteHealthState state) => state == RouteHealthState.Starting))
		{
			return RouteHealthState.Starting;
		}
		if (states.Any((RouteHealthState state) => state == RouteHealthState.Good))
		{
			return RouteHealthState.Good;
		}
		if (states.Any((RouteHealthState state) => state == RouteHealthState.Idle))
		{
			return RouteHealthState.Idle;
		}
		return RouteHealthState.Disabled;
	}

	/// <summary>
	/// Keeps the percent between 0 and 100 and turns null strings into empty strings.
	/// </summary>
	private static void SetHealthTile(RouteHealthTile tile, RouteHealthState state, int healthPercent, string value, string detail)
	{
		tile.State = state;
		tile.HealthPercent = Math.Clamp(healthPercent, 0, 100);
		tile.Value = value ?? string.Empty;
		tile.Detail = detail ?? string.Empty;
	}

	private static string RouteSignalName(EncoderRoute route)
	{
		if (!string.IsNullOrWhiteSpace(route.Name))
		{
			return route.Name;
		}
		return "Route";
	}

	/// <summary>
	/// Network meters are switched off and zeroed on every call. Only enabled routes in an encoding
	/// status count. Up to two names are listed, with the focus route first. Example: four active
	/// routes show two names plus "+2 more".
	/// </summary>
	private void UpdateSignalSummaryTile(EncoderRoute focusRoute)
	{
		_signalHealthTile.ShowNetworkMeters = false;
		_signalHealthTile.SendPercent = 0;
		_signalHealthTile.ReceivePercent = 0;
		List<EncoderRoute> list = _routes.Where((EncoderRoute route) => route.Enabled && IsRouteEncoding(route)).ToList();
		if (list.Count == 0)
		{
			SetHealthTile(_signalHealthTile, RouteHealthState.Idle, 10, "Idle", "No active routes");
			return;
		}
		List<string> list2 = (from route in list.OrderByDescending((EncoderRoute route) => route == focusRoute).Take(2)
			select RouteSignalName(route)).ToList();
		if (list.Count > list2.Count)
		{
			list2.Add($"+{list.Count - list2.Count} more");
		}
		// A null AudioProgress becomes empty, which maps to Starting and so never raises the
		// warning by itself.
		bool flag = list.Any((EncoderRoute route) => GetStatusHealthState(route.Status) is RouteHealthState.Warning or RouteHealthState.Error || GetAudioHealthState(route.AudioProgress ?? string.Empty, routeEncoding: true) is RouteHealthState.Warning or RouteHealthState.Error);
		RouteHealthState state = (flag ? RouteHealthState.Warning : RouteHealthState.Good);
		string value = ((list.Count == 1) ? "1 route" : $"{list.Count} routes");
		string detail = string.Join("\n", list2);
		// Drops to 65% with a Warning state when any listed route has a warning or error in its
		// status or audio; otherwise the tile is Good at 100%.
		SetHealthTile(_signalHealthTile, state, flag ? 65 : 100, value, detail);
}

	/// <summary>
	/// Blank input returns "-". Example: with maxLength 28, a 40-character name becomes its first
	/// 27 characters plus "...".
	/// </summary>
	private static string CompactHealthDetail(string value, int maxLength)
	{
		if (string.IsNullOrWhiteSpace(value))
		{
			return "-";
		}
		if (value.Length > maxLength)
		{
			return value.Substring(0, Math.Max(0, maxLength - 1)) + "...";
		}
		return value;
	}

	/// <summary>
	/// Uses exact, case-insensitive matches. Statuses not listed, such as "Listening", "Waiting for
	/// caller", error text or null, fall through to the final color.
	/// </summary>
	private static Color GetRouteStatusBackColor(string status)
	{
		if (string.Equals(status, "Running", StringComparison.OrdinalIgnoreCase))
		{
			return Color.FromArgb(44, 174, 74);
		}
		if (string.Equals(status, "Stopping", StringComparison.OrdinalIgnoreCase))
		{
			return Color.FromArgb(238, 154, 42);
		}
		if (string.Equals(status, "Idle", StringComparison.OrdinalIgnoreCase))
		{
			return Color.FromArgb(48, 159, 242);
		}
		if (string.Equals(status, "Starting", StringComparison.OrdinalIgnoreCase) || string.Equals(status, "Connecting", StringComparison.OrdinalIgnoreCase) || string.Equals(status, "Sending raw", StringComparison.OrdinalIgnoreCase))
		{
			return Color.FromArgb(48, 159, 242);
		}
		if (string.Equals(status, "Disabled", StringComparison.OrdinalIgnoreCase) || string.Equals(status, "Stopped", StringComparison.OrdinalIgnoreCase))
		{
			return Color.FromArgb(55, 64, 74);
		}
		if (string.Equals(status, "Reconnecting", StringComparison.OrdinalIgnoreCase))
		{
			return Color.FromArgb(245, 161, 42);
		}
		return Color.FromArgb(245, 42, 48);
	}
}
