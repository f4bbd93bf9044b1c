/*
 * Dialog for editing the captions of 24 function-key buttons, stored under keys "F1".."F12" for
 * single keys and "CF1".."CF12" for CTRL combinations. The constructor builds one text box per
 * key, named "txt" plus the key. It then loads the saved map from button_settings.json in the
 * application folder and fills the matching boxes by name. Saving reads all 24 boxes back,
 * overwrites the file, passes the new map to the main form and closes.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using Newtonsoft.Json;

namespace BrineTra
{
    public class ButtonManager : Form
    {
        private Dictionary<string, string> buttonNames;
        private MDIParent1 mainForm;
        private string configPath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "button_settings.json");

        /// <summary>
        /// Order matters: the text boxes must exist before PopulateFields looks them up by name,
        /// and the theme is applied only after all controls are added.
        /// </summary>
        public ButtonManager(MDIParent1 parent)
        {
            mainForm = parent;
            InitializeComponent();
            LoadSettings();
            PopulateFields();
            QUARILIXTheme.ApplyTheme(this);
        }

        /// <summary>
        /// Row 0 holds the two headers and rows 1 to 12 hold one key pair each, with single keys in
        /// column 0 and CTRL keys in column 1. The save button docks to the bottom below the
        /// scrolling table.
        /// </summary>
        private void InitializeComponent()
        {
            this.Text = "QUARILIX Button Manager";
            this.Size = new Size(500, 700);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.StartPosition = FormStartPosition.CenterParent;

            TableLayoutPanel table = new TableLayoutPanel
            {
                Dock = DockStyle.Fill,
                AutoScroll = true,
                ColumnCount = 2,
                Padding = new Padding(10)
            };
            table.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 50));
            table.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 50));

            table.Controls.Add(new Label
            {
                Text = "F-Keys (Single)",
                Font = QUARILIXTheme.HeaderFont,
                AutoSize = true
            }, 0, 0);

            table.Controls.Add(new Label
            {
                Text = "CTRL + F-Keys",
                Font = QUARILIXTheme.HeaderFont,
                AutoSize = true
            }, 1, 0);

            for (int i = 1; i <= 12; i++)
            {
                Panel fPanel = CreateInputPair("F" + i.ToString());
                table.Controls.Add(fPanel, 0, i);
                Panel cfPanel = CreateInputPair("CF" + i.ToString());
                table.Controls.Add(cfPanel, 1, i);
            }

            Button btnSave = new Button
            {
                Text = "SAVE CHANGES",
                Dock = DockStyle.Bottom,
                Height = 50,
                FlatStyle = FlatStyle.Flat
            };
            btnSave.Click += new EventHandler(BtnSave_Click);

            this.Controls.Add(table);
            this.Controls.Add(btnSave);
        }

        /// <summary>
        /// The text box name "txt" plus the key is the lookup used by PopulateFields and
        /// BtnSave_Click, so changing either side breaks loading and saving.
        /// </summary>
        private Panel CreateInputPair(string key)
        {
            Panel pnl = new Panel
            {
                Height = 55,
                Dock = DockStyle.Top,
                Padding = new Padding(0, 5, 0, 5)
            };
            Label lbl = new Label
            {
                Text = key,
                Width = 40,
                Location = new Point(0, 15),
                Font = QUARILIXTheme.SmallLabelFont
            };
            TextBox txt = new TextBox
            {
                Name = "txt" + key,
                Width = 150,
                Height = 45,
                Multiline = true,
                Location = new Point(45, 2),
                Font = QUARILIXTheme.SmallLabelFont
            };

            pnl.Controls.Add(lbl);
            pnl.Controls.Add(txt);
            return pnl;
        }

        /// <summary>
        /// A missing or unreadable file leaves an empty map, so every box starts blank.
        /// </summary>
        private void LoadSettings()
        {
            if (File.Exists(configPath))
            {
                try
                {
                    buttonNames = JsonConvert.DeserializeObject<Dictionary<string, string>>(
                        File.ReadAllText(configPath));
                }
                catch
                {
                    buttonNames = new Dictionary<string, string>();
                }
            }
            else
            {
                buttonNames = new Dictionary<string, string>();
            }
        }

        private void PopulateFields()
        {
            foreach (var pair in buttonNames)
            {
                // Searches nested controls because each box sits in a panel inside the table;
                // saved keys with no matching box are ignored.
                Control[] found = this.Controls.Find("txt" + pair.Key, true);
                if (found.Length > 0 && found[0] is TextBox)
                {
                    ((TextBox)found[0]).Text = pair.Value;
                }
            }
        }

        /// <summary>
        /// Every key is written, including empty captions, while keys in the file that have no text
        /// box are not carried over. The file is replaced by exactly these 24 entries.
        /// </summary>
        private void BtnSave_Click(object sender, EventArgs e)
        {
            var newSettings = new Dictionary<string, string>();
            for (int i = 1; i <= 12; i++)
            {
                string fKey = "F" + i.ToString();
                string cfKey = "CF" + i.ToString();

                Control[] fFound = this.Controls.Find("txt" + fKey, true);
                if (fFound.Length > 0)
                {
                    newSettings[fKey] = fFound[0].Text;
                }

                Control[] cfFound = this.Controls.Find("txt" + cfKey, true);
                if (cfFound.Length > 0)
                {
                    newSettings[cfKey] = cfFound[0].Text;
                }
            }

            File.WriteAllText(configPath, JsonConvert.SerializeObject(newSettings));
            mainForm.UpdateButtonNames(newSettings);
            Close();
        }
    }
}
