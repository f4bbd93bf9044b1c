/*
 * Drives a borderless item display that receives text messages over UDP and shows an item's
 * number, description and prices together with four clock panels. The main channel,
 * udp_Send_Receive, is given ProcessMessage as its receive callback. The playout and host
 * companion listeners feed the same method after their handler moves to the UI thread and splits
 * off the type token. Item messages fill the price labels and description, art size messages add a
 * dimensions line to the description, and clock messages recolour, reformat and show the clock
 * panels, which a 500 ms watchdog hides once they stop updating. Ports come from the configuration
 * file read in the constructor and are written back on a port change and on closing.
 */
using WelteVan;
using System;
using System.Linq;
using System.Windows.Forms;
using VelleRia.Models;
using VelleRia.Networking;
using VelleRia.Services;
using System.Drawing;

namespace ItemView
{
    public partial class Form1 : Form
    {
        /// <summary>
        /// Default playout port. Process_Config may replace it before the constructor builds the
        /// listener, and the setup dialog may change it later, in which case
        /// RestartDedicatedUdpListeners rebinds the listener.
        /// </summary>
        public ushort UDP_Playout_Port = 21102;
        /// <summary>
        /// Default host companion port, overridable the same way. Its messages reach the same
        /// handler as the playout port's, so the two channels are told apart only by each message's
        /// type token.
        /// </summary>
        public ushort UDP_HostCompanion_Port = 21107;
        /// <summary>
        /// Parser shared by the item, clock, art size and AV handlers.
        /// </summary>
        private readonly MessageParser _messageParser = new MessageParser();
        private readonly Services.NDIService _ndiService = new Services.NDIService();
        /// <summary>
        /// UTC time of the last host companion message that carried data. ProcessItemE_Clock
        /// ignores its own host clock entries while this is under 3 seconds old, and MinValue means
        /// no message is recent.
        /// </summary>
        private DateTime _lastHostCompanionClockUpdate = DateTime.MinValue;
        /// <summary>
        /// Cleaned description of the current item, without the dimensions line.
        /// UpdateIntegratedDescription joins it with _artSizeDescription.
        /// </summary>
        private string _baseDescription = "";
        /// <summary>
        /// Dimensions line from the last art size message, or empty when that message had neither a
        /// width nor a height.
        /// </summary>
        private string _artSizeDescription = "";
        /// <summary>
        /// UTC stamps set by UpdatePanelSC, UpdatePanelHC and UpdatePanelTOI. The watchdog hides a
        /// visible panel whose stamp is 3 or more seconds old, and leaves alone a panel whose stamp
        /// is still MinValue, meaning it has never been updated.
        /// </summary>
        private DateTime _lastShowClockUpdate = DateTime.MinValue;
        private DateTime _lastHostClockUpdate = DateTime.MinValue;
        private DateTime _lastTimeOnItemUpdate = DateTime.MinValue;
        /// <summary>
        /// Ticks every 500 ms from construction onward to run ClockWatchdogTimer_Tick.
        /// </summary>
        private readonly System.Windows.Forms.Timer _clockWatchdogTimer = new System.Windows.Forms.Timer();
        
        //** Public Variables
        public UDPClientList UCL;
        /// <summary>
        /// Main-channel sender and receiver, bound to udp_Params.Local_UDP_Port when constructed,
        /// so a later change to that port needs a restart.
        /// </summary>
        public UDP_Send_Receive udp_Send_Receive;
        /// <summary>
        /// Playout and host companion receivers. Both raise MessageReceived into
        /// DedicatedUdpListener_MessageReceived, and each is replaced as a whole when its port
        /// changes.
        /// </summary>
        private RemoteEntryListener _playoutListener;
        private RemoteEntryListener _hostCompanionListener;
        /// <summary>
        /// Restarted by every processed message. If 60 seconds pass without one, Timer_Tick sets
        /// the status back to Idle.
        /// </summary>
        private System.Windows.Forms.Timer IdleTimer = new System.Windows.Forms.Timer();
        private Color ColorHostMessageBackIdle = System.Drawing.Color.Black;
        private Color ColorHostMessageBackActive = System.Drawing.Color.Red;
        private Color ColorHostMessageFore = System.Drawing.SystemColors.ControlLightLight;

        /// <summary>
        /// Holds the main channel's local port. It is created in the constructor before InitSetup
        /// because Process_Config writes its Local_UDP_Port.
        /// </summary>
        public UDP_Params udp_Params;

        private Config_File CF;
        private System.IO.DirectoryInfo ProgramFileDirectory;
        private System.IO.DirectoryInfo ProgramFileDirectory_Images;
        /// <summary>
        /// Hidden label that is added to the form and handed to udp_Send_Receive.Listen.
        /// </summary>
        private Label labelListen;
        /// <summary>
        /// Copied from each item message; it decides whether the special header and special price
        /// are shown.
        /// </summary>
        bool Special_Price_Active = false;
        /// <summary>
        /// Set to null by AddMainDataBadges; while null, the badge visibility lines in
        /// ProcessItemE_Main do nothing.
        /// </summary>
        private Control _badgeSpecial;
        private Control _badgeList;
        /// <summary>
        /// Form bounds saved just before the first working-area maximize. It stays an empty
        /// rectangle until then, which RestoreFromWorkingAreaMaximize checks for.
        /// </summary>
        private Rectangle _restoreBounds;
        private bool _isWorkingAreaMaximized;
        /// <summary>
        /// Mouse position within MoveBar at the last button press, used as the anchor while
        /// dragging.
        /// </summary>
        private Point lastClick;
        /// <summary>
        /// Preview that the NDI source picker will update; it is set when the picker opens.
        /// </summary>
        private CompositePreviewControl _currentPreviewControl;

        //** Constructor

        public Form1()
        {
            // The designer controls must exist before the z-order and tree setup below touch them.
            InitializeComponent();
            AddMainDataBadges();
            // Fills the NDI source tree once at start; the Refresh button runs it again.
            PopulateNDISources();

            UCL = new UDPClientList();
            // Port 13134 is also the fallback Process_Config uses when the stored local port
            // cannot be parsed.
            udp_Params = new UDP_Params(true, 13134, 13134);
            udp_Params.Local_UDP_Port_Default = 13134;
            udp_Params.Remote_UDP_Port_Default = 13134;

            //** Set up configuration file service objects
            InitSetup();

            //** Set up UDP communications service objects
            SetUpUDPClients();

            //** Create the UDP_Send_Receive object
            udp_Send_Receive = new UDP_Send_Receive(UCL, udp_Params.Local_UDP_Port);

            // Created after InitSetup so the ports read from the configuration file are the ones
            // bound. Form1_Load starts both listeners, and both use one handler.
            _playoutListener = new RemoteEntryListener(UDP_Playout_Port);
            _playoutListener.MessageReceived += DedicatedUdpListener_MessageReceived;
            _hostCompanionListener = new RemoteEntryListener(UDP_HostCompanion_Port);
            _hostCompanionListener.MessageReceived += DedicatedUdpListener_MessageReceived;

            //** Set up the 'listening' display label and add to the Controls collection.
            labelListen = new Label();
            labelListen.Visible = false;
            this.Controls.Add(labelListen);

            // IdleTimer is first enabled in Form1_Load; after that ProcessMessage restarts it on
            // every message.
            IdleTimer.Interval = 60000;
            IdleTimer.Tick += new EventHandler(Timer_Tick);
            this.Resize += new EventHandler(Form1_Resize);
            this.FormClosing += new FormClosingEventHandler(Form1_FormClosing);
            // Double-clicking the drag bar toggles the working-area maximize, the same as
            // ButtonMax.
            this.MoveBar.DoubleClick += new EventHandler(MoveBar_DoubleClick);
            // Starts at construction, before any clock has been updated; HideStaleClock skips
            // panels whose stamp is still MinValue.
            _clockWatchdogTimer.Interval = 500;
            _clockWatchdogTimer.Tick += ClockWatchdogTimer_Tick;
            _clockWatchdogTimer.Start();
        }

        private void AddMainDataBadges()
        {
            _badgeSpecial = null;
            _badgeList = null;
            ArrangePriceLayers();
        }

        /// <summary>
        /// Sends the large price label to the back of panel2 and brings the header, special and
        /// list labels forward in that order, so the later labels paint on top wherever bounds
        /// overlap. It runs again after every item message.
        /// </summary>
        private void ArrangePriceLayers()
        {
            labelPrice_Main.SendToBack();
            labelHeader_Main.BringToFront();
            labelSpecialHeader_Main.BringToFront();
            labelSpecialPrice_Main.BringToFront();
            labelListHeader_Main.BringToFront();
            labelListPrice_Main.BringToFront();
        }

        private void AddSubtleSectionPanels()
        {
            labelItemNumber_Main.BackColor = Color.Transparent;
            labelDescription_Main.BackColor = Color.Transparent;
            labelHeader_Main.BackColor = Color.Transparent;
            labelPrice_Main.BackColor = Color.Transparent;
            labelSpecialHeader_Main.BackColor = Color.Transparent;
            labelSpecialPrice_Main.BackColor = Color.Transparent;
            labelListHeader_Main.BackColor = Color.Transparent;
            labelListPrice_Main.BackColor = Color.Transparent;
        }

        private Panel AddSectionPanel(int x, int y, int width, int height, Color backColor, Color accentColor)
        {
            Panel section = new Panel();
            section.BackColor = backColor;
            section.Location = new Point(x, y);
            section.Size = new Size(width, height);
            section.Enabled = false;

            Panel accent = new Panel();
            accent.BackColor = accentColor;
            accent.Location = new Point(0, 0);
            accent.Size = new Size(6, height);
            accent.Enabled = false;
            section.Controls.Add(accent);

            panel2.Controls.Add(section);
            section.SendToBack();
            return section;
        }

        private Control AddFieldMarker(string text, int x, int y, Color accentColor)
        {
            Panel container = new Panel();
            container.BackColor = Color.Transparent;
            container.Location = new Point(x, y);
            container.Size = new Size(300, 28);

            Panel accent = new Panel();
            accent.BackColor = accentColor;
            accent.Location = new Point(0, 4);
            accent.Size = new Size(5, 20);

            Label label = new Label();
            label.Text = text;
            label.BackColor = Color.Transparent;
            label.ForeColor = Color.FromArgb(215, 225, 232);
            label.Font = new Font("Segoe UI Semibold", 12F, FontStyle.Regular, GraphicsUnit.Point);
            label.Location = new Point(14, 1);
            label.Size = new Size(280, 26);
            label.TextAlign = ContentAlignment.MiddleLeft;

            container.Controls.Add(accent);
            container.Controls.Add(label);
            panel2.Controls.Add(container);
            container.BringToFront();
            return container;
        }
        //** Form Load
        private void Form1_Load(object sender, System.EventArgs e)
        {
            // Runs first so the form fills the screen's working area while _restoreBounds keeps
            // the designer size for a later restore. The bounds change also raises Resize, which
            // refits the label fonts.
            MaximizeToWorkingArea();

            // Only labels that are direct children of the form are visited, and here that leaves
            // out every label inside the panels; those are cleared by name below.
            foreach (Control ctrl in this.Controls)
            {
                if (ctrl is Label lab)
                {
                    if (lab.Name != "labelComputerName" && lab.Name != "label5" && lab.Name != "label112")
                    {
                        lab.Text = "";
                    }
                }
            }
            labelItemNumber_Main.Text = "";
            labelDescription_Main.Text = "";
            
            labelHeader_Main.Text = "";
            labelPrice_Main.Text = "";
            labelVSKU.Text = "";
            

            labelHCText.Text = "";
            labelHCTime.Text = "";

            //** Start listening for UDP messages
            udp_Send_Receive.Listen(new UDP_Send_Receive.Remote_Receive(ProcessMessage), labelListen);
            // The two dedicated listeners are started here, after the main channel's Listen call,
            // rather than in the constructor.
            _playoutListener.Start();
            _hostCompanionListener.Start();

            // Sends an init message on the main channel with udp_Params once listening has begun.
            udp_Send_Receive.Send_Message("init", "Initialize", udp_Params);

            IdleTimer.Enabled = true;

            // The clock labels start blank. labelFrameSize stays hidden, and
            // UpdateIntegratedDescription also keeps it hidden.
            labelSCText.Text = "";
            labelSCTime.Text = "";
            labelHCText.Text = "";
            labelHCTime.Text = "";
            LabelTOIText.Text = "";
            LabelTOITime.Text = "";
            LabelPOText.Text = "";
            LabelPOTime.Text = "";
            labelPOTitle.Text = "";
            labelFrameSize.Text = "";
            labelFrameSize.Visible = false;

            timer1.Enabled = true;
            timer1.Interval = 1000;
            timer1.Start();
        }

        //** Start Up

        private void SetUpUDPClients()
        {
            //** Add clients
            UCL.AddPort(udp_Params);
            // Registers the port in udp_Params with UCL and creates its clients. The constructor
            // calls this after InitSetup, so the configured local port is the one used.
            UCL.CreateClients();

        }

        private void InitSetup()
        {

            //** Set the Directory for Program Files
            CF = new Config_File("ItemView", "ItemView", "Item View Receiver");
            // The Images directory sits under the product group directory and is created at start
            // if it does not exist.
            string pd = CF.PathProductGroupDirectory;
            string id = pd + "\\Images";
            ProgramFileDirectory = new System.IO.DirectoryInfo(pd);
            ProgramFileDirectory_Images = new System.IO.DirectoryInfo(id);
            if (!System.IO.Directory.Exists(id)) { System.IO.Directory.CreateDirectory(id); };

            //** Set up the Configuration File
            CF.Init_Config_File(new Config_File.Create_Config(Create_Config), new Config_File.Process_Config(Process_Config));
            // A set Config_File_Error flag only shows a message; start-up continues with whatever
            // port values are already set.
            if (CF.Config_File_Error) MessageBox.Show("Unable to process configuration file", "Error");
        }

        /// <summary>
        /// Receives the stored named fields through the delegate passed in InitSetup. Identity
        /// fields that do not match only show a warning, and the loop goes on. Port fields that
        /// fail to parse fall back to their defaults: for example, 70000 overflows ushort.Parse, so
        /// Playout_UDP_Port reverts to 21102. Unknown names are ignored.
        /// </summary>
        public void Process_Config(System.Collections.ArrayList ar)
        {
            foreach (Named_Field n in ar)
            {
                switch (n.Name)
                {
                    case "Product_Group":
                        if (n.Field != "ItemView")
                        {
                            System.Windows.Forms.MessageBox.Show("Invalid Configuration File", "Error");
                        }
                        break;
                    case "Product_Family":
                        if (n.Field != "ItemView")
                        {
                            System.Windows.Forms.MessageBox.Show("Invalid Configuration File", "Error");
                        }
                        break;
                    case "Product_Name":
                        if (n.Field != "Item View Receiver")
                        {
                            System.Windows.Forms.MessageBox.Show("Invalid Configuration File", "Error");
                        }
                        break;
                    case "Local_UDP_Port":
                        try
                        {
                            udp_Params.Local_UDP_Port = ushort.Parse(n.Field);
                        }
                        catch
                        {
                            //** Use defaults
                            udp_Params.Local_UDP_Port = 13134;
                        }
                        break;
                    case "Playout_UDP_Port":
                        try
                        {
                            UDP_Playout_Port = ushort.Parse(n.Field);
                        }
                        catch
                        {
                            UDP_Playout_Port = 21102;
                        }
                        break;
                    case "HostCompanion_UDP_Port":
                        try
                        {
                            UDP_HostCompanion_Port = ushort.Parse(n.Field);
                        }
                        catch
                        {
                            UDP_HostCompanion_Port = 21107;
                        }
                        break;
                }
            }
        }


        /// <summary>
        /// Passed to Init_Config_File as its create delegate. It writes the current identity and
        /// port values, which is why it is called again after a port change and on closing to save
        /// them.
        /// </summary>
        public void Create_Config()
        {
            System.Collections.ArrayList ColFields = Collect_Config_Fields();
            CF.Write_Config(ColFields);
            if (CF.Config_File_Error) MessageBox.Show("Unable to write configuration file", "Error");
        }

        private System.Collections.ArrayList Collect_Config_Fields()
        {
            // The names here must match the case labels in Process_Config for the values to be
            // read back. Product_Version is written but not read.
            return new System.Collections.ArrayList() {
                new Named_Field("Product_Group","ItemView"),
                new Named_Field("Product_Family","ItemView"),
                new Named_Field("Product_Name","Item View Receiver"),
                new Named_Field("Product_Version","1.0.0"),
                new Named_Field("Local_UDP_Port",udp_Params.Local_UDP_Port.ToString()),
                new Named_Field("Playout_UDP_Port",UDP_Playout_Port.ToString()),
                new Named_Field("HostCompanion_UDP_Port",UDP_HostCompanion_Port.ToString())
            };
        }


        //** Tick event for the Timer that restores 'Idle' text to the Status label if the UDP port has been inactive

        private void Timer_Tick(object sender, EventArgs e)
        {
            // IdleTimer is stopped after one tick, so the status stays Idle until the next message
            // restarts the timer.
            labelStatus.Text = "Idle";
            IdleTimer.Stop();
        }

        private void timer1_Tick(object sender, EventArgs e)
        {
            TimeZoneInfo ausTimeZone = TimeZoneInfo.FindSystemTimeZoneById("AUS Eastern Standard Time");
            DateTime ausTime = TimeZoneInfo.ConvertTime(DateTime.Now, TimeZoneInfo.Local, ausTimeZone);

            TimeZoneInfo gmtTimeZone = TimeZoneInfo.FindSystemTimeZoneById("GMT Standard Time");
            DateTime gmtTime = TimeZoneInfo.ConvertTime(DateTime.Now, TimeZoneInfo.Local, gmtTimeZone);

            DateTimeOffset utcTime = DateTimeOffset.UtcNow;
            TimeZoneInfo edtTimeZone = TimeZoneInfo.FindSystemTimeZoneById("Eastern Standard Time");
            DateTime edtTime = TimeZoneInfo.ConvertTime(DateTime.Now, TimeZoneInfo.Local, edtTimeZone);
        }

        private void DedicatedUdpListener_MessageReceived(object sender, string message)
        {
            // Listener events can arrive off the UI thread, so the call is posted back with
            // BeginInvoke and handled once on the UI thread.
            if (this.InvokeRequired)
            {
                this.BeginInvoke((MethodInvoker)(() =>
                {
                    DedicatedUdpListener_MessageReceived(sender, message);
                }));
                return;
            }

            string msg = message;
            // A leading $ is dropped, and the text before the first space becomes the type token.
            // For example, $clock2 tm=0:30 gives type clock2 and body tm=0:30. A message with no
            // space, or one that starts with a space, is passed whole as both the type and the
            // body.
            if (msg.StartsWith("$")) msg = msg.Substring(1);
            string cleType = "";

            int firstSpace = msg.IndexOf(' ');
            if (firstSpace > 0)
            {
                cleType = msg.Substring(0, firstSpace);
            }
            else
            {
                cleType = msg;
            }

            // No remote endpoint exists for dedicated-listener traffic, so null is passed.
            // ProcessMessage never reads that argument. Like the main channel, it gets the body
            // without the type token.
            ProcessMessage(cleType, firstSpace > 0 ? msg.Substring(firstSpace + 1) : msg, null);
        }

        private void ProcessMessage(string type, string msg, WelteVan.RemoteEndpoint re)
        {
            // Every message, known type or not, marks the status Active. Types are matched exactly
            // and case-sensitively: clock1 and ivt1 feed the show clock, clock2 the time-on-item
            // clock, ivp1 the playout clock, and ivc1 lets the body choose the clock.
            labelStatus.Text = "Active";
            // Stop followed by Start resets the interval, so Idle appears 60 seconds after the
            // last message.
            IdleTimer.Stop();
            IdleTimer.Start();
            switch (type)
            {
                case "ivm1":
                    ProcessItemE_Main(msg);
                    break;

                case "ivc1":
                    ProcessItemE_Clock(msg);
                    break;

                case "ivp1":
                    ProcessItemE_Clock(msg, "PC");
                    break;

                case "hct1":
                    ProcessHostCompanionClock(msg);
                    break;

                case "ivt1":
                    ProcessItemE_Clock(msg, "SC");
                    break;

                case "clock1":
                    ProcessItemE_Clock(msg, "SC");
                    break;

                case "clock2":
                    ProcessItemE_Clock(msg, "TOI");
                    break;

                case "ivz1":
                    ProcessItemE_ArtSize(msg);
                    break;

                case "ivvc":
                    ProcessItemE_AV_Clear();
                    break;

                case "ivve":
                    ProcessItemE_AV_Entry(msg);
                    break;

                default:
                    break;
            }
        }

        private void ProcessItemE_Main(string msg)
        {
            ItemData data = _messageParser.ParseItemData(msg);

            labelItemNumber_Main.Text = data.ItemNumber;
            // Cleared before UpdateIntegratedDescription so that, when the new item has no
            // description, the old item's text is not read back from the label as the base
            // description.
            labelDescription_Main.Text = "";
            _baseDescription = NormalizeDescriptionText(data.Description);
            UpdateIntegratedDescription();
            labelListHeader_Main.Text = data.HeaderListPrice;
            labelListPrice_Main.Text = data.ListPrice;
            labelHeader_Main.Text = data.HeaderPrice;
            labelPrice_Main.Text = data.Price;
            labelSpecialHeader_Main.Text = data.HeaderSpecialPrice;
            labelSpecialPrice_Main.Text = data.SpecialPrice;
            Special_Price_Active = data.SpecialPriceActive;

            if (string.IsNullOrEmpty(data.ItemNumber))
            {
                // VSKU is set but ItemNumber is empty/null
                labelVSKU.ForeColor = System.Drawing.Color.Yellow;
                labelVSKU.Text = data.VSKU + " N.I.S";
            }
            else
            {
                // Both are set - show VSKU only
                labelVSKU.ForeColor = System.Drawing.Color.Green;
                labelVSKU.Text = data.VSKU;
            }

            // Every main field is made visible for each item; only the special header and special
            // price depend on SpecialPriceActive.
            labelVSKU.Visible = true;
            labelItemNumber_Main.Visible = true;
            labelDescription_Main.Visible = true;
            labelHeader_Main.Visible = true;
            labelPrice_Main.Visible = true;
            labelListHeader_Main.Visible = true;
            labelListPrice_Main.Visible = true;
            labelSpecialHeader_Main.Visible = Special_Price_Active;
            labelSpecialPrice_Main.Visible = Special_Price_Active;
            if (_badgeSpecial != null) _badgeSpecial.Visible = Special_Price_Active;
            if (_badgeList != null) _badgeList.Visible = !string.IsNullOrWhiteSpace(data.ListPrice) || !string.IsNullOrWhiteSpace(data.HeaderListPrice);
            // Z-order and font sizes are redone after the new texts are set, because FitLabelText
            // measures the label's current text.
            ArrangePriceLayers();
            ApplyMainDataSizing();
            

        }

        private void Form1_Resize(object sender, EventArgs e)
        {
            ApplyMainDataSizing();
        }

        /// <summary>
        /// Each label gets its own font range, which FitLabelText searches in 2 point steps; the
        /// price, for example, tries 108, 106 and so on down to 62. Single-line flags are used for
        /// the short fields, and word breaking for the description and special header, which may
        /// wrap.
        /// </summary>
        private void ApplyMainDataSizing()
        {
            FitLabelText(labelItemNumber_Main, 60F, 38F, TextFormatFlags.EndEllipsis | TextFormatFlags.SingleLine);
            FitLabelText(labelDescription_Main, 44F, 26F, TextFormatFlags.EndEllipsis | TextFormatFlags.TextBoxControl | TextFormatFlags.WordBreak);
            FitLabelText(labelHeader_Main, 72F, 42F, TextFormatFlags.EndEllipsis | TextFormatFlags.SingleLine);
            FitLabelText(labelPrice_Main, 108F, 62F, TextFormatFlags.EndEllipsis | TextFormatFlags.SingleLine);
            FitLabelText(labelSpecialHeader_Main, 24F, 16F, TextFormatFlags.EndEllipsis | TextFormatFlags.WordBreak);
            FitLabelText(labelSpecialPrice_Main, 32F, 18F, TextFormatFlags.EndEllipsis | TextFormatFlags.SingleLine);
            FitLabelText(labelListHeader_Main, 20F, 14F, TextFormatFlags.EndEllipsis | TextFormatFlags.SingleLine);
            FitLabelText(labelListPrice_Main, 28F, 16F, TextFormatFlags.EndEllipsis | TextFormatFlags.SingleLine);
        }

        private void UpdateIntegratedDescription()
        {
            // Builds the shown text from _baseDescription and _artSizeDescription. For example,
            // Oil on canvas and Dimensions: 20 W x 30 H are joined by a newline. With no
            // dimensions line the base is shown alone, and with no base the result is empty, so a
            // dimensions line never appears by itself. When the base is empty but the label still
            // has text, the base is recovered from the label with its old dimensions line removed.
            if (string.IsNullOrWhiteSpace(_artSizeDescription))
            {
                labelDescription_Main.Text = _baseDescription;
            }
            else if (string.IsNullOrWhiteSpace(_baseDescription) && !string.IsNullOrWhiteSpace(labelDescription_Main.Text))
            {
                _baseDescription = RemoveIntegratedSizeLine(labelDescription_Main.Text);
                labelDescription_Main.Text = string.IsNullOrWhiteSpace(_baseDescription)
                    ? ""
                    : _baseDescription.TrimEnd() + Environment.NewLine + _artSizeDescription;
            }
            else if (string.IsNullOrWhiteSpace(_baseDescription))
            {
                labelDescription_Main.Text = "";
            }
            else
            {
                labelDescription_Main.Text = _baseDescription.TrimEnd() + Environment.NewLine + _artSizeDescription;
            }

            // The dimensions are shown inside the description, so the separate frame size label is
            // kept blank and hidden. Sizing is reapplied because the text length changed.
            labelFrameSize.Text = "";
            labelFrameSize.Visible = false;
            ApplyMainDataSizing();
        }

        private string RemoveIntegratedSizeLine(string description)
        {
            if (string.IsNullOrWhiteSpace(description)) return "";

            var lines = description.Replace("\r\n", "\n").Split('\n');
            if (lines.Length == 0) return description.TrimEnd();

            // Only the last line is checked, case-insensitively and after its leading spaces are
            // trimmed. For example, Vase, a newline, then Dimensions: 10 W returns Vase. Any other
            // text is returned with trailing whitespace trimmed.
            string lastLine = lines[lines.Length - 1].TrimStart();
            if (lastLine.StartsWith("Dimensions:", StringComparison.OrdinalIgnoreCase))
            {
                return string.Join(Environment.NewLine, lines.Take(lines.Length - 1)).TrimEnd();
            }

            return description.TrimEnd();
        }

        private string NormalizeDescriptionText(string description)
        {
            if (string.IsNullOrWhiteSpace(description)) return "";

            // CRLF and lone CR are both turned into LF first, so every kind of line break splits
            // the same way. Each line is trimmed and blank lines are dropped; for example, a
            // padded Blue vase, an empty line and a padded Glazed become Blue vase and Glazed
            // joined by Environment.NewLine.
            string[] lines = description
                .Replace("\r\n", "\n")
                .Replace('\r', '\n')
                .Split(new[] { '\n' }, StringSplitOptions.None);

            var cleanLines = new System.Collections.Generic.List<string>();
            foreach (string line in lines)
            {
                string cleanLine = line.Trim();
                if (!string.IsNullOrWhiteSpace(cleanLine)) cleanLines.Add(cleanLine);
            }

            return string.Join(Environment.NewLine, cleanLines);
        }

        private void FitLabelText(Label label, float maxSize, float minSize, TextFormatFlags flags)
        {
            // Empty text or a zero-sized label leaves the current font untouched, so an empty
            // label keeps whatever size it last had.
            if (label == null || string.IsNullOrWhiteSpace(label.Text) || label.Width <= 0 || label.Height <= 0) return;

            string fontFamily = label.Font.FontFamily.Name;
            FontStyle style = label.Font.Style;
            Size bounds = new Size(label.Width, label.Height);

            // Tries sizes from maxSize downward in 2 point steps and keeps the first one whose
            // measured text fits inside both the label's width and its height. The family and
            // style stay the same.
            for (float size = maxSize; size >= minSize; size -= 2F)
            {
                // Each test font is disposed after measuring; only the chosen size becomes a new
                // Font on the label.
                using (Font testFont = new Font(fontFamily, size, style, GraphicsUnit.Point))
                {
                    Size textSize = TextRenderer.MeasureText(label.Text, testFont, bounds, flags);
                    if (textSize.Width <= bounds.Width && textSize.Height <= bounds.Height)
                    {
                        // The font is replaced only when the size differs by more than 0.1 point,
                        // so repeated calls at the same size create no new fonts.
                        if (Math.Abs(label.Font.Size - size) > 0.1F)
                        {
                            label.Font = new Font(fontFamily, size, style, GraphicsUnit.Point);
                        }
                        return;
                    }
                }
            }

            // When no step fits, the smallest size is used and the text may still be larger than
            // the label.
            if (Math.Abs(label.Font.Size - minSize) > 0.1F)
            {
                label.Font = new Font(fontFamily, minSize, style, GraphicsUnit.Point);
            }
        }
        
        /// <summary>
        /// Rewrites a clock string as hours:minutes:seconds so that TimeSpan.TryParse reads 4:30 as
        /// four minutes thirty rather than four hours thirty. For example, 4:30 becomes 00:4:30,
        /// -0:05 becomes -00:0:05, and 1:02:03 stays the same. A value such as 45, or an empty
        /// string, comes back unchanged. With four or more parts only the first three are kept.
        /// </summary>
        private string FormatClockTime(string timeStr)
        {
            if (string.IsNullOrEmpty(timeStr))
                return timeStr;
            
            // Check if it starts with a negative sign
            bool isNegative = timeStr.StartsWith("-");
            string cleanTimeStr = isNegative ? timeStr.Substring(1) : timeStr;
            
            // Check if it contains colons
            string[] parts = cleanTimeStr.Split(':');
            if (parts.Length <= 1)
                return timeStr; // No colons found, return as-is with negative sign if present
            
            // Format with hours
            string formattedTime;
            if (parts.Length == 2)
            {
                formattedTime = "00:" + parts[0] + ":" + parts[1];
                return isNegative ? "-" + formattedTime : formattedTime;
            }
            
            if (parts.Length >= 3)
            {
                formattedTime = parts[0] + ":" + parts[1] + ":" + parts[2];
                return isNegative ? "-" + formattedTime : formattedTime;
            }
            
            return timeStr; // Fallback
        }

        private void ProcessItemE_Clock(string msg, string forcedClockType = null)
        {
            // A body may hold several clock entries, and each is handled in turn. A clear entry
            // blanks and hides all four clock panels before the loop moves on to the next entry.
            var clockDataList = _messageParser.ParseClockData(msg);

            foreach (var clockData in clockDataList)
            {
                if (clockData.IsClear)
                {
                    ClearLabelsAndPanel();
                    continue;
                }

                // A clock type forced by the message token wins. Otherwise the field names in the
                // body decide, falling back to the type the parser set.
                if (!string.IsNullOrEmpty(forcedClockType))
                {
                    clockData.ClockType = forcedClockType;
                }
                else
                {
                    clockData.ClockType = ResolveClockTypeFromFields(msg, clockData.ClockType);
                }

                // Apply formatting to the time
                string formattedTime = FormatClockTime(clockData.Time);

                if (clockData.ClockType == "HC")
                {
                    // Keep HostCompanion as the single source of truth for Host Clock.
                    bool hasRecentHostCompanion = (DateTime.UtcNow - _lastHostCompanionClockUpdate).TotalSeconds < 3;
                    // For example, a host companion update 2 seconds ago makes this entry be
                    // skipped entirely; after 3 seconds without one, these entries update the host
                    // clock again.
                    if (!hasRecentHostCompanion)
                    {
                        // The caption and the time are only replaced when they are non-empty, so
                        // an entry that carries just a time keeps the previous caption.
                        if (!string.IsNullOrEmpty(clockData.Message))
                            labelHCText.Text = clockData.Message;
                        if (!string.IsNullOrEmpty(formattedTime))
                        {
                            labelHCTime.Text = formattedTime;
                            UpdatePanelHC(formattedTime);
                        }
                    }
                }
                else if (clockData.ClockType == "SC")
                {
                    if (!string.IsNullOrEmpty(clockData.Message))
                        labelSCText.Text = clockData.Message;
                    if (!string.IsNullOrEmpty(formattedTime))
                    {
                        labelSCTime.Text = formattedTime;
                        UpdatePanelSC(formattedTime);
                    }
                }
                else if (clockData.ClockType == "TOI")
                {
                    if (!string.IsNullOrEmpty(clockData.Message))
                        LabelTOIText.Text = clockData.Message;
                    if (!string.IsNullOrEmpty(formattedTime))
                    {
                        LabelTOITime.Text = formattedTime;
                        UpdatePanelTOI(formattedTime);
                    }
                }
                else if (clockData.ClockType == "PC")
                {
                    // Unlike the other clocks, the playout caption and time are always copied,
                    // even when empty, and the title is copied whenever it is present. The
                    // comparisons skip writes that would not change the text.
                    if (LabelPOText.Text != clockData.Message)
                        LabelPOText.Text = clockData.Message;

                    if (LabelPOTime.Text != formattedTime)
                        LabelPOTime.Text = formattedTime;

                    if (clockData.Title != null && labelPOTitle.Text != clockData.Title)
                        labelPOTitle.Text = clockData.Title;

                    // The panel update runs even for an empty time, and a time that cannot be
                    // parsed hides the playout panel.
                    UpdatePanelPO(formattedTime);
                }
            }
        }

        private void ProcessItemE_Time(string msg)
        {
            ProcessItemE_Clock(msg, "SC");
        }

        private void ProcessHostCompanionClock(string msg)
        {
            // Reads the caption from the hostclock field and the time from tm. For example,
            // hostclock="HOST";tm=1:30 gives the caption HOST and the time 00:1:30.
            var networkMessage = ExtractNetworkField(msg, "hostclock");
            var networkSecondary = ExtractNetworkField(msg, "tm");
            string formattedTime = FormatClockTime(networkSecondary);
            bool hasHostCompanionClock = !string.IsNullOrWhiteSpace(networkMessage) || !string.IsNullOrWhiteSpace(formattedTime);

            // A message with neither field blanks and hides the host clock and resets the stamp to
            // MinValue, so host clock entries from clock messages are accepted again straight
            // away.
            if (!hasHostCompanionClock)
            {
                labelHCText.Text = "";
                labelHCTime.Text = "";
                panelHC.Visible = false;
                _lastHostCompanionClockUpdate = DateTime.MinValue;
                return;
            }

            // Stamped before the labels change, so ProcessItemE_Clock defers to this source for
            // the next 3 seconds.
            _lastHostCompanionClockUpdate = DateTime.UtcNow;

            if (!string.IsNullOrWhiteSpace(networkMessage))
            {
                labelHCText.Text = networkMessage;
            }

            if (!string.IsNullOrWhiteSpace(formattedTime))
            {
                labelHCTime.Text = formattedTime;
                UpdatePanelHC(formattedTime);
            }
        }

        /// <summary>
        /// Checks the field names in a fixed order, so a body that holds both hostclock= and live=
        /// resolves to HC. Each check is a case-insensitive substring search for the name followed
        /// by =.
        /// </summary>
        private string ResolveClockTypeFromFields(string msg, string fallbackClockType)
        {
            if (string.IsNullOrWhiteSpace(msg))
            {
                return fallbackClockType;
            }

            if (ContainsNetworkField(msg, "hostclock")) return "HC";
            if (ContainsNetworkField(msg, "live")) return "SC";
            if (ContainsNetworkField(msg, "clock1")) return "SC";
            if (ContainsNetworkField(msg, "clock2")) return "TOI";
            if (ContainsNetworkField(msg, "ivp1")) return "PC";
            return fallbackClockType;
        }

        private bool ContainsNetworkField(string msg, string fieldName)
        {
            if (string.IsNullOrWhiteSpace(msg) || string.IsNullOrWhiteSpace(fieldName))
            {
                return false;
            }

            return msg.IndexOf(fieldName + "=", StringComparison.OrdinalIgnoreCase) >= 0;
        }

        /// <summary>
        /// Finds the first case-insensitive occurrence of name=. A value that starts with a quote
        /// runs to the next quote, or to the end if there is none, and is not trimmed. Any other
        /// value runs to the next semicolon or the end and is trimmed; for example, tm= 0:45 ;x=1
        /// gives 0:45. A missing field, or nothing after the =, gives an empty string.
        /// </summary>
        private string ExtractNetworkField(string message, string fieldName)
        {
            if (string.IsNullOrWhiteSpace(message) || string.IsNullOrWhiteSpace(fieldName))
            {
                return "";
            }

            string token = fieldName + "=";
            int tokenIndex = message.IndexOf(token, StringComparison.OrdinalIgnoreCase);
            if (tokenIndex < 0)
            {
                return "";
            }

            int valueStart = tokenIndex + token.Length;
            if (valueStart >= message.Length)
            {
                return "";
            }

            if (message[valueStart] == '"')
            {
                valueStart++;
                int closingQuote = message.IndexOf('"', valueStart);
                return closingQuote < valueStart ? message.Substring(valueStart) : message.Substring(valueStart, closingQuote - valueStart);
            }

            int valueEnd = message.IndexOf(';', valueStart);
            return valueEnd < valueStart ? message.Substring(valueStart).Trim() : message.Substring(valueStart, valueEnd - valueStart).Trim();
        }

        /// <summary>
        /// The playout panel records no timestamp, so the watchdog never hides it; only a clear
        /// entry or an unparsable time hides it.
        /// </summary>
        private void UpdatePanelPO(string time)
        {
            UpdatePanelAppearance(panelPO, LabelPOText, LabelPOTime, time, labelPOTitle);
        }
        

        private void UpdatePanelSC(string time)
        {
            // Each clock update records its UTC time before styling, and the watchdog later
            // compares against that time.
            _lastShowClockUpdate = DateTime.UtcNow;
            UpdatePanelAppearance(panelSC, labelSCText, labelSCTime, time);
        }

        private void UpdatePanelHC(string time)
        {
            _lastHostClockUpdate = DateTime.UtcNow;
            UpdatePanelAppearance(panelHC, labelHCText, labelHCTime, time);
        }

        private void UpdatePanelTOI(string time)
        {
            _lastTimeOnItemUpdate = DateTime.UtcNow;
            UpdatePanelAppearance(panelTOI, LabelTOIText, LabelTOITime, time);
        }


        private void UpdatePanelAppearance(Panel panel, Label labelText, Label labelTime, string time, Label labelTitle = null)
        {
            try
            {
                // The time has already passed through FormatClockTime; for example, 00:0:12 parses
                // to 12 seconds. A string TimeSpan cannot parse hides the panel, and any exception
                // hides it and clears its colours.
                if (TimeSpan.TryParse(time, out TimeSpan ts))
                {
                    double seconds = ts.TotalSeconds;
                    SetPanelColorAndVisibility(panel, labelText, labelTime, seconds, time, labelTitle);
                }
                else
                {
                    panel.Visible = false;
                }
            }
            catch
            {
                panel.Visible = false;
                panel.BackColor = System.Drawing.Color.Transparent;
                labelText.BackColor = System.Drawing.Color.Transparent;
                labelTime.BackColor = System.Drawing.Color.Transparent;
            }
        }
        
        private void SetPanelColorAndVisibility(Panel panel, Label labelText, Label labelTime, double seconds, string time, Label labelTitle = null)
        {
            // Starts from the current colours, so a panel name outside the switch keeps its look.
            // Every call leaves the panel visible.
            Color backColor = panel.BackColor;
            Color foreColor = labelText.ForeColor;
            bool isVisible = true;

            switch (panel.Name)
            {
                // For these three clocks, up to 5 seconds is red, up to 15 is gold and anything
                // above is white. Zero or negative is red, and the panel is hidden 1200 ms later.
                // For example, 12 seconds shows gold and -3 shows red; every such negative update
                // shows the panel again and schedules another hide.
                case "panelSC":
                case "panelHC":
                case "panelTOI":
                    // For SC, HC, and TOI: check negative time first
                    if (seconds <= 0)
                    {
                        // Negative time logic: Red text, then hide the panel shortly after
                        backColor = Color.Transparent;
                        foreColor = Color.Red;
                        ScheduleClockPanelHide(panel);
                    }
                    else
                    {
                        // Positive time logic
                        if (seconds <= 5)
                        {
                            backColor = Color.Transparent;
                            foreColor = Color.Red;
                        }
                        else if (seconds <= 15)
                        {
                            backColor = Color.Transparent;
                            foreColor = Color.Gold;
                        }
                        else // > 15 seconds
                        {
                            backColor = Color.Transparent;
                            foreColor = Color.White;
                        }
                    }
                    break;

                case "panelPO":
                    // PO only colours positive values; zero and negative times show white
                    if (seconds > 0 && seconds <= 5)
                    {
                        backColor = Color.Transparent;
                        foreColor = Color.Red;
                    }
                    else if (seconds > 0 && seconds <= 15)
                    {
                        backColor = Color.Transparent;
                        foreColor = Color.Gold;
                    }
                    else
                    {
                        backColor = Color.Transparent;
                        foreColor = Color.White;
                    }
                    break;
            }

            // Update UI elements
            if (panel.Visible != isVisible)
                panel.Visible = isVisible;

            // Colours are written only when they differ, to avoid needless repaints. The title
            // label is passed only for the playout panel.
            if (isVisible) // Only update colors when visible
            {
                if (panel.BackColor != backColor)
                    panel.BackColor = backColor;

                // Set label backgrounds to transparent
                if (labelText.BackColor != Color.Transparent)
                    labelText.BackColor = Color.Transparent;
                if (labelTime.BackColor != Color.Transparent)
                    labelTime.BackColor = Color.Transparent;

                if (labelText.ForeColor != foreColor)
                    labelText.ForeColor = foreColor;
                if (labelTime.ForeColor != foreColor)
                    labelTime.ForeColor = foreColor;
                if (labelTitle != null && labelTitle.BackColor != Color.Transparent)
                    labelTitle.BackColor = Color.Transparent;
                if (labelTitle != null && labelTitle.ForeColor != foreColor)
                    labelTitle.ForeColor = foreColor;
            }

            // Update time display
            if (TimeSpan.TryParse(time, out TimeSpan timeSpan))
            {
                // Use Duration() to get absolute value, which prevents negative display naturally
                TimeSpan displayTimeSpan = timeSpan.Duration();
                
                // Add negative sign if the original time was negative
                string negativeIndicator = timeSpan.TotalSeconds < 0 ? "-" : "";
                
                // Format the time properly based on hours
                if (displayTimeSpan.TotalHours >= 1)
                {
                    // At one hour or more the label shows h:mm:ss, so 01:05:09 appears as 1:05:09.
                    // Below an hour it shows m:ss, so -00:0:05 appears as -0:05. Either way this
                    // replaces the text the caller set.
                    string formattedTime = displayTimeSpan.ToString(@"h\:mm\:ss");
                    labelTime.Text = negativeIndicator + formattedTime;
                }
                else
                {
                    string formattedTime = displayTimeSpan.ToString(@"m\:ss");
                    labelTime.Text = negativeIndicator + formattedTime;
                }
            }
            else
            {
                // Fallback if TimeSpan parsing fails
                labelTime.Text = time;
            }
        }

        /// <summary>
        /// Uses a one-shot UI timer that stops and disposes itself on its first tick 1200 ms later,
        /// then hides the panel unless the panel has been disposed. Each call creates its own
        /// separate timer.
        /// </summary>
        private void ScheduleClockPanelHide(Panel panel)
        {
            System.Windows.Forms.Timer hideTimer = new System.Windows.Forms.Timer();
            hideTimer.Interval = 1200;
            hideTimer.Tick += (sender, e) =>
            {
                hideTimer.Stop();
                hideTimer.Dispose();
                if (panel != null && !panel.IsDisposed)
                {
                    panel.Visible = false;
                }
            };
            hideTimer.Start();
        }

        private void ClockWatchdogTimer_Tick(object sender, EventArgs e)
        {
            // Checks the show, host and time-on-item panels every 500 ms; the playout panel has no
            // stamp and is not checked.
            HideStaleClock(panelSC, labelSCTime, _lastShowClockUpdate);
            HideStaleClock(panelHC, labelHCTime, _lastHostClockUpdate);
            HideStaleClock(panelTOI, LabelTOITime, _lastTimeOnItemUpdate);
        }

        private void HideStaleClock(Panel panel, Label timeLabel, DateTime lastUpdate)
        {
            // Hidden panels, and panels that have never been updated, are skipped.
            if (panel == null || timeLabel == null || !panel.Visible || lastUpdate == DateTime.MinValue)
            {
                return;
            }

            // A panel updated within the last 3 seconds stays as it is.
            if ((DateTime.UtcNow - lastUpdate).TotalSeconds < 3)
            {
                return;
            }

            TimeSpan ts;
            // A stale clock whose last shown time is at most one second, including negative times,
            // is set to 0:00 and hidden after 1200 ms; any other stale clock is hidden at once.
            // For example, a label left at 0:01 changes to 0:00 and then hides, while one left at
            // 2:15 hides immediately.
            if (TimeSpan.TryParse(FormatClockTime(timeLabel.Text), out ts) && ts.TotalSeconds <= 1)
            {
                timeLabel.Text = "0:00";
                ScheduleClockPanelHide(panel);
                return;
            }

            panel.Visible = false;
        }

        private void ClearLabelsAndPanel()
        {
            // Blanks the captions and times of all four clocks and hides their panels; the update
            // stamps are left unchanged.
            labelSCText.Text = "";
            labelSCTime.Text = "";
            panelSC.Visible = false;

            labelHCText.Text = "";
            labelHCTime.Text = "";
            panelHC.Visible = false;

            LabelTOIText.Text = "";
            LabelTOITime.Text = "";
            panelTOI.Visible = false;

            LabelPOText.Text = "";
            LabelPOTime.Text = "";
            labelPOTitle.Text = "";
            panelPO.Visible = false;
        }
        

        private void ProcessItemE_ArtSize(string msg)
        {
            ArtSizeData artData = _messageParser.ParseArtSize(msg);
            // The six price texts are saved here and written back after the description update, so
            // that step leaves them as they were.
            string savedHeader = labelHeader_Main.Text;
            string savedPrice = labelPrice_Main.Text;
            string savedListHeader = labelListHeader_Main.Text;
            string savedListPrice = labelListPrice_Main.Text;
            string savedSpecialHeader = labelSpecialHeader_Main.Text;
            string savedSpecialPrice = labelSpecialPrice_Main.Text;

            // For example, width 24 and height 36 give Dimensions: 24 W x 36 H, and width alone
            // gives Dimensions: 24 W. With neither, the result is an empty string, which removes
            // the dimensions line from the description.
            string artSizeDesc = "Dimensions: ";
            bool hasWidth = !string.IsNullOrEmpty(artData.Width);
            bool hasHeight = !string.IsNullOrEmpty(artData.Height);

            if (hasWidth && hasHeight)
            {
                artSizeDesc += $"{artData.Width} W x {artData.Height} H";
            }
            else if (hasWidth)
            {
                artSizeDesc += $"{artData.Width} W";
            }
            else if (hasHeight)
            {
                artSizeDesc += $"{artData.Height} H";
            }
            else
            {
                artSizeDesc = "";
            }

            _artSizeDescription = artSizeDesc;
            UpdateIntegratedDescription();

            labelHeader_Main.Text = savedHeader;
            labelPrice_Main.Text = savedPrice;
            labelListHeader_Main.Text = savedListHeader;
            labelListPrice_Main.Text = savedListPrice;
            labelSpecialHeader_Main.Text = savedSpecialHeader;
            labelSpecialPrice_Main.Text = savedSpecialPrice;
        }

        private void ProcessItemE_AV_Clear()
        {
        }

        private void ProcessItemE_AV_Entry(string msg)
        {
            AVData avData = _messageParser.ParseAVData(msg);
            _ = avData.LotNumber;
            _ = avData.Audio;
            _ = avData.Video;
        }

        private void buttonConfig1_Click(object sender, EventArgs e)
        {
            Setup SetupForm = new Setup();
            SetupForm.UDP_Port = udp_Params.Local_UDP_Port;
            SetupForm.UDP_Playout_Port = UDP_Playout_Port;
            SetupForm.UDP_HostCompanion_Port = UDP_HostCompanion_Port;

            // A changed local port is stored, but the main channel keeps its old port until a
            // restart, as the message says; the new value is written to the file at closing.
            if (SetupForm.ShowDialog() == DialogResult.OK)
            {
                if (udp_Params.Local_UDP_Port != SetupForm.UDP_Port)
                {
                    MessageBox.Show("Must restart when changing the main QUARILIX NDI UDP Port");
                }

                udp_Params.Local_UDP_Port = SetupForm.UDP_Port;
                bool playoutPortChanged = UDP_Playout_Port != SetupForm.UDP_Playout_Port;
                bool hostCompanionPortChanged = UDP_HostCompanion_Port != SetupForm.UDP_HostCompanion_Port;
                // Only the dedicated listeners are rebound while running, and the file is written
                // straight away when either of their ports changes.
                if (playoutPortChanged || hostCompanionPortChanged)
                {
                    UDP_Playout_Port = SetupForm.UDP_Playout_Port;
                    UDP_HostCompanion_Port = SetupForm.UDP_HostCompanion_Port;
                    RestartDedicatedUdpListeners(playoutPortChanged, hostCompanionPortChanged);
                    Create_Config();
                }
            }
        }

        /// <summary>
        /// Each changed listener is stopped before a new one is built on its new port, and the
        /// handler is subscribed on the new instance. If the playout restart throws, the error is
        /// shown and the host companion restart does not run.
        /// </summary>
        private void RestartDedicatedUdpListeners(bool restartPlayout, bool restartHostCompanion)
        {
            try
            {
                if (restartPlayout)
                {
                    _playoutListener?.Stop();
                    _playoutListener = new RemoteEntryListener((int)UDP_Playout_Port);
                    _playoutListener.MessageReceived += DedicatedUdpListener_MessageReceived;
                    _playoutListener.Start();
                }

                if (restartHostCompanion)
                {
                    _hostCompanionListener?.Stop();
                    _hostCompanionListener = new RemoteEntryListener((int)UDP_HostCompanion_Port);
                    _hostCompanionListener.MessageReceived += DedicatedUdpListener_MessageReceived;
                    _hostCompanionListener.Start();
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show("Unable to restart UDP listener: " + ex.Message, "UDP Port Change", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }

        private void Form1_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Stops both dedicated listeners, then writes the current settings, including a
            // changed local port.
            _playoutListener?.Stop();
            _hostCompanionListener?.Stop();
            Create_Config();
        }

        private void MDIParent1_MouseDown(object sender, MouseEventArgs e)
        {
            // The coordinates are relative to the pressed control, here MoveBar.
            lastClick = new Point(e.X, e.Y);
        }

        private void MDIParent1_MouseMove(object sender, MouseEventArgs e)
        {
            // Moves the form by the pointer's offset from the press point. Because MoveBar moves
            // with the form, the offset stays relative; for example, a press at (100,20) followed
            // by a move to (130,25) shifts the form 30 right and 5 down.
            if (e.Button == MouseButtons.Left)
            {
                this.Left += e.X - lastClick.X;
                this.Top += e.Y - lastClick.Y;
            }
        }

        private void MoveBar_MouseDown(object sender, MouseEventArgs e)
        {
            MDIParent1_MouseDown(sender, e);
        }

        private void MoveBar_MouseMove(object sender, MouseEventArgs e)
        {
            MDIParent1_MouseMove(sender, e);
        }

        private void ButtonCloseMain_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        private void MoveBar_DoubleClick(object sender, EventArgs e)
        {
            ToggleWorkingAreaMaximize();
        }

        private void ButtonMax_Click(object sender, EventArgs e)
        {
            ToggleWorkingAreaMaximize();
        }

        private void ButtonMin_Click(object sender, EventArgs e)
        {
            this.WindowState = FormWindowState.Minimized;
        }

        private void ToggleWorkingAreaMaximize()
        {
            // The form has no border, so maximizing is done by setting its bounds to the screen's
            // working area while WindowState stays Normal.
            if (_isWorkingAreaMaximized)
            {
                // Restore from any position/size while maximized.
                RestoreFromWorkingAreaMaximize();
                return;
            }

            MaximizeToWorkingArea();
        }

        private void MaximizeToWorkingArea()
        {
            // Bounds are saved only on the first maximize, so a repeated call does not overwrite
            // the size to restore.
            if (!_isWorkingAreaMaximized)
            {
                _restoreBounds = this.Bounds;
            }

            // The state is set to Normal first so the assigned bounds take effect; the working
            // area leaves out the taskbar.
            this.WindowState = FormWindowState.Normal;
            this.Bounds = Screen.FromControl(this).WorkingArea;
            _isWorkingAreaMaximized = true;
        }

        private void RestoreFromWorkingAreaMaximize()
        {
            this.WindowState = FormWindowState.Normal;

            // An empty rectangle means no bounds were saved, so the current bounds are kept.
            if (_restoreBounds.Width > 0 && _restoreBounds.Height > 0)
            {
                this.Bounds = _restoreBounds;
            }

            _isWorkingAreaMaximized = false;
        }

        private void MWGear_Click(object sender, EventArgs e)
        {
            ShowPanelAtLocation(MWGear, compositePreview1);
        }

        private void ShowPanelAtLocation(PictureBox pictureBox, CompositePreviewControl previewControl)
        {
            // Every node is collapsed, so the picker opens showing only the top-level nodes.
            CollapseAllNodes(treeViewNDISources.Nodes);

            // The gear's screen position is the popup's intended corner, clamped so the whole
            // popup stays inside that screen's working area. For example, with the area ending at
            // x 1920, a gear at 1857 and a 311-wide popup, x becomes 1609. The result is converted
            // back to the client coordinates of the popup's parent.
            Point pictureBoxScreenPosition = pictureBox.Parent.PointToScreen(pictureBox.Location);
            Screen currentScreen = Screen.FromPoint(pictureBoxScreenPosition);
            Rectangle screenBounds = currentScreen.WorkingArea;

            int panelWidth = PanelSelectNDISource.Width;
            int panelHeight = PanelSelectNDISource.Height;

            int newPanelX = pictureBoxScreenPosition.X;
            int newPanelY = pictureBoxScreenPosition.Y;

            if (newPanelX + panelWidth > screenBounds.Right)
            {
                newPanelX = screenBounds.Right - panelWidth;
            }

            if (newPanelY + panelHeight > screenBounds.Bottom)
            {
                newPanelY = screenBounds.Bottom - panelHeight;
            }

            if (newPanelX < screenBounds.Left)
            {
                newPanelX = screenBounds.Left;
            }

            if (newPanelY < screenBounds.Top)
            {
                newPanelY = screenBounds.Top;
            }

            Point adjustedLocation = PanelSelectNDISource.Parent.PointToClient(new Point(newPanelX, newPanelY));
            PanelSelectNDISource.Location = adjustedLocation;
            PanelSelectNDISource.Visible = true;
            PanelSelectNDISource.BringToFront();

            // Remembered so AfterSelect knows which preview to change; the gear passes
            // compositePreview1.
            _currentPreviewControl = previewControl;
        }

        private void CollapseAllNodes(TreeNodeCollection nodes)
        {
            foreach (TreeNode node in nodes)
            {
                node.Collapse();
                if (node.Nodes.Count > 0)
                {
                    CollapseAllNodes(node.Nodes);
                }
            }
        }

        private void TreeViewNDISources_AfterSelect(object sender, TreeViewEventArgs e)
        {
            // The root NONE node clears the source, and a child node is a source whose parent's
            // text is its computer name. Selecting a computer node itself does nothing and leaves
            // the picker open.
            if (e.Node != null && e.Node.Parent == null && e.Node.Name == "NONE")
            {
                ClearNDISource(_currentPreviewControl ?? compositePreview1);
                PanelSelectNDISource.Visible = false;
            }
            else if (e.Node != null && e.Node.Parent != null)
            {
                string computerName = e.Node.Parent.Text;
                string sourceName = e.Node.Text;

                if (_currentPreviewControl != null)
                {
                    UpdateNDISource(computerName, sourceName, _currentPreviewControl);
                }

                PanelSelectNDISource.Visible = false;
            }
        }

        private void UpdateNDISource(string computerName, string sourceName, CompositePreviewControl previewControl)
        {
            // Requests the lowest receive bandwidth for the preview and shows the pair as computer
            // / source in labelComputerName.
            previewControl.SetBackgroundSource(computerName, sourceName, NDIlib.recv_bandwidth_e.recv_bandwidth_lowest);
            labelComputerName.Text = $"{computerName} / {sourceName}";
        }

        private void ClearNDISource(CompositePreviewControl previewControl)
        {
            previewControl?.ClearBackgroundSource();
            labelComputerName.Text = "NONE";
        }

        private void ButtonPanelNDIClose_Click(object sender, EventArgs e)
        {
            PanelSelectNDISource.Visible = false;
        }

        private void PopulateNDISources()
        {
            try
            {
                var sources = _ndiService.GetNDISources();

                // The tree is rebuilt from scratch, with NONE as the first root node.
                treeViewNDISources.Nodes.Clear();
                treeViewNDISources.Nodes.Add(new TreeNode("NONE") { Name = "NONE" });

                // Sources are grouped by computer name. The sorted dictionary orders the computers
                // and each list is sorted, so the tree is alphabetical at both levels; two sources
                // with the same name are both listed.
                var computerSources = new System.Collections.Generic.SortedDictionary<string, System.Collections.Generic.List<string>>();

                foreach (var source in sources)
                {
                    string sourceName = source.Name;
                    string computerName = _ndiService.ExtractComputerName(sourceName);
                    string ndiName = _ndiService.ExtractSourceName(sourceName);

                    if (!computerSources.ContainsKey(computerName))
                    {
                        computerSources[computerName] = new System.Collections.Generic.List<string>();
                    }

                    computerSources[computerName].Add(ndiName);
                }

                foreach (string key in computerSources.Keys)
                {
                    computerSources[key].Sort();
                }

                foreach (var kvp in computerSources)
                {
                    TreeNode computerNode = new TreeNode(kvp.Key) { Name = kvp.Key };
                    foreach (string ndiName in kvp.Value)
                    {
                        computerNode.Nodes.Add(new TreeNode(ndiName));
                    }
                    treeViewNDISources.Nodes.Add(computerNode);
                }

                // The count covers every source found, not the number of computers.
                labelNDISourcesCount.Text = $"Count: {System.Linq.Enumerable.Count(sources)}";
            }
            catch (Exception ex)
            {
                // On any error a message is shown, and the tree keeps whatever nodes it had at
                // that point.
                MessageBox.Show($"An error occurred in PopulateNDISources: {ex.Message}", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        private void button1_Click(object sender, EventArgs e)
        {
            PopulateNDISources();
        }

    }
}
