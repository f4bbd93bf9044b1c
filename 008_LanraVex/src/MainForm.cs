/*
 * Builds and runs the suite manager window: a component list with installed and available
 * versions, plus a licence panel. The constructor works out the install root from the manager's
 * own folder and builds the component catalogue once. It then lays out the controls and wires
 * events, and finally loads the local manifest, the licence panel and the component list, in that
 * order. Each row's available version comes from the online feed when it has one, and from the
 * local manifest otherwise. A token cancelled on close stops a late online result from touching
 * the form.
 */
using System.Diagnostics;
using System.Drawing;
using System.IO;

namespace LanraVex;

/// <summary>
/// The Suite Manager window: the suite's components with installed and available versions, launch,
/// the local and online version manifests, and the suite licence (activate, sync, clear).
/// </summary>
internal sealed class MainForm : Form
{
    // appSettings key of the online update feed; with none set the check is shown as unavailable.
    private const string UpdateFeedSetting = "SuiteUpdateFeedUrl";

    private readonly string _suiteManagerDirectory;
    private readonly string _installRoot;
    private readonly string _updateFeedUrl;
    /// <summary>
    /// Built once by CreateCatalogue; rows are rebuilt from this list on every refresh, and each
    /// row's Tag points back to its entry.
    /// </summary>
    private readonly List<SuiteComponent> _components;
    /// <summary>
    /// Cancelled when the form closes, so an update check still awaiting the network can end early
    /// and skip all UI updates.
    /// </summary>
    private readonly CancellationTokenSource _closing = new();
    /// <summary>
    /// Starts as an empty manifest rather than null, so version lookups work before
    /// LoadLocalManifest runs.
    /// </summary>
    private SuiteManifest _manifest = new();
    /// <summary>
    /// Null until the first update check finishes; readers guard with a null-conditional or a
    /// pattern test.
    /// </summary>
    private OnlineUpdateManifest _online;

    private readonly ListView _componentList = new() { Name = "componentList" };
    private readonly Label _suiteLabel = Theme.Label("", 10, muted: true);
    private readonly Label _updateLabel = Theme.Label("", 10);
    private readonly Label _detailLabel = Theme.Label("", 9, muted: true);
    private readonly Label _statusLabel = Theme.Label("", 9, muted: true);
    private readonly Button _launchButton = new() { Text = "Launch", Width = 110, Height = 30 };
    private readonly Button _checkButton = new() { Text = "Check for updates", Width = 150, Height = 30 };
    private readonly Button _downloadButton = new() { Text = "Download", Width = 100, Height = 30, Enabled = false };
    private readonly Button _notesButton = new() { Text = "Release notes", Width = 120, Height = 30, Enabled = false };

    private readonly Label _licenseLabel = Theme.Label("", 10);
    private readonly TextBox _deviceIdBox = new() { ReadOnly = true, Width = 320 };
    private readonly TextBox _nameBox = new() { Width = 320 };
    private readonly TextBox _emailBox = new() { Width = 320 };
    private readonly TextBox _serialBox = new() { Width = 320 };
    private readonly Button _activateButton = new() { Text = "Activate", Width = 96, Height = 30 };
    private readonly Button _syncButton = new() { Text = "Sync licence", Width = 104, Height = 30 };
    private readonly Button _clearButton = new() { Text = "Clear licence", Width = 104, Height = 30 };
    private readonly Label _licenseMessageLabel = Theme.Label("", 9, muted: true);

    /// <summary>
    /// The normal entry point: it uses the executable's folder and reads the feed URL from
    /// appSettings, with an empty default meaning no feed.
    /// </summary>
    public MainForm()
        : this(AppContext.BaseDirectory, SuiteLicenseManager.ReadSetting(UpdateFeedSetting, string.Empty))
    {
    }

    /// <summary>
    /// Takes the folder and feed URL as arguments, so a caller can point the form at any install
    /// layout without touching the app configuration.
    /// </summary>
    internal MainForm(string suiteManagerDirectory, string updateFeedUrl)
    {
        // The directory is trimmed before its parent is taken because Directory.GetParent of
        // "D:\Suite\Suite Manager\" returns "D:\Suite\Suite Manager" itself. A folder with no
        // parent, such as a drive root, falls back to the folder itself.
        _suiteManagerDirectory = suiteManagerDirectory;
        // LanraVex.exe runs in <install root>\Suite Manager, so the install root is its parent.
        _installRoot = Directory.GetParent(suiteManagerDirectory.TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar))?.FullName ?? suiteManagerDirectory;
        _updateFeedUrl = updateFeedUrl;
        // The catalogue must exist before the refresh calls at the end of the constructor walk it.
        _components = CreateCatalogue();

        Text = "QUARILIX Suite Manager";
        BackColor = Theme.Background;
        ForeColor = Theme.Text;
        ClientSize = new Size(1180, 680);
        StartPosition = FormStartPosition.CenterScreen;

        // Layout comes first so the handlers below attach to controls that are already placed. The
        // handlers must be in place before RefreshComponents selects a row, so that selection
        // raises SelectedIndexChanged.
        BuildLayout();
        _launchButton.Click += (_, _) => LaunchSelected();
        _checkButton.Click += async (_, _) => await CheckForUpdatesAsync();
        _downloadButton.Click += (_, _) => OpenUrl(_online?.DownloadUrl);
        _notesButton.Click += (_, _) => OpenUrl(_online?.NotesUrl);
        _activateButton.Click += async (_, _) => await ActivateAsync();
        _syncButton.Click += async (_, _) => await SyncAsync();
        _clearButton.Click += (_, _) => ConfirmClearLicense();
        _componentList.SelectedIndexChanged += (_, _) => ShowSelectedDetails();
        // The first online check runs once the window is visible, so a slow feed does not delay
        // opening the form.
        Shown += async (_, _) => await CheckForUpdatesAsync();
        // Cancelling here lets CheckForUpdatesAsync see IsCancellationRequested after its await
        // and return without writing to disposed controls.
        FormClosed += (_, _) => _closing.Cancel();

        // The manifest is loaded before RefreshComponents because available versions fall back to
        // it when no online result exists.
        LoadLocalManifest();
        RefreshLicense();
        RefreshComponents();
    }

    /// <summary>
    /// Returns the component catalogue in display order: each application, followed by its
    /// companions at indent level 1. RequiresComponentIds on a companion names its parent's
    /// ComponentId, and entries without a LicenseModuleId show "Not required" in the licence
    /// column.
    /// </summary>
    private static List<SuiteComponent> CreateCatalogue()
    {
        // The suite ships as one release, so a component's fallback version is this Suite Manager's.
        var version = typeof(MainForm).Assembly.GetName().Version?.ToString(3) ?? string.Empty;
        return
        [
            new SuiteComponent
            {
                Name = "QUARILIX NDI", ComponentId = @"apps\ndi", RelativeExePath = @"QUARILIX NDI\BrineTra.exe", Version = version,
                Description = "The graphics program: layouts, items and NDI outputs.", Category = "Application",
                GroupName = "QUARILIX NDI", GroupDescription = "Graphics to NDI, with its companion tools.", SizeLabel = string.Empty,
                LicenseModuleId = LicenseModule.QuarilixNdi, LicenseDisplayName = "QUARILIX NDI",
                LicenseNote = "Without a licence it runs in demo mode without live output."
            },
            new SuiteComponent
            {
                Name = "QUARILIX Item View", ComponentId = @"apps\ndi\itemview", RelativeExePath = @"Item View\ItemView.exe", Version = version,
                Description = "Shows the current item and the clocks sent by Playout, NDI and Host Companion.", Category = "Application",
                GroupName = "QUARILIX NDI", IndentLevel = 1, SizeLabel = string.Empty, RequiresComponentIds = [@"apps\ndi"],
                LicenseModuleId = LicenseModule.ItemView, LicenseDisplayName = "QUARILIX Item View"
            },
            new SuiteComponent
            {
                Name = "Host Message Companion", ComponentId = @"apps\ndi\hostcompanion", RelativeExePath = @"Host Companion\QUARILIXHostCompanion.exe", Version = version,
                Description = "The presenter's clocks and messages.", Category = "Application",
                GroupName = "QUARILIX NDI", IndentLevel = 1, SizeLabel = string.Empty, RequiresComponentIds = [@"apps\ndi"],
                LicenseModuleId = LicenseModule.HostMessaging, LicenseDisplayName = "Host Message Companion"
            },
            new SuiteComponent
            {
                Name = "QUARILIX Playout", ComponentId = @"apps\playout", RelativeExePath = @"QUARILIX Playout\DorviRen.exe", Version = version,
                Description = "Media playout to a preview and NDI.", Category = "Application",
                GroupName = "QUARILIX Playout", GroupDescription = "Playout with its automation tool.", SizeLabel = string.Empty,
                LicenseModuleId = LicenseModule.DorviRen, LicenseDisplayName = "QUARILIX Playout",
                LicenseNote = "Without a licence NDI output is disabled (demo mode)."
            },
            new SuiteComponent
            {
                Name = "QUARILIX Automation Programmer", ComponentId = @"apps\playout\macroremote", RelativeExePath = @"Tools\QUARILIX Automation\QUARILIX_Trigger.exe", Version = version,
                Description = "Programs and sends automation triggers to Playout.", Category = "Tool",
                GroupName = "QUARILIX Playout", IndentLevel = 1, SizeLabel = string.Empty, RequiresComponentIds = [@"apps\playout"]
            },
            new SuiteComponent
            {
                Name = "QUARILIX SRT", ComponentId = @"apps\srt", RelativeExePath = @"QUARILIX SRT\JalteTec.exe", Version = version,
                Description = "Routes video between NDI and SRT, UDP, RTMP or files.", Category = "Application",
                GroupName = "QUARILIX SRT", SizeLabel = string.Empty,
                LicenseModuleId = LicenseModule.QuarilixSrt, LicenseDisplayName = "QUARILIX SRT",
                LicenseNote = "Does not start without a licence."
            },
            new SuiteComponent
            {
                Name = "QUARILIX DBManagement", ComponentId = @"apps\dbmanagement", RelativeExePath = @"QUARILIX DBManagement\DrabeTec.exe", Version = version,
                Description = "Edits the item database, imports spreadsheets and run lists.", Category = "Application",
                GroupName = "QUARILIX DBManagement", SizeLabel = string.Empty,
                LicenseModuleId = LicenseModule.DrabeTec, LicenseDisplayName = "QUARILIX DB Management"
            },
            new SuiteComponent
            {
                Name = "QUARILIX Suite Manager", ComponentId = @"apps\suitemanager", RelativeExePath = @"Suite Manager\LanraVex.exe", Version = version,
                Description = "This program: components, updates and licences.", Category = "Tool",
                GroupName = "QUARILIX Suite Manager", SizeLabel = string.Empty, IsLaunchable = false
            }
        ];
    }

    /// <summary>
    /// Docked controls are laid out in reverse order of addition, so the control added last to a
    /// container claims its edge first.
    /// </summary>
    private void BuildLayout()
    {
        // Stable Name values let these controls be found by name, for example with Controls.Find.
        _suiteLabel.Name = "suiteLabel";
        _updateLabel.Name = "updateLabel";
        _statusLabel.Name = "statusLabel";
        _licenseLabel.Name = "licenseLabel";
        _licenseMessageLabel.Name = "licenseMessageLabel";
        _deviceIdBox.Name = "deviceIdBox";
        _nameBox.Name = "nameBox";
        _emailBox.Name = "emailBox";
        _serialBox.Name = "serialBox";
        _downloadButton.Name = "downloadButton";
        _notesButton.Name = "notesButton";
        // TopDown with WrapContents off stacks the title and the two status labels in one column
        // inside the fixed 96-pixel header.
        var header = new FlowLayoutPanel { Dock = DockStyle.Top, Height = 96, Padding = new Padding(12, 10, 12, 0), BackColor = Theme.Panel, FlowDirection = FlowDirection.TopDown, WrapContents = false };
        header.Controls.Add(Theme.Label("QUARILIX Suite Manager", 16, bold: true));
        header.Controls.Add(_suiteLabel);
        header.Controls.Add(_updateLabel);

        _componentList.View = View.Details;
        _componentList.FullRowSelect = true;
        _componentList.MultiSelect = false;
        _componentList.HideSelection = false;
        _componentList.Dock = DockStyle.Fill;
        _componentList.BackColor = Theme.PanelAlt;
        _componentList.ForeColor = Theme.Text;
        _componentList.Columns.Add("Component", 240);
        _componentList.Columns.Add("Category", 90);
        _componentList.Columns.Add("Installed", 150);
        _componentList.Columns.Add("Available", 90);
        _componentList.Columns.Add("Update", 80);
        _componentList.Columns.Add("Licence", 120);

        var buttons = new FlowLayoutPanel { Dock = DockStyle.Bottom, Height = 44, Padding = new Padding(0, 6, 0, 0), BackColor = Theme.Background };
        foreach (var button in new[] { _launchButton, _checkButton, _downloadButton, _notesButton })
        {
            Theme.StyleButton(button, primary: button == _launchButton);
            buttons.Controls.Add(button);
        }

        // AutoSize is turned off so the fixed heights apply. The detail label keeps room for
        // several description lines, and the status label keeps one line.
        _detailLabel.AutoSize = false;
        _detailLabel.Dock = DockStyle.Bottom;
        _detailLabel.Height = 58;
        _statusLabel.AutoSize = false;
        _statusLabel.Dock = DockStyle.Bottom;
        _statusLabel.Height = 24;

        // Added in this order, the status label docks at the very bottom, the buttons sit above
        // it, and the detail label sits above the buttons. The list fills whatever space remains.
        var left = new Panel { Dock = DockStyle.Fill, Padding = new Padding(12) };
        left.Controls.Add(_componentList);
        left.Controls.Add(_detailLabel);
        left.Controls.Add(buttons);
        left.Controls.Add(_statusLabel);

        // The licence column is docked right at a fixed 360 pixels, so only the left panel grows
        // when the window is resized.
        var licence = new FlowLayoutPanel { Dock = DockStyle.Right, Width = 360, Padding = new Padding(12), BackColor = Theme.Panel, FlowDirection = FlowDirection.TopDown, WrapContents = false };
        licence.Controls.Add(Theme.Label("Suite licence", 12, bold: true));
        licence.Controls.Add(_licenseLabel);
        licence.Controls.Add(Theme.Label("Device ID", 9, muted: true));
        licence.Controls.Add(_deviceIdBox);
        licence.Controls.Add(Theme.Label("Name / company", 9, muted: true));
        licence.Controls.Add(_nameBox);
        licence.Controls.Add(Theme.Label("Email", 9, muted: true));
        licence.Controls.Add(_emailBox);
        licence.Controls.Add(Theme.Label("Serial key", 9, muted: true));
        licence.Controls.Add(_serialBox);
        foreach (var box in new[] { _deviceIdBox, _nameBox, _emailBox, _serialBox })
        {
            box.BackColor = Theme.Input;
            box.ForeColor = Theme.Text;
            box.BorderStyle = BorderStyle.FixedSingle;
        }

        var licenceButtons = new FlowLayoutPanel { Width = 336, Height = 40, BackColor = Theme.Panel };
        Theme.StyleButton(_activateButton, primary: true);
        Theme.StyleButton(_syncButton);
        Theme.StyleButton(_clearButton, danger: true);
        licenceButtons.Controls.AddRange([_activateButton, _syncButton, _clearButton]);
        licence.Controls.Add(licenceButtons);
        // A width limit with height 0 makes the auto-sized label wrap long messages within the
        // 360-pixel column instead of growing sideways.
        _licenseMessageLabel.MaximumSize = new Size(330, 0);
        licence.Controls.Add(_licenseMessageLabel);

        // The header is added last so it docks first and spans the full width. The licence column
        // then takes the right edge below it, and the left panel fills the rest.
        Controls.Add(left);
        Controls.Add(licence);
        Controls.Add(header);
    }

    /// <summary>
    /// Reloads the manifest from the manager folder and install root. The header line shows the
    /// suite version, the build date only when it is not the default value, and the manifest's
    /// source path.
    /// </summary>
    private void LoadLocalManifest()
    {
        _manifest = SuiteManifest.Load(_suiteManagerDirectory, _installRoot);
        _suiteLabel.Text = _manifest.Found
            ? $"Suite {_manifest.SuiteVersion}" + (_manifest.BuildDateUtc == default ? "" : $", built {_manifest.BuildDateUtc:yyyy-MM-dd}") + $"  ({_manifest.SourcePath})"
            : $"No local suite manifest found. Install folder: {_installRoot}";
    }

    /// <summary>
    /// Rebuilds every row from the catalogue, so installed versions, update flags and licence
    /// states are re-read on each call. The previous selection is kept by index, not by component,
    /// with the first row used when nothing was selected.
    /// </summary>
    internal void RefreshComponents()
    {
        var selected = _componentList.SelectedIndices.Count > 0 ? _componentList.SelectedIndices[0] : 0;
        _componentList.BeginUpdate();
        _componentList.Items.Clear();
        foreach (var component in _components)
        {
            var installed = SuiteManifest.GetInstalledVersion(component, _installRoot);
            var available = GetAvailableVersion(component);
            var update = component.TrackUpdates && SuiteManifest.IsUpdateAvailable(installed, available);
            var (licence, colour) = GetLicenseState(component);

            // Subitem colours only take effect with UseItemStyleForSubItems off. Each indent level
            // adds four leading spaces, so companions appear nested under their application.
            var item = new ListViewItem(new string(' ', component.IndentLevel * 4) + component.Name) { Tag = component, UseItemStyleForSubItems = false, ForeColor = Theme.Text, BackColor = Theme.PanelAlt };
            item.SubItems.Add(component.Category, Theme.Muted, Theme.PanelAlt, _componentList.Font);
            item.SubItems.Add(installed, component.IsInstalled(_installRoot) ? Theme.Text : Theme.Muted, Theme.PanelAlt, _componentList.Font);
            item.SubItems.Add(available, Theme.Text, Theme.PanelAlt, _componentList.Font);
            item.SubItems.Add(update ? "Update" : "", Theme.Warning, Theme.PanelAlt, _componentList.Font);
            item.SubItems.Add(licence, colour, Theme.PanelAlt, _componentList.Font);
            _componentList.Items.Add(item);
        }

        _componentList.EndUpdate();
        if (_componentList.Items.Count > 0)
        {
            // Math.Min keeps the restored index inside the list: a saved index of 5 with only 3
            // rows selects the last row, index 2.
            _componentList.Items[Math.Min(selected, _componentList.Items.Count - 1)].Selected = true;
        }

        ShowSelectedDetails();
    }

    /// <summary>
    /// The online version wins only when the feed was found and gives a non-blank value for this
    /// component. Otherwise the local manifest's version is used, which may also be empty.
    /// </summary>
    private string GetAvailableVersion(SuiteComponent component)
    {
        var online = _online is { Found: true } ? _online.GetAvailableVersion(component) : string.Empty;
        return string.IsNullOrWhiteSpace(online) ? _manifest.GetAvailableVersion(component) : online;
    }

    /// <summary>
    /// Returns the text and colour for the licence column. Components with no licence module are
    /// never checked against the licence store.
    /// </summary>
    private static (string Text, Color Colour) GetLicenseState(SuiteComponent component)
    {
        if (string.IsNullOrWhiteSpace(component.LicenseModuleId))
        {
            return ("Not required", Theme.Muted);
        }

        return SuiteLicense.IsModuleLicensed(component.LicenseModuleId)
            ? ("Licensed", Theme.Success)
            : ("Not licensed", Theme.Warning);
    }

    /// <summary>
    /// Null when nothing is selected or when the row's Tag is not a SuiteComponent.
    /// </summary>
    private SuiteComponent SelectedComponent =>
        _componentList.SelectedItems.Count > 0 ? _componentList.SelectedItems[0].Tag as SuiteComponent : null;

    /// <summary>
    /// Builds the detail text from the description, the group description, unmet requirements and
    /// the licence note, and enables Launch for the selected row. With no selection it clears the
    /// text and disables Launch.
    /// </summary>
    private void ShowSelectedDetails()
    {
        var component = SelectedComponent;
        if (component is null)
        {
            _detailLabel.Text = string.Empty;
            _launchButton.Enabled = false;
            return;
        }

        var lines = new List<string> { component.Description };
        if (!string.IsNullOrWhiteSpace(component.GroupDescription))
        {
            lines.Add(component.GroupDescription);
        }

        // Lists only required components that are known to the catalogue and not installed.
        // Unknown ids are dropped, and installed ones are left out, so an empty list adds no
        // "Requires" line.
        var requires = component.RequiresComponentIds
            .Select(id => _components.FirstOrDefault(other => other.ComponentId == id))
            .Where(other => other is not null && !other.IsInstalled(_installRoot))
            .Select(other => other!.Name)
            .ToList();
        if (requires.Count > 0)
        {
            lines.Add("Requires: " + string.Join(", ", requires));
        }

        if (!string.IsNullOrWhiteSpace(component.LicenseNote))
        {
            lines.Add(component.LicenseDisplayName + ": " + component.LicenseNote);
        }

        _detailLabel.Text = string.Join(Environment.NewLine, lines);
        // Launch is enabled only for a launchable component whose executable is present, which
        // leaves the manager's own entry always disabled.
        _launchButton.Enabled = component.IsLaunchable && component.IsInstalled(_installRoot);
    }

    /// <summary>
    /// Starts the selected component and returns its process, or null when nothing launchable is
    /// selected, the executable is missing, or the start throws. Every failure is reported in the
    /// status label rather than thrown.
    /// </summary>
    internal Process LaunchSelected()
    {
        var component = SelectedComponent;
        if (component is null || !component.IsLaunchable)
        {
            return null;
        }

        // The catalogue's paths use backslashes; Mono takes the program's folder (its DLLs) from the path as given.
        var path = Path.Combine(_installRoot, component.RelativeExePath.Replace('\\', Path.DirectorySeparatorChar));
        // Installation is checked only after the path is built, so the message can show where the
        // executable was expected.
        if (!component.IsInstalled(_installRoot))
        {
            _statusLabel.Text = $"{component.Name} is not installed ({path}).";
            return null;
        }

        try
        {
            // The working directory is set to the executable's folder so the program finds files
            // beside it no matter where the manager was started from.
            var process = Process.Start(new ProcessStartInfo(path) { WorkingDirectory = Path.GetDirectoryName(path), UseShellExecute = false });
            _statusLabel.Text = $"Started {component.Name}.";
            return process;
        }
        catch (Exception ex)
        {
            _statusLabel.Text = $"Could not start {component.Name}: {ex.Message}";
            return null;
        }
    }

    /// <summary>
    /// Loads the online manifest, or records why it is unavailable, then updates the header line,
    /// the Download and Notes buttons, and the list. Any exception from the load, including
    /// cancellation on close, becomes an unavailable result rather than escaping the click or Shown
    /// handler.
    /// </summary>
    internal async Task CheckForUpdatesAsync()
    {
        // With no feed configured no request is made, and the Check button stays enabled because
        // it is never disabled on this path.
        if (string.IsNullOrWhiteSpace(_updateFeedUrl))
        {
            _online = OnlineUpdateManifest.Unavailable(string.Empty, $"no update feed is configured (appSettings {UpdateFeedSetting}).");
        }
        else
        {
            // The button is disabled during the request so repeated clicks cannot start
            // overlapping loads that race to set _online.
            _checkButton.Enabled = false;
            _updateLabel.Text = "Checking for updates...";
            try
            {
                _online = await OnlineUpdateManifest.LoadAsync(_updateFeedUrl, _closing.Token);
            }
            catch (Exception ex)
            {
                _online = OnlineUpdateManifest.Unavailable(_updateFeedUrl, ex.Message);
            }

            _checkButton.Enabled = true;
        }

        // Once the form has closed, its labels and list may already be disposed, so nothing below
        // may run.
        if (_closing.IsCancellationRequested)
        {
            return;
        }

        // Optional parts are appended only when non-blank. For example, a found feed with no
        // release date and no notes URL shows just the suite version and the download link.
        _updateLabel.Text = _online.Found
            ? $"Online: suite {_online.SuiteVersion}" + (string.IsNullOrWhiteSpace(_online.ReleaseDate) ? "" : $", released {_online.ReleaseDate}") +
                (string.IsNullOrWhiteSpace(_online.DownloadUrl) ? "" : $"   Download: {_online.DownloadUrl}") +
                (string.IsNullOrWhiteSpace(_online.NotesUrl) ? "" : $"   Notes: {_online.NotesUrl}")
            : $"Update check unavailable: {_online.ErrorMessage}";
        _updateLabel.ForeColor = _online.Found ? Theme.Text : Theme.Warning;
        // Each button follows its own URL, so a feed can offer notes without a download, or the
        // reverse.
        _downloadButton.Enabled = !string.IsNullOrWhiteSpace(_online.DownloadUrl);
        _notesButton.Enabled = !string.IsNullOrWhiteSpace(_online.NotesUrl);
        RefreshComponents();
    }

    /// <summary>
    /// Opens a URL through the shell so the system's default handler is used. Blank input is
    /// ignored, and a failure is shown in the status label.
    /// </summary>
    private void OpenUrl(string url)
    {
        if (string.IsNullOrWhiteSpace(url))
        {
            return;
        }

        try
        {
            Process.Start(new ProcessStartInfo(url) { UseShellExecute = true });
        }
        catch (Exception ex)
        {
            _statusLabel.Text = $"Could not open {url}: {ex.Message}";
        }
    }

    /// <summary>
    /// Re-reads the saved licence and device id and fills the licence panel. When a saved
    /// activation request exists, its name, email and masked serial are copied into the form.
    /// </summary>
    internal void RefreshLicense()
    {
        var summary = SuiteLicenseManager.LoadSummary();
        _deviceIdBox.Text = SuiteLicenseManager.GetMachineId();
        _licenseLabel.Text = summary.Found
            ? string.Join(Environment.NewLine,
                $"Mode: {summary.LicenseMode}",
                $"Customer: {summary.CustomerName}",
                $"Email: {summary.Email}",
                $"Modules: {string.Join(", ", summary.ModuleDisplayNames)}",
                $"Last sync: {summary.LastSyncText} {summary.LastSyncMessage}".TrimEnd(),
                $"Licence folder: {SuiteLicenseManager.SharedLicenseDirectory}")
            : string.Join(Environment.NewLine,
                "No licence is activated on this computer.",
                $"Licence folder: {SuiteLicenseManager.SharedLicenseDirectory}");
        // The width limit makes the multi-line summary wrap within the licence column.
        _licenseLabel.MaximumSize = new Size(330, 0);

        // The form is filled only while the serial box is empty, so a serial the user has typed is
        // never overwritten by a refresh.
        if (SuiteLicenseManager.TryLoadActivationRequest(out var request) && string.IsNullOrEmpty(_serialBox.Text))
        {
            _nameBox.Text = request.CustomerName;
            _emailBox.Text = request.Email;
            _serialBox.Text = request.MaskedSerialKey;
        }
    }

    /// <summary>
    /// Validates the three fields, saves a new request unless the serial is the masked copy, then
    /// activates whatever request is saved. Afterwards it refreshes both the licence panel and the
    /// component list, since licence states may have changed.
    /// </summary>
    internal async Task ActivateAsync()
    {
        var customerName = _nameBox.Text.Trim();
        var email = _emailBox.Text.Trim();
        var serial = _serialBox.Text.Trim();
        // Fields are trimmed first, so input that is only whitespace counts as empty.
        if (customerName.Length == 0 || email.Length == 0 || serial.Length == 0)
        {
            _licenseMessageLabel.Text = "Enter a name/company, email and serial key before activation.";
            return;
        }

        // A serial with "*" is the masked copy of the saved request: that request is sent again.
        if (!serial.Contains('*'))
        {
            SuiteLicenseManager.SaveActivationRequest(customerName, email, serial);
        }

        // Activation always sends the request loaded from storage, not the text boxes. If only a
        // masked serial was entered and nothing is saved, there is no full key to send.
        if (!SuiteLicenseManager.TryLoadActivationRequest(out var request))
        {
            _licenseMessageLabel.Text = "Enter the full serial key: the masked key is only shown for reference.";
            return;
        }

        // The button is disabled while the await runs so a second click cannot send a duplicate
        // activation.
        _activateButton.Enabled = false;
        _licenseMessageLabel.Text = "Activating...";
        var result = await SuiteLicenseManager.ActivateAsync(request);
        _activateButton.Enabled = true;
        // A skipped result still means the request was saved on this device, so that is said
        // before the manager's own message.
        _licenseMessageLabel.Text = result.Skipped
            ? "Activation request saved for this device. " + result.Message
            : result.Message;
        // After success the box shows the masked key, so a later click resends the saved request
        // instead of saving the mask as a new serial.
        if (result.Success)
        {
            _serialBox.Text = request.MaskedSerialKey;
        }

        RefreshLicense();
        RefreshComponents();
    }

    /// <summary>
    /// Asks the licence manager for a soft refresh and shows its message. The Sync button is
    /// disabled during the await to prevent overlapping syncs.
    /// </summary>
    internal async Task SyncAsync()
    {
        _syncButton.Enabled = false;
        _licenseMessageLabel.Text = "Syncing...";
        var result = await SuiteLicenseManager.SoftRefreshAsync();
        _syncButton.Enabled = true;
        _licenseMessageLabel.Text = result.Message;
        RefreshLicense();
        RefreshComponents();
    }

    /// <summary>
    /// Asks for confirmation first, because clearing removes both the licence and the saved
    /// request, and activation must then be done again from full details.
    /// </summary>
    private void ConfirmClearLicense()
    {
        var answer = MessageBox.Show(
            this,
            "This clears the saved suite licence and activation request for this user." + Environment.NewLine +
            "You can then activate with a different customer, email and serial key.",
            "Clear licence",
            MessageBoxButtons.YesNo,
            MessageBoxIcon.Question);
        if (answer == DialogResult.Yes)
        {
            ClearLicense();
        }
    }

    /// <summary>
    /// Clears the local activation and the form fields, reporting any failure in the licence
    /// message label. The panel and the list are refreshed whether or not the clear succeeded.
    /// </summary>
    internal void ClearLicense()
    {
        try
        {
            // The fields are cleared only after this call returns; if it throws, the typed details
            // stay in place.
            SuiteLicenseManager.ClearLocalActivation();
            _nameBox.Clear();
            _emailBox.Clear();
            _serialBox.Clear();
            _licenseMessageLabel.Text = "Local licence information was cleared.";
        }
        catch (Exception ex)
        {
            _licenseMessageLabel.Text = "Unable to clear local licence information: " + ex.Message;
        }

        // Runs after both outcomes, so the panel and the licence column always match what is
        // actually stored.
        RefreshLicense();
        RefreshComponents();
    }
}
