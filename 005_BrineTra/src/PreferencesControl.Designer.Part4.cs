/*
 * Lays out the hotkey name fields, network port groups, endpoint grid and general page, and wires
 * their click handlers.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Collections.Generic;
using System.Net;
using System.ComponentModel;

namespace BrineTra
{
    public partial class PreferencesControl : Form
    {
        private void InitializeComponentPart4()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PreferencesControl));
            // 
            // labelHotkeyCF3
            //        
            this.labelHotkeyCF3.Location = new System.Drawing.Point(300, 90);
            this.labelHotkeyCF3.Name = "labelHotkeyCF3";
            this.labelHotkeyCF3.Size = new System.Drawing.Size(80, 25);
            this.labelHotkeyCF3.TabIndex = 6;
            this.labelHotkeyCF3.Text = "CTRL F3:";
            // 
            // TextBoxCF3Name
            // 
            this.TextBoxCF3Name.BackColor = System.Drawing.Color.FromArgb(40, 40, 40);
            this.TextBoxCF3Name.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.TextBoxCF3Name.ForeColor = System.Drawing.Color.White;
            this.TextBoxCF3Name.Location = new System.Drawing.Point(390, 87);
            this.TextBoxCF3Name.Name = "TextBoxCF3Name";
            this.TextBoxCF3Name.Size = new System.Drawing.Size(150, 20);
            this.TextBoxCF3Name.TabIndex = 6;
            // 
            // labelHotkeyF4
            // 
            this.labelHotkeyF4.ForeColor = System.Drawing.Color.White;
            this.labelHotkeyF4.Location = new System.Drawing.Point(20, 125);
            this.labelHotkeyF4.Name = "labelHotkeyF4";
            this.labelHotkeyF4.Size = new System.Drawing.Size(80, 25);
            this.labelHotkeyF4.TabIndex = 7;
            this.labelHotkeyF4.Text = "F4 Name:";
            // 
            // TextBoxF4Name
            // 
            this.TextBoxF4Name.BackColor = System.Drawing.Color.FromArgb(40, 40, 40);
            this.TextBoxF4Name.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.TextBoxF4Name.ForeColor = System.Drawing.Color.White;
            this.TextBoxF4Name.Location = new System.Drawing.Point(110, 122);
            this.TextBoxF4Name.Name = "TextBoxF4Name";
            this.TextBoxF4Name.Size = new System.Drawing.Size(150, 20);
            this.TextBoxF4Name.TabIndex = 7;
            // 
            // labelHotkeyCF4
            // 
            this.labelHotkeyCF4.ForeColor = System.Drawing.Color.White;
            this.labelHotkeyCF4.Location = new System.Drawing.Point(300, 125);
            this.labelHotkeyCF4.Name = "labelHotkeyCF4";
            this.labelHotkeyCF4.Size = new System.Drawing.Size(80, 25);
            this.labelHotkeyCF4.TabIndex = 8;
            this.labelHotkeyCF4.Text = "CTRL F4:";
            // 
            // TextBoxCF4Name
            // 
            this.TextBoxCF4Name.BackColor = System.Drawing.Color.FromArgb(40, 40, 40);
            this.TextBoxCF4Name.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.TextBoxCF4Name.ForeColor = System.Drawing.Color.White;
            this.TextBoxCF4Name.Location = new System.Drawing.Point(390, 122);
            this.TextBoxCF4Name.Name = "TextBoxCF4Name";
            this.TextBoxCF4Name.Size = new System.Drawing.Size(150, 20);
            this.TextBoxCF4Name.TabIndex = 8;
            // 
            // labelHotkeyF5
            // 
            this.labelHotkeyF5.ForeColor = System.Drawing.Color.White;
            this.labelHotkeyF5.Location = new System.Drawing.Point(20, 160);
            this.labelHotkeyF5.Name = "labelHotkeyF5";
            this.labelHotkeyF5.Size = new System.Drawing.Size(80, 25);
            this.labelHotkeyF5.TabIndex = 9;
            this.labelHotkeyF5.Text = "F5 Name:";
            // 
            // TextBoxF5Name
            // 
            this.TextBoxF5Name.BackColor = System.Drawing.Color.FromArgb(40, 40, 40);
            this.TextBoxF5Name.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.TextBoxF5Name.ForeColor = System.Drawing.Color.White;
            this.TextBoxF5Name.Location = new System.Drawing.Point(110, 157);
            this.TextBoxF5Name.Name = "TextBoxF5Name";
            this.TextBoxF5Name.Size = new System.Drawing.Size(150, 20);
            this.TextBoxF5Name.TabIndex = 9;
            // 
            // labelHotkeyCF5
            // 
            this.labelHotkeyCF5.ForeColor = System.Drawing.Color.White;
            this.labelHotkeyCF5.Location = new System.Drawing.Point(300, 160);
            this.labelHotkeyCF5.Name = "labelHotkeyCF5";
            this.labelHotkeyCF5.Size = new System.Drawing.Size(80, 25);
            this.labelHotkeyCF5.TabIndex = PreferencesPreviewGap;
            this.labelHotkeyCF5.Text = "CTRL F5:";
            // 
            // TextBoxCF5Name
            // 
            this.TextBoxCF5Name.BackColor = System.Drawing.Color.FromArgb(40, 40, 40);
            this.TextBoxCF5Name.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.TextBoxCF5Name.ForeColor = System.Drawing.Color.White;
            this.TextBoxCF5Name.Location = new System.Drawing.Point(390, 157);
            this.TextBoxCF5Name.Name = "TextBoxCF5Name";
            this.TextBoxCF5Name.Size = new System.Drawing.Size(150, 20);
            this.TextBoxCF5Name.TabIndex = PreferencesPreviewGap;
            // 
            // labelHotkeyF6
            // 
            this.labelHotkeyF6.ForeColor = System.Drawing.Color.White;
            this.labelHotkeyF6.Location = new System.Drawing.Point(20, 195);
            this.labelHotkeyF6.Name = "labelHotkeyF6";
            this.labelHotkeyF6.Size = new System.Drawing.Size(80, 25);
            this.labelHotkeyF6.TabIndex = 11;
            this.labelHotkeyF6.Text = "F6 Name:";
            // 
            // TextBoxF6Name
            // 
            this.TextBoxF6Name.BackColor = System.Drawing.Color.FromArgb(40, 40, 40);
            this.TextBoxF6Name.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.TextBoxF6Name.ForeColor = System.Drawing.Color.White;
            this.TextBoxF6Name.Location = new System.Drawing.Point(110, 192);
            this.TextBoxF6Name.Name = "TextBoxF6Name";
            this.TextBoxF6Name.Size = new System.Drawing.Size(150, 20);
            this.TextBoxF6Name.TabIndex = 11;
            // 
            // labelHotkeyCF6
            // 
            this.labelHotkeyCF6.ForeColor = System.Drawing.Color.White;
            this.labelHotkeyCF6.Location = new System.Drawing.Point(300, 195);
            this.labelHotkeyCF6.Name = "labelHotkeyCF6";
            this.labelHotkeyCF6.Size = new System.Drawing.Size(80, 25);
            this.labelHotkeyCF6.TabIndex = 12;
            this.labelHotkeyCF6.Text = "CTRL F6:";
            // 
            // TextBoxCF6Name
            // 
            this.TextBoxCF6Name.BackColor = System.Drawing.Color.FromArgb(40, 40, 40);
            this.TextBoxCF6Name.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.TextBoxCF6Name.ForeColor = System.Drawing.Color.White;
            this.TextBoxCF6Name.Location = new System.Drawing.Point(390, 192);
            this.TextBoxCF6Name.Name = "TextBoxCF6Name";
            this.TextBoxCF6Name.Size = new System.Drawing.Size(150, 20);
            this.TextBoxCF6Name.TabIndex = 12;
            // 
            // labelHotkeyF7
            // 
            this.labelHotkeyF7.ForeColor = System.Drawing.Color.White;
            this.labelHotkeyF7.Location = new System.Drawing.Point(20, 230);
            this.labelHotkeyF7.Name = "labelHotkeyF7";
            this.labelHotkeyF7.Size = new System.Drawing.Size(80, 25);
            this.labelHotkeyF7.TabIndex = 13;
            this.labelHotkeyF7.Text = "F7 Name:";
            // 
            // TextBoxF7Name
            // 
            this.TextBoxF7Name.BackColor = System.Drawing.Color.FromArgb(40, 40, 40);
            this.TextBoxF7Name.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.TextBoxF7Name.ForeColor = System.Drawing.Color.White;
            this.TextBoxF7Name.Location = new System.Drawing.Point(110, 227);
            this.TextBoxF7Name.Name = "TextBoxF7Name";
            this.TextBoxF7Name.Size = new System.Drawing.Size(150, 20);
            this.TextBoxF7Name.TabIndex = 13;
            // 
            // labelHotkeyCF7
            // 
            this.labelHotkeyCF7.ForeColor = System.Drawing.Color.White;
            this.labelHotkeyCF7.Location = new System.Drawing.Point(300, 230);
            this.labelHotkeyCF7.Name = "labelHotkeyCF7";
            this.labelHotkeyCF7.Size = new System.Drawing.Size(80, 25);
            this.labelHotkeyCF7.TabIndex = 14;
            this.labelHotkeyCF7.Text = "CTRL F7:";
            // 
            // TextBoxCF7Name
            // 
            this.TextBoxCF7Name.BackColor = System.Drawing.Color.FromArgb(40, 40, 40);
            this.TextBoxCF7Name.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.TextBoxCF7Name.ForeColor = System.Drawing.Color.White;
            this.TextBoxCF7Name.Location = new System.Drawing.Point(390, 227);
            this.TextBoxCF7Name.Name = "TextBoxCF7Name";
            this.TextBoxCF7Name.Size = new System.Drawing.Size(150, 20);
            this.TextBoxCF7Name.TabIndex = 14;
            // 
            // labelHotkeyF8
            // 
            this.labelHotkeyF8.ForeColor = System.Drawing.Color.White;
            this.labelHotkeyF8.Location = new System.Drawing.Point(20, 265);
            this.labelHotkeyF8.Name = "labelHotkeyF8";
            this.labelHotkeyF8.Size = new System.Drawing.Size(80, 25);
            this.labelHotkeyF8.TabIndex = 15;
            this.labelHotkeyF8.Text = "F8 Name:";
            // 
            // TextBoxF8Name
            // 
            this.TextBoxF8Name.BackColor = System.Drawing.Color.FromArgb(40, 40, 40);
            this.TextBoxF8Name.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.TextBoxF8Name.ForeColor = System.Drawing.Color.White;
            this.TextBoxF8Name.Location = new System.Drawing.Point(110, 262);
            this.TextBoxF8Name.Name = "TextBoxF8Name";
            this.TextBoxF8Name.Size = new System.Drawing.Size(150, 20);
            this.TextBoxF8Name.TabIndex = 15;
            // 
            // labelHotkeyCF8
            // 
            this.labelHotkeyCF8.ForeColor = System.Drawing.Color.White;
            this.labelHotkeyCF8.Location = new System.Drawing.Point(300, 265);
            this.labelHotkeyCF8.Name = "labelHotkeyCF8";
            this.labelHotkeyCF8.Size = new System.Drawing.Size(80, 25);
            this.labelHotkeyCF8.TabIndex = 16;
            this.labelHotkeyCF8.Text = "CTRL F8:";
            // 
            // TextBoxCF8Name
            // 
            this.TextBoxCF8Name.BackColor = System.Drawing.Color.FromArgb(40, 40, 40);
            this.TextBoxCF8Name.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.TextBoxCF8Name.ForeColor = System.Drawing.Color.White;
            this.TextBoxCF8Name.Location = new System.Drawing.Point(390, 262);
            this.TextBoxCF8Name.Name = "TextBoxCF8Name";
            this.TextBoxCF8Name.Size = new System.Drawing.Size(150, 20);
            this.TextBoxCF8Name.TabIndex = 16;
            // 
            // labelHotkeyF9
            // 
            this.labelHotkeyF9.ForeColor = System.Drawing.Color.White;
            this.labelHotkeyF9.Location = new System.Drawing.Point(20, 300);
            this.labelHotkeyF9.Name = "labelHotkeyF9";
            this.labelHotkeyF9.Size = new System.Drawing.Size(80, 25);
            this.labelHotkeyF9.TabIndex = 17;
            this.labelHotkeyF9.Text = "F9 Name:";
            // 
            // TextBoxF9Name
            // 
            this.TextBoxF9Name.BackColor = System.Drawing.Color.FromArgb(40, 40, 40);
            this.TextBoxF9Name.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.TextBoxF9Name.ForeColor = System.Drawing.Color.White;
            this.TextBoxF9Name.Location = new System.Drawing.Point(110, 297);
            this.TextBoxF9Name.Name = "TextBoxF9Name";
            this.TextBoxF9Name.Size = new System.Drawing.Size(150, 20);
            this.TextBoxF9Name.TabIndex = 17;
            // 
            // labelHotkeyCF9
            // 
            this.labelHotkeyCF9.ForeColor = System.Drawing.Color.White;
            this.labelHotkeyCF9.Location = new System.Drawing.Point(300, 300);
            this.labelHotkeyCF9.Name = "labelHotkeyCF9";
            this.labelHotkeyCF9.Size = new System.Drawing.Size(80, 25);
            this.labelHotkeyCF9.TabIndex = 18;
            this.labelHotkeyCF9.Text = "CTRL F9:";
            // 
            // TextBoxCF9Name
            // 
            this.TextBoxCF9Name.BackColor = System.Drawing.Color.FromArgb(40, 40, 40);
            this.TextBoxCF9Name.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.TextBoxCF9Name.ForeColor = System.Drawing.Color.White;
            this.TextBoxCF9Name.Location = new System.Drawing.Point(390, 297);
            this.TextBoxCF9Name.Name = "TextBoxCF9Name";
            this.TextBoxCF9Name.Size = new System.Drawing.Size(150, 20);
            this.TextBoxCF9Name.TabIndex = 18;
            // 
            // labelHotkeyF10
            // 
            this.labelHotkeyF10.ForeColor = System.Drawing.Color.White;
            this.labelHotkeyF10.Location = new System.Drawing.Point(20, 335);
            this.labelHotkeyF10.Name = "labelHotkeyF10";
            this.labelHotkeyF10.Size = new System.Drawing.Size(80, 25);
            this.labelHotkeyF10.TabIndex = 19;
            this.labelHotkeyF10.Text = "F10 Name:";
            // 
            // TextBoxF10Name
            // 
            this.TextBoxF10Name.BackColor = System.Drawing.Color.FromArgb(40, 40, 40);
            this.TextBoxF10Name.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.TextBoxF10Name.ForeColor = System.Drawing.Color.White;
            this.TextBoxF10Name.Location = new System.Drawing.Point(110, 332);
            this.TextBoxF10Name.Name = "TextBoxF10Name";
            this.TextBoxF10Name.Size = new System.Drawing.Size(150, 20);
            this.TextBoxF10Name.TabIndex = 19;
            // 
            // labelHotkeyCF10
            // 
            this.labelHotkeyCF10.ForeColor = System.Drawing.Color.White;
            this.labelHotkeyCF10.Location = new System.Drawing.Point(300, 335);
            this.labelHotkeyCF10.Name = "labelHotkeyCF10";
            this.labelHotkeyCF10.Size = new System.Drawing.Size(80, 25);
            this.labelHotkeyCF10.TabIndex = 20;
            this.labelHotkeyCF10.Text = "CTRL F10:";
            // 
            // TextBoxCF10Name
            // 
            this.TextBoxCF10Name.BackColor = System.Drawing.Color.FromArgb(40, 40, 40);
            this.TextBoxCF10Name.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.TextBoxCF10Name.ForeColor = System.Drawing.Color.White;
            this.TextBoxCF10Name.Location = new System.Drawing.Point(390, 332);
            this.TextBoxCF10Name.Name = "TextBoxCF10Name";
            this.TextBoxCF10Name.Size = new System.Drawing.Size(150, 20);
            this.TextBoxCF10Name.TabIndex = 20;
            // 
            // labelHotkeyF11
            // 
            this.labelHotkeyF11.ForeColor = System.Drawing.Color.White;
            this.labelHotkeyF11.Location = new System.Drawing.Point(20, 370);
            this.labelHotkeyF11.Name = "labelHotkeyF11";
            this.labelHotkeyF11.Size = new System.Drawing.Size(80, 25);
            this.labelHotkeyF11.TabIndex = 21;
            this.labelHotkeyF11.Text = "F11 Name:";
            // 
            // TextBoxF11Name
            // 
            this.TextBoxF11Name.BackColor = System.Drawing.Color.FromArgb(40, 40, 40);
            this.TextBoxF11Name.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.TextBoxF11Name.ForeColor = System.Drawing.Color.White;
            this.TextBoxF11Name.Location = new System.Drawing.Point(110, 367);
            this.TextBoxF11Name.Name = "TextBoxF11Name";
            this.TextBoxF11Name.Size = new System.Drawing.Size(150, 20);
            this.TextBoxF11Name.TabIndex = 21;
            // 
            // labelHotkeyCF11
            // 
            this.labelHotkeyCF11.ForeColor = System.Drawing.Color.White;
            this.labelHotkeyCF11.Location = new System.Drawing.Point(300, 370);
            this.labelHotkeyCF11.Name = "labelHotkeyCF11";
            this.labelHotkeyCF11.Size = new System.Drawing.Size(80, 25);
            this.labelHotkeyCF11.TabIndex = 22;
            this.labelHotkeyCF11.Text = "CTRL F11:";
            // 
            // TextBoxCF11Name
            // 
            this.TextBoxCF11Name.BackColor = System.Drawing.Color.FromArgb(40, 40, 40);
            this.TextBoxCF11Name.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.TextBoxCF11Name.ForeColor = System.Drawing.Color.White;
            this.TextBoxCF11Name.Location = new System.Drawing.Point(390, 367);
            this.TextBoxCF11Name.Name = "TextBoxCF11Name";
            this.TextBoxCF11Name.Size = new System.Drawing.Size(150, 20);
            this.TextBoxCF11Name.TabIndex = 22;
            // 
            // labelHotkeyF12
            // 
            this.labelHotkeyF12.ForeColor = System.Drawing.Color.White;
            this.labelHotkeyF12.Location = new System.Drawing.Point(20, 405);
            this.labelHotkeyF12.Name = "labelHotkeyF12";
            this.labelHotkeyF12.Size = new System.Drawing.Size(80, 25);
            this.labelHotkeyF12.TabIndex = 23;
            this.labelHotkeyF12.Text = "F12 Name:";
            // 
            // TextBoxF12Name
            // 
            this.TextBoxF12Name.BackColor = System.Drawing.Color.FromArgb(40, 40, 40);
            this.TextBoxF12Name.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.TextBoxF12Name.ForeColor = System.Drawing.Color.White;
            this.TextBoxF12Name.Location = new System.Drawing.Point(110, 402);
            this.TextBoxF12Name.Name = "TextBoxF12Name";
            this.TextBoxF12Name.Size = new System.Drawing.Size(150, 20);
            this.TextBoxF12Name.TabIndex = 23;
            // 
            // labelHotkeyCF12
            // 
            this.labelHotkeyCF12.ForeColor = System.Drawing.Color.White;
            this.labelHotkeyCF12.Location = new System.Drawing.Point(300, 405);
            this.labelHotkeyCF12.Name = "labelHotkeyCF12";
            this.labelHotkeyCF12.Size = new System.Drawing.Size(80, 25);
            this.labelHotkeyCF12.TabIndex = 24;
            this.labelHotkeyCF12.Text = "CTRL F12:";
            // 
            // TextBoxCF12Name
            // 
            this.TextBoxCF12Name.BackColor = System.Drawing.Color.FromArgb(40, 40, 40);
            this.TextBoxCF12Name.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.TextBoxCF12Name.ForeColor = System.Drawing.Color.White;
            this.TextBoxCF12Name.Location = new System.Drawing.Point(390, 402);
            this.TextBoxCF12Name.Name = "TextBoxCF12Name";
            this.TextBoxCF12Name.Size = new System.Drawing.Size(150, 20);
            this.TextBoxCF12Name.TabIndex = 24;
            // 
            // ButtonHotkeysReset
            // 
            this.ButtonHotkeysReset.BackColor = System.Drawing.Color.FromArgb(48, 159, 242);
            this.ButtonHotkeysReset.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.ButtonHotkeysReset.Font = new System.Drawing.Font("Segoe UI", 9.75f);
            this.ButtonHotkeysReset.ForeColor = System.Drawing.Color.White;
            this.ButtonHotkeysReset.Location = new System.Drawing.Point(310, 450);
            this.ButtonHotkeysReset.Name = "ButtonHotkeysReset";
            this.ButtonHotkeysReset.Size = new System.Drawing.Size(170, 40);
            this.ButtonHotkeysReset.TabIndex = 49;
            this.ButtonHotkeysReset.Text = "RESET TO DEFAULTS";
            this.ButtonHotkeysReset.UseVisualStyleBackColor = false;
            this.ButtonHotkeysReset.Click += new System.EventHandler(this.ButtonHotkeysReset_Click);
            // 
            // ButtonHotkeysApply
            // 
            this.ButtonHotkeysApply.BackColor = System.Drawing.Color.FromArgb(35, 35, 35);
            this.ButtonHotkeysApply.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.ButtonHotkeysApply.Font = new System.Drawing.Font("Segoe UI", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.ButtonHotkeysApply.ForeColor = System.Drawing.Color.FromArgb(48, 159, 242);
            this.ButtonHotkeysApply.Location = new System.Drawing.Point(110, 450);
            this.ButtonHotkeysApply.Name = "ButtonHotkeysApply";
            this.ButtonHotkeysApply.Size = new System.Drawing.Size(183, 40);
            this.ButtonHotkeysApply.TabIndex = 0;
            this.ButtonHotkeysApply.Text = "APPLY SHORTCUT NAMES";
            this.ButtonHotkeysApply.UseVisualStyleBackColor = false;
            this.ButtonHotkeysApply.Click += new System.EventHandler(this.ButtonHotkeysApply_Click);
            // 
            // panelPageNetwork
            // 
            this.panelPageNetwork.AutoScroll = true;
            this.panelPageNetwork.BackColor = System.Drawing.Color.FromArgb(35, 35, 35);
            this.panelPageNetwork.Controls.Add(this.groupBoxItemInput);
            this.panelPageNetwork.Controls.Add(this.groupBoxItemRequest);
            this.panelPageNetwork.Controls.Add(this.groupBoxBidding);
            this.panelPageNetwork.Controls.Add(this.groupBoxItemViewHostClocks);
            this.panelPageNetwork.Controls.Add(this.ButtonItemViewSettings);
            this.panelPageNetwork.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelPageNetwork.Location = new System.Drawing.Point(0, 0);
            this.panelPageNetwork.Name = "panelPageNetwork";
            this.panelPageNetwork.Size = new System.Drawing.Size(728, 778);
            this.panelPageNetwork.TabIndex = 5;
            // 
            // groupBoxItemInput
            // 
            this.groupBoxItemInput.Controls.Add(this.TextBoxLocalUDPItemInput);
            this.groupBoxItemInput.Controls.Add(this.TextBoxRemoteUDPItemInput);
            this.groupBoxItemInput.Controls.Add(this.ButtonRestoreDefaultUDPItemInput);
            this.groupBoxItemInput.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.groupBoxItemInput.ForeColor = System.Drawing.Color.FromArgb(48, 159, 242);
            this.groupBoxItemInput.Location = new System.Drawing.Point(15, 15);
            this.groupBoxItemInput.Name = "groupBoxItemInput";
            this.groupBoxItemInput.Size = new System.Drawing.Size(250, 110);
            this.groupBoxItemInput.TabIndex = 0;
            this.groupBoxItemInput.TabStop = false;
            this.groupBoxItemInput.Text = "INPUT PORTS";
            // 
            // TextBoxLocalUDPItemInput
            // 
            this.TextBoxLocalUDPItemInput.BackColor = System.Drawing.Color.FromArgb(45, 45, 45);
            this.TextBoxLocalUDPItemInput.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.TextBoxLocalUDPItemInput.ForeColor = System.Drawing.Color.White;
            this.TextBoxLocalUDPItemInput.Location = new System.Drawing.Point(15, 30);
            this.TextBoxLocalUDPItemInput.Name = "TextBoxLocalUDPItemInput";
            this.TextBoxLocalUDPItemInput.Size = new System.Drawing.Size(60, 22);
            this.TextBoxLocalUDPItemInput.TabIndex = 0;
            // 
            // TextBoxRemoteUDPItemInput
            // 
            this.TextBoxRemoteUDPItemInput.BackColor = System.Drawing.Color.FromArgb(45, 45, 45);
            this.TextBoxRemoteUDPItemInput.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.TextBoxRemoteUDPItemInput.ForeColor = System.Drawing.Color.White;
            this.TextBoxRemoteUDPItemInput.Location = new System.Drawing.Point(100, 30);
            this.TextBoxRemoteUDPItemInput.Name = "TextBoxRemoteUDPItemInput";
            this.TextBoxRemoteUDPItemInput.Size = new System.Drawing.Size(60, 22);
            this.TextBoxRemoteUDPItemInput.TabIndex = 1;
            // 
            // ButtonRestoreDefaultUDPItemInput
            // 
            this.ButtonRestoreDefaultUDPItemInput.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.ButtonRestoreDefaultUDPItemInput.ForeColor = System.Drawing.Color.FromArgb(48, 159, 242);
            this.ButtonRestoreDefaultUDPItemInput.Location = new System.Drawing.Point(15, 70);
            this.ButtonRestoreDefaultUDPItemInput.Name = "ButtonRestoreDefaultUDPItemInput";
            this.ButtonRestoreDefaultUDPItemInput.Size = new System.Drawing.Size(80, 25);
            this.ButtonRestoreDefaultUDPItemInput.TabIndex = 2;
            this.ButtonRestoreDefaultUDPItemInput.Text = "DEFAULT";
            this.ButtonRestoreDefaultUDPItemInput.Click += new System.EventHandler(this.ButtonRestoreDefaultUDPItemInput_Click);
            // 
            // groupBoxItemRequest
            // 
            this.groupBoxItemRequest.Controls.Add(this.TextBoxLocalUDPItemRequest);
            this.groupBoxItemRequest.Controls.Add(this.TextBoxRemoteUDPItemRequest);
            this.groupBoxItemRequest.Controls.Add(this.ButtonRestoreDefaultUDPItemRequest);
            this.groupBoxItemRequest.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.groupBoxItemRequest.ForeColor = System.Drawing.Color.FromArgb(48, 159, 242);
            this.groupBoxItemRequest.Location = new System.Drawing.Point(15, 135);
            this.groupBoxItemRequest.Name = "groupBoxItemRequest";
            this.groupBoxItemRequest.Size = new System.Drawing.Size(250, 110);
            this.groupBoxItemRequest.TabIndex = 1;
            this.groupBoxItemRequest.TabStop = false;
            this.groupBoxItemRequest.Text = "REQUEST PORTS";
            // 
            // TextBoxLocalUDPItemRequest
            // 
            this.TextBoxLocalUDPItemRequest.BackColor = System.Drawing.Color.FromArgb(45, 45, 45);
            this.TextBoxLocalUDPItemRequest.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.TextBoxLocalUDPItemRequest.ForeColor = System.Drawing.Color.White;
            this.TextBoxLocalUDPItemRequest.Location = new System.Drawing.Point(15, 30);
            this.TextBoxLocalUDPItemRequest.Name = "TextBoxLocalUDPItemRequest";
            this.TextBoxLocalUDPItemRequest.Size = new System.Drawing.Size(60, 22);
            this.TextBoxLocalUDPItemRequest.TabIndex = 0;
            // 
            // TextBoxRemoteUDPItemRequest
            // 
            this.TextBoxRemoteUDPItemRequest.BackColor = System.Drawing.Color.FromArgb(45, 45, 45);
            this.TextBoxRemoteUDPItemRequest.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.TextBoxRemoteUDPItemRequest.ForeColor = System.Drawing.Color.White;
            this.TextBoxRemoteUDPItemRequest.Location = new System.Drawing.Point(100, 30);
            this.TextBoxRemoteUDPItemRequest.Name = "TextBoxRemoteUDPItemRequest";
            this.TextBoxRemoteUDPItemRequest.Size = new System.Drawing.Size(60, 22);
            this.TextBoxRemoteUDPItemRequest.TabIndex = 1;
            // 
            // ButtonRestoreDefaultUDPItemRequest
            // 
            this.ButtonRestoreDefaultUDPItemRequest.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.ButtonRestoreDefaultUDPItemRequest.ForeColor = System.Drawing.Color.FromArgb(48, 159, 242);
            this.ButtonRestoreDefaultUDPItemRequest.Location = new System.Drawing.Point(15, 70);
            this.ButtonRestoreDefaultUDPItemRequest.Name = "ButtonRestoreDefaultUDPItemRequest";
            this.ButtonRestoreDefaultUDPItemRequest.Size = new System.Drawing.Size(80, 25);
            this.ButtonRestoreDefaultUDPItemRequest.TabIndex = 2;
            this.ButtonRestoreDefaultUDPItemRequest.Text = "DEFAULT";
            this.ButtonRestoreDefaultUDPItemRequest.Click += new System.EventHandler(this.ButtonRestoreDefaultUDPItemRequest_Click);
            // 
            // groupBoxBidding
            // 
            this.groupBoxBidding.Controls.Add(this.TextBoxLocalUDPBidding);
            this.groupBoxBidding.Controls.Add(this.ButtonRestoreDefaultBidding);
            this.groupBoxBidding.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.groupBoxBidding.ForeColor = System.Drawing.Color.FromArgb(48, 159, 242);
            this.groupBoxBidding.Location = new System.Drawing.Point(15, 255);
            this.groupBoxBidding.Name = "groupBoxBidding";
            this.groupBoxBidding.Size = new System.Drawing.Size(250, 110);
            this.groupBoxBidding.TabIndex = 2;
            this.groupBoxBidding.TabStop = false;
            this.groupBoxBidding.Text = "BIDDING PORTS";
            // 
            // TextBoxLocalUDPBidding
            // 
            this.TextBoxLocalUDPBidding.BackColor = System.Drawing.Color.FromArgb(45, 45, 45);
            this.TextBoxLocalUDPBidding.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.TextBoxLocalUDPBidding.ForeColor = System.Drawing.Color.White;
            this.TextBoxLocalUDPBidding.Location = new System.Drawing.Point(15, 30);
            this.TextBoxLocalUDPBidding.Name = "TextBoxLocalUDPBidding";
            this.TextBoxLocalUDPBidding.Size = new System.Drawing.Size(60, 22);
            this.TextBoxLocalUDPBidding.TabIndex = 0;
            // 
            // ButtonRestoreDefaultBidding
            // 
            this.ButtonRestoreDefaultBidding.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.ButtonRestoreDefaultBidding.ForeColor = System.Drawing.Color.FromArgb(48, 159, 242);
            this.ButtonRestoreDefaultBidding.Location = new System.Drawing.Point(15, 70);
            this.ButtonRestoreDefaultBidding.Name = "ButtonRestoreDefaultBidding";
            this.ButtonRestoreDefaultBidding.Size = new System.Drawing.Size(80, 25);
            this.ButtonRestoreDefaultBidding.TabIndex = 1;
            this.ButtonRestoreDefaultBidding.Text = "DEFAULT";
            this.ButtonRestoreDefaultBidding.Click += new System.EventHandler(this.ButtonRestoreDefaultBidding_Click);
            // 
            // groupBoxItemViewHostClocks
            // 
            this.groupBoxItemViewHostClocks.Controls.Add(this.labelItemViewLocalUDP);
            this.groupBoxItemViewHostClocks.Controls.Add(this.textBoxLocalUDPItemView);
            this.groupBoxItemViewHostClocks.Controls.Add(this.labelItemViewRemoteUDP);
            this.groupBoxItemViewHostClocks.Controls.Add(this.textBoxRemoteUDPItemView);
            this.groupBoxItemViewHostClocks.Controls.Add(this.checkBoxEnableItemView2);
            this.groupBoxItemViewHostClocks.Controls.Add(this.checkBoxItemViewBroadcast);
            this.groupBoxItemViewHostClocks.Controls.Add(this.labelItemViewEndpoints);
            this.groupBoxItemViewHostClocks.Controls.Add(this.dataGridItemViewEndpoints);
            this.groupBoxItemViewHostClocks.Controls.Add(this.buttonAddItemViewEndpoint);
            this.groupBoxItemViewHostClocks.Controls.Add(this.buttonEditItemViewEndpoint);
            this.groupBoxItemViewHostClocks.Controls.Add(this.buttonRemoveItemViewEndpoint);
            this.groupBoxItemViewHostClocks.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.groupBoxItemViewHostClocks.ForeColor = System.Drawing.Color.FromArgb(48, 159, 242);
            this.groupBoxItemViewHostClocks.Location = new System.Drawing.Point(285, 15);
            this.groupBoxItemViewHostClocks.Name = "groupBoxItemViewHostClocks";
            this.groupBoxItemViewHostClocks.Size = new System.Drawing.Size(410, 350);
            this.groupBoxItemViewHostClocks.TabIndex = 3;
            this.groupBoxItemViewHostClocks.TabStop = false;
            this.groupBoxItemViewHostClocks.Text = "ITEM VIEW / HOST CLOCKS";
            // 
            // labelItemViewLocalUDP
            // 
            this.labelItemViewLocalUDP.AutoSize = true;
            this.labelItemViewLocalUDP.ForeColor = System.Drawing.Color.White;
            this.labelItemViewLocalUDP.Location = new System.Drawing.Point(16, 33);
            this.labelItemViewLocalUDP.Name = "labelItemViewLocalUDP";
            this.labelItemViewLocalUDP.Size = new System.Drawing.Size(60, 13);
            this.labelItemViewLocalUDP.TabIndex = 0;
            this.labelItemViewLocalUDP.Text = "Local UDP";
            // 
            // textBoxLocalUDPItemView
            // 
            this.textBoxLocalUDPItemView.BackColor = System.Drawing.Color.FromArgb(45, 45, 45);
            this.textBoxLocalUDPItemView.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.textBoxLocalUDPItemView.ForeColor = System.Drawing.Color.White;
            this.textBoxLocalUDPItemView.Location = new System.Drawing.Point(82, 29);
            this.textBoxLocalUDPItemView.Name = "textBoxLocalUDPItemView";
            this.textBoxLocalUDPItemView.Size = new System.Drawing.Size(72, 22);
            this.textBoxLocalUDPItemView.TabIndex = 1;
            // 
            // labelItemViewRemoteUDP
            // 
            this.labelItemViewRemoteUDP.AutoSize = true;
            this.labelItemViewRemoteUDP.ForeColor = System.Drawing.Color.White;
            this.labelItemViewRemoteUDP.Location = new System.Drawing.Point(176, 33);
            this.labelItemViewRemoteUDP.Name = "labelItemViewRemoteUDP";
            this.labelItemViewRemoteUDP.Size = new System.Drawing.Size(73, 13);
            this.labelItemViewRemoteUDP.TabIndex = 2;
            this.labelItemViewRemoteUDP.Text = "Remote UDP";
            // 
            // textBoxRemoteUDPItemView
            // 
            this.textBoxRemoteUDPItemView.BackColor = System.Drawing.Color.FromArgb(45, 45, 45);
            this.textBoxRemoteUDPItemView.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.textBoxRemoteUDPItemView.ForeColor = System.Drawing.Color.White;
            this.textBoxRemoteUDPItemView.Location = new System.Drawing.Point(257, 29);
            this.textBoxRemoteUDPItemView.Name = "textBoxRemoteUDPItemView";
            this.textBoxRemoteUDPItemView.Size = new System.Drawing.Size(72, 22);
            this.textBoxRemoteUDPItemView.TabIndex = 3;
            // 
            // checkBoxEnableItemView2
            // 
            this.checkBoxEnableItemView2.AutoSize = true;
            this.checkBoxEnableItemView2.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.checkBoxEnableItemView2.ForeColor = System.Drawing.Color.White;
            this.checkBoxEnableItemView2.Location = new System.Drawing.Point(178, 61);
            this.checkBoxEnableItemView2.Name = "checkBoxEnableItemView2";
            this.checkBoxEnableItemView2.Size = new System.Drawing.Size(112, 17);
            this.checkBoxEnableItemView2.TabIndex = 4;
            this.checkBoxEnableItemView2.Text = "Enable Item View";
            this.checkBoxEnableItemView2.UseVisualStyleBackColor = true;
            // 
            // checkBoxItemViewBroadcast
            // 
            this.checkBoxItemViewBroadcast.AutoSize = true;
            this.checkBoxItemViewBroadcast.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.checkBoxItemViewBroadcast.ForeColor = System.Drawing.Color.White;
            this.checkBoxItemViewBroadcast.Location = new System.Drawing.Point(16, 61);
            this.checkBoxItemViewBroadcast.Name = "checkBoxItemViewBroadcast";
            this.checkBoxItemViewBroadcast.Size = new System.Drawing.Size(74, 17);
            this.checkBoxItemViewBroadcast.TabIndex = 4;
            this.checkBoxItemViewBroadcast.Text = "Broadcast";
            this.checkBoxItemViewBroadcast.UseVisualStyleBackColor = true;
            // 
            // labelItemViewEndpoints
            // 
            this.labelItemViewEndpoints.AutoSize = true;
            this.labelItemViewEndpoints.ForeColor = System.Drawing.Color.White;
            this.labelItemViewEndpoints.Location = new System.Drawing.Point(16, 89);
            this.labelItemViewEndpoints.Name = "labelItemViewEndpoints";
            this.labelItemViewEndpoints.Size = new System.Drawing.Size(93, 13);
            this.labelItemViewEndpoints.TabIndex = 5;
            this.labelItemViewEndpoints.Text = "Direct Endpoints";
            // 
            // dataGridItemViewEndpoints
            // 
            this.dataGridItemViewEndpoints.AllowUserToAddRows = false;
            this.dataGridItemViewEndpoints.AllowUserToDeleteRows = false;
            this.dataGridItemViewEndpoints.AllowUserToResizeRows = false;
            this.dataGridItemViewEndpoints.BackgroundColor = System.Drawing.Color.FromArgb(45, 45, 45);
            this.dataGridItemViewEndpoints.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dataGridItemViewEndpoints.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.Active,
            this.IPAddress,
            this.UDPPort,
            this.User,
            this.Host});
            this.dataGridItemViewEndpoints.ContextMenuStrip = this.contextMenuItemViewEndpoints;
            this.dataGridItemViewEndpoints.EnableHeadersVisualStyles = false;
            this.dataGridItemViewEndpoints.Location = new System.Drawing.Point(16, 111);
            this.dataGridItemViewEndpoints.MultiSelect = false;
            this.dataGridItemViewEndpoints.Name = "dataGridItemViewEndpoints";
            this.dataGridItemViewEndpoints.RowHeadersVisible = false;
            this.dataGridItemViewEndpoints.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.dataGridItemViewEndpoints.Size = new System.Drawing.Size(378, 190);
            this.dataGridItemViewEndpoints.TabIndex = 6;
            this.dataGridItemViewEndpoints.CellDoubleClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.dataGridItemViewEndpoints_CellDoubleClick);
            // 
            // Active
            // 
            this.Active.HeaderText = "Use";
            this.Active.Name = "Active";
            this.Active.Width = 42;
            // 
            // IPAddress
            // 
            this.IPAddress.HeaderText = "IP Address";
            this.IPAddress.Name = "IPAddress";
            this.IPAddress.Width = 120;
            // 
            // UDPPort
            // 
            this.UDPPort.HeaderText = "UDP Port";
            this.UDPPort.Name = "UDPPort";
            this.UDPPort.Width = 75;
            // 
            // User
            // 
            this.User.HeaderText = "User";
            this.User.Name = "User";
            this.User.Width = 70;
            // 
            // Host
            // 
            this.Host.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.Host.HeaderText = "Host";
            this.Host.Name = "Host";
            // 
            // contextMenuItemViewEndpoints
            // 
            this.contextMenuItemViewEndpoints.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.menuItemViewEndpointAdd,
            this.menuItemViewEndpointEdit,
            this.menuItemViewEndpointRemove});
            this.contextMenuItemViewEndpoints.Name = "contextMenuItemViewEndpoints";
            this.contextMenuItemViewEndpoints.Size = new System.Drawing.Size(118, 70);
            // 
            // menuItemViewEndpointAdd
            // 
            this.menuItemViewEndpointAdd.Name = "menuItemViewEndpointAdd";
            this.menuItemViewEndpointAdd.Size = new System.Drawing.Size(117, 22);
            this.menuItemViewEndpointAdd.Text = "Add";
            this.menuItemViewEndpointAdd.Click += new System.EventHandler(this.menuItemViewEndpointAdd_Click);
            // 
            // menuItemViewEndpointEdit
            // 
            this.menuItemViewEndpointEdit.Name = "menuItemViewEndpointEdit";
            this.menuItemViewEndpointEdit.Size = new System.Drawing.Size(117, 22);
            this.menuItemViewEndpointEdit.Text = "Edit";
            this.menuItemViewEndpointEdit.Click += new System.EventHandler(this.menuItemViewEndpointEdit_Click);
            // 
            // menuItemViewEndpointRemove
            // 
            this.menuItemViewEndpointRemove.Name = "menuItemViewEndpointRemove";
            this.menuItemViewEndpointRemove.Size = new System.Drawing.Size(117, 22);
            this.menuItemViewEndpointRemove.Text = "Remove";
            this.menuItemViewEndpointRemove.Click += new System.EventHandler(this.menuItemViewEndpointRemove_Click);
            // 
            // buttonAddItemViewEndpoint
            // 
            this.buttonAddItemViewEndpoint.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.buttonAddItemViewEndpoint.ForeColor = System.Drawing.Color.FromArgb(48, 159, 242);
            this.buttonAddItemViewEndpoint.Location = new System.Drawing.Point(16, 308);
            this.buttonAddItemViewEndpoint.Name = "buttonAddItemViewEndpoint";
            this.buttonAddItemViewEndpoint.Size = new System.Drawing.Size(75, 26);
            this.buttonAddItemViewEndpoint.TabIndex = 7;
            this.buttonAddItemViewEndpoint.Text = "Add";
            this.buttonAddItemViewEndpoint.UseVisualStyleBackColor = true;
            this.buttonAddItemViewEndpoint.Click += new System.EventHandler(this.buttonAddItemViewEndpoint_Click);
            // 
            // buttonEditItemViewEndpoint
            // 
            this.buttonEditItemViewEndpoint.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.buttonEditItemViewEndpoint.ForeColor = System.Drawing.Color.FromArgb(48, 159, 242);
            this.buttonEditItemViewEndpoint.Location = new System.Drawing.Point(97, 308);
            this.buttonEditItemViewEndpoint.Name = "buttonEditItemViewEndpoint";
            this.buttonEditItemViewEndpoint.Size = new System.Drawing.Size(75, 26);
            this.buttonEditItemViewEndpoint.TabIndex = 8;
            this.buttonEditItemViewEndpoint.Text = "Edit";
            this.buttonEditItemViewEndpoint.UseVisualStyleBackColor = true;
            this.buttonEditItemViewEndpoint.Click += new System.EventHandler(this.buttonEditItemViewEndpoint_Click);
            // 
            // buttonRemoveItemViewEndpoint
            // 
            this.buttonRemoveItemViewEndpoint.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.buttonRemoveItemViewEndpoint.ForeColor = System.Drawing.Color.FromArgb(48, 159, 242);
            this.buttonRemoveItemViewEndpoint.Location = new System.Drawing.Point(178, 308);
            this.buttonRemoveItemViewEndpoint.Name = "buttonRemoveItemViewEndpoint";
            this.buttonRemoveItemViewEndpoint.Size = new System.Drawing.Size(75, 26);
            this.buttonRemoveItemViewEndpoint.TabIndex = 9;
            this.buttonRemoveItemViewEndpoint.Text = "Remove";
            this.buttonRemoveItemViewEndpoint.UseVisualStyleBackColor = true;
            this.buttonRemoveItemViewEndpoint.Click += new System.EventHandler(this.buttonRemoveItemViewEndpoint_Click);
            // 
            // ButtonItemViewSettings
            // 
            this.ButtonItemViewSettings.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.ButtonItemViewSettings.ForeColor = System.Drawing.Color.FromArgb(48, 159, 242);
            this.ButtonItemViewSettings.Location = new System.Drawing.Point(102, 480);
            this.ButtonItemViewSettings.Name = "ButtonItemViewSettings";
            this.ButtonItemViewSettings.Size = new System.Drawing.Size(120, 30);
            this.ButtonItemViewSettings.TabIndex = 3;
            this.ButtonItemViewSettings.Text = "Item View...";
            this.ButtonItemViewSettings.Visible = false;
            this.ButtonItemViewSettings.Click += new System.EventHandler(this.ButtonItemViewSettings_Click);
            // 
            // panelPageGeneral
            // 
            this.panelPageGeneral.AutoScroll = true;
            this.panelPageGeneral.Controls.Add(this.textBoxQRDynamic);
            this.panelPageGeneral.Controls.Add(this.textBoxQRStatic);
            this.panelPageGeneral.Controls.Add(this.label129);
            this.panelPageGeneral.Controls.Add(this.label128);
            this.panelPageGeneral.Controls.Add(this.pictureBox1);
            this.panelPageGeneral.Controls.Add(this.label5);
            this.panelPageGeneral.Controls.Add(this.label6);
            this.panelPageGeneral.Controls.Add(this.label7);
            this.panelPageGeneral.Controls.Add(this.labelGeneralFont);
            this.panelPageGeneral.Controls.Add(this.ComboBoxGeneralFont);
            this.panelPageGeneral.Controls.Add(this.labelGeneralFormat);
            this.panelPageGeneral.Controls.Add(this.ComboBoxGeneralFormat);
            this.panelPageGeneral.Controls.Add(this.ButtonGeneralApply);
            this.panelPageGeneral.Controls.Add(this.pictureBox2);
            this.panelPageGeneral.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelPageGeneral.Location = new System.Drawing.Point(0, 0);
            this.panelPageGeneral.Name = "panelPageGeneral";
            this.panelPageGeneral.Padding = new System.Windows.Forms.Padding(15);
            this.panelPageGeneral.Size = new System.Drawing.Size(728, 778);
            this.panelPageGeneral.TabIndex = 0;
            // 
            // textBoxQRDynamic
            // 
            this.textBoxQRDynamic.BackColor = System.Drawing.SystemColors.ControlDarkDark;
            this.textBoxQRDynamic.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.textBoxQRDynamic.Font = new System.Drawing.Font("Segoe UI", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.textBoxQRDynamic.ForeColor = System.Drawing.Color.White;
            this.textBoxQRDynamic.Location = new System.Drawing.Point(158, 379);
            this.textBoxQRDynamic.Name = "textBoxQRDynamic";
            this.textBoxQRDynamic.Size = new System.Drawing.Size(192, 18);
            this.textBoxQRDynamic.TabIndex = 154;
            // 
            // textBoxQRStatic
            // 
            this.textBoxQRStatic.BackColor = System.Drawing.SystemColors.ControlDarkDark;
            this.textBoxQRStatic.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.textBoxQRStatic.Font = new System.Drawing.Font("Segoe UI", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.textBoxQRStatic.ForeColor = System.Drawing.Color.White;
            this.textBoxQRStatic.Location = new System.Drawing.Point(158, 339);
            this.textBoxQRStatic.Name = "textBoxQRStatic";
            this.textBoxQRStatic.Size = new System.Drawing.Size(192, 18);
            this.textBoxQRStatic.TabIndex = 155;
            // 
            // label129
            // 
            this.label129.AutoSize = true;
            this.label129.BackColor = System.Drawing.Color.Transparent;
            this.label129.Font = new System.Drawing.Font("Segoe UI Semibold", 9.75F, System.Drawing.FontStyle.Bold);
            this.label129.ForeColor = System.Drawing.Color.White;
            this.label129.Location = new System.Drawing.Point(20, 382);
            this.label129.Name = "label129";
            this.label129.Size = new System.Drawing.Size(135, 17);
            this.label129.TabIndex = 152;
            this.label129.Text = "Dynamic QR Address";
            // 
            // label128
            // 
            this.label128.AutoSize = true;
            this.label128.BackColor = System.Drawing.Color.Transparent;
            this.label128.Font = new System.Drawing.Font("Segoe UI Semibold", 9.75F, System.Drawing.FontStyle.Bold);
            this.label128.ForeColor = System.Drawing.Color.White;
            this.label128.Location = new System.Drawing.Point(20, 341);
            this.label128.Name = "label128";
            this.label128.Size = new System.Drawing.Size(116, 17);
            this.label128.TabIndex = 153;
            this.label128.Text = "Static QR Address";
            // 
            // pictureBox1
            // 
            this.pictureBox1.BackColor = System.Drawing.Color.Transparent;
            this.pictureBox1.Image = ((System.Drawing.Image)(resources.GetObject("pictureBox1.Image")));
            this.pictureBox1.Location = new System.Drawing.Point(28, 18);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(114, 107);
            this.pictureBox1.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.pictureBox1.TabIndex = 5;
            this.pictureBox1.TabStop = false;
            // 
            // label5
            // 
            this.label5.Font = new System.Drawing.Font("Segoe UI", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label5.ForeColor = System.Drawing.Color.White;
            this.label5.Location = new System.Drawing.Point(29, 131);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(386, 37);
            this.label5.TabIndex = 0;
            this.label5.Text = "QUARILIX General preferences can all be found here. ";
            // 
            // label6
            // 
            this.label6.BackColor = System.Drawing.Color.Transparent;
            this.label6.Font = new System.Drawing.Font("Segoe UI", 72F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label6.ForeColor = System.Drawing.Color.White;
            this.label6.Location = new System.Drawing.Point(113, 9);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(291, 128);
            this.label6.TabIndex = 0;
            this.label6.Text = "QUARILIX";
            this.label6.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // label7
            // 
            this.label7.Font = new System.Drawing.Font("Segoe UI Semibold", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label7.ForeColor = System.Drawing.Color.White;
            this.label7.Location = new System.Drawing.Point(541, 644);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(100, 25);
            this.label7.TabIndex = 0;
            this.label7.Text = "NDI Enabled";
            this.label7.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // labelGeneralFont
            // 
            this.labelGeneralFont.Font = new System.Drawing.Font("Segoe UI Semibold", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelGeneralFont.ForeColor = System.Drawing.Color.White;
            this.labelGeneralFont.Location = new System.Drawing.Point(22, 217);
            this.labelGeneralFont.Name = "labelGeneralFont";
            this.labelGeneralFont.Size = new System.Drawing.Size(100, 25);
            this.labelGeneralFont.TabIndex = 0;
            this.labelGeneralFont.Text = "System Font:";
            // 
            // ComboBoxGeneralFont
            // 
            this.ComboBoxGeneralFont.BackColor = System.Drawing.Color.FromArgb(65, 65, 65);
            this.ComboBoxGeneralFont.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.ComboBoxGeneralFont.ForeColor = System.Drawing.Color.White;
            this.ComboBoxGeneralFont.FormattingEnabled = true;
            this.ComboBoxGeneralFont.Location = new System.Drawing.Point(158, 215);
            this.ComboBoxGeneralFont.Name = "ComboBoxGeneralFont";
            this.ComboBoxGeneralFont.Size = new System.Drawing.Size(200, 21);
            this.ComboBoxGeneralFont.TabIndex = 1;
            // 
            // labelGeneralFormat
            // 
            this.labelGeneralFormat.Font = new System.Drawing.Font("Segoe UI Semibold", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelGeneralFormat.ForeColor = System.Drawing.Color.White;
            this.labelGeneralFormat.Location = new System.Drawing.Point(22, 257);
            this.labelGeneralFormat.Name = "labelGeneralFormat";
            this.labelGeneralFormat.Size = new System.Drawing.Size(100, 25);
            this.labelGeneralFormat.TabIndex = 2;
            this.labelGeneralFormat.Text = "Aspect Ratio:";
            // 
            // ComboBoxGeneralFormat
            // 
            this.ComboBoxGeneralFormat.BackColor = System.Drawing.Color.FromArgb(65, 65, 65);
            this.ComboBoxGeneralFormat.ForeColor = System.Drawing.Color.White;
            this.ComboBoxGeneralFormat.FormattingEnabled = true;
            this.ComboBoxGeneralFormat.Items.AddRange(new object[] {
            "16:9",
            "4:3",
            "9:16"});
            this.ComboBoxGeneralFormat.Location = new System.Drawing.Point(158, 255);
            this.ComboBoxGeneralFormat.Name = "ComboBoxGeneralFormat";
            this.ComboBoxGeneralFormat.Size = new System.Drawing.Size(100, 21);
            this.ComboBoxGeneralFormat.TabIndex = 3;
            // 
            // ButtonGeneralApply
            // 
            this.ButtonGeneralApply.BackColor = System.Drawing.Color.FromArgb(48, 159, 242);
            this.ButtonGeneralApply.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.ButtonGeneralApply.ForeColor = System.Drawing.Color.White;
            this.ButtonGeneralApply.Location = new System.Drawing.Point(158, 447);
            this.ButtonGeneralApply.Name = "ButtonGeneralApply";
            this.ButtonGeneralApply.Size = new System.Drawing.Size(172, 40);
            this.ButtonGeneralApply.TabIndex = 4;
            this.ButtonGeneralApply.Text = "APPLY GENERAL SETTINGS";
            this.ButtonGeneralApply.UseVisualStyleBackColor = false;
            this.ButtonGeneralApply.Click += new System.EventHandler(this.ButtonGeneralApply_Click);
            // 
            // pictureBox2
            // 
            this.pictureBox2.BackColor = System.Drawing.Color.Transparent;
            this.pictureBox2.Image = global::BrineTra.Properties.Resources.logo_NDI_banner_1;
            this.pictureBox2.Location = new System.Drawing.Point(532, 556);
            this.pictureBox2.Name = "pictureBox2";
            this.pictureBox2.Size = new System.Drawing.Size(114, 107);
            this.pictureBox2.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.pictureBox2.TabIndex = 5;
            this.pictureBox2.TabStop = false;
            // 
            // CheckBoxEnableItemView
            // 
            this.CheckBoxEnableItemView.Location = new System.Drawing.Point(0, 0);
            this.CheckBoxEnableItemView.Name = "CheckBoxEnableItemView";
            this.CheckBoxEnableItemView.Size = new System.Drawing.Size(104, 24);
            this.CheckBoxEnableItemView.TabIndex = 0;
            // 
            // toggleButtomBotMessage
            // 
            this.toggleButtomBotMessage.Appearance = System.Windows.Forms.Appearance.Button;
            this.toggleButtomBotMessage.BackColor = System.Drawing.Color.FromArgb(20, 20, 20);
            this.toggleButtomBotMessage.CheckedTextColor = System.Drawing.Color.White;
            this.toggleButtomBotMessage.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.toggleButtomBotMessage.Font = new System.Drawing.Font("Segoe UI", 8.5f);
            this.toggleButtomBotMessage.ForeColor = System.Drawing.Color.FromArgb(240, 240, 240);
            this.toggleButtomBotMessage.Location = new System.Drawing.Point(281, 530);
            this.toggleButtomBotMessage.Name = "toggleButtomBotMessage";
            this.toggleButtomBotMessage.Size = new System.Drawing.Size(24, 20);
            this.toggleButtomBotMessage.TabIndex = 216;
            this.toggleButtomBotMessage.Text = "O";
            this.toggleButtomBotMessage.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.toggleButtomBotMessage.UseVisualStyleBackColor = false;
            // 
            // toggleButtonTopItem
            // 
            this.toggleButtonTopItem.Appearance = System.Windows.Forms.Appearance.Button;
            this.toggleButtonTopItem.BackColor = System.Drawing.Color.FromArgb(20, 20, 20);
            this.toggleButtonTopItem.CheckedTextColor = System.Drawing.Color.White;
            this.toggleButtonTopItem.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.toggleButtonTopItem.Font = new System.Drawing.Font("Segoe UI", 8.5f);
            this.toggleButtonTopItem.ForeColor = System.Drawing.Color.FromArgb(240, 240, 240);
            this.toggleButtonTopItem.Location = new System.Drawing.Point(281, 66);
            this.toggleButtonTopItem.Name = "toggleButtonTopItem";
            this.toggleButtonTopItem.Size = new System.Drawing.Size(24, 20);
            this.toggleButtonTopItem.TabIndex = 216;
            this.toggleButtonTopItem.Text = "O";
            this.toggleButtonTopItem.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.toggleButtonTopItem.UseVisualStyleBackColor = false;
            // 
            // toggleButtonTopClock
            // 
            this.toggleButtonTopClock.Appearance = System.Windows.Forms.Appearance.Button;
            this.toggleButtonTopClock.BackColor = System.Drawing.Color.FromArgb(20, 20, 20);
            this.toggleButtonTopClock.CheckedTextColor = System.Drawing.Color.White;
            this.toggleButtonTopClock.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.toggleButtonTopClock.Font = new System.Drawing.Font("Segoe UI", 8.5f);
            this.toggleButtonTopClock.ForeColor = System.Drawing.Color.FromArgb(240, 240, 240);
            this.toggleButtonTopClock.Location = new System.Drawing.Point(281, 34);
            this.toggleButtonTopClock.Name = "toggleButtonTopClock";
            this.toggleButtonTopClock.Size = new System.Drawing.Size(24, 20);
            this.toggleButtonTopClock.TabIndex = 216;
            this.toggleButtonTopClock.Text = "O";
            this.toggleButtonTopClock.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.toggleButtonTopClock.UseVisualStyleBackColor = false;
            // 
            // checkBoxMainStackWidthAuto
            // 
            this.checkBoxMainStackWidthAuto.BackColor = System.Drawing.Color.Transparent;
            this.checkBoxMainStackWidthAuto.Font = new System.Drawing.Font("Segoe UI", 9.5f);
            this.checkBoxMainStackWidthAuto.ForeColor = System.Drawing.Color.FromArgb(240, 240, 240);
            this.checkBoxMainStackWidthAuto.Location = new System.Drawing.Point(190, 30);
            this.checkBoxMainStackWidthAuto.Name = "checkBoxMainStackWidthAuto";
            this.checkBoxMainStackWidthAuto.Size = new System.Drawing.Size(58, 18);
            this.checkBoxMainStackWidthAuto.TabIndex = 194;
            this.checkBoxMainStackWidthAuto.Text = "Auto";
            this.checkBoxMainStackWidthAuto.UseVisualStyleBackColor = false;
            // 
            // checkBoxLowerThirdStackWidthAuto
            // 
            this.checkBoxLowerThirdStackWidthAuto.BackColor = System.Drawing.Color.Transparent;
            this.checkBoxLowerThirdStackWidthAuto.Font = new System.Drawing.Font("Segoe UI", 9.5f);
            this.checkBoxLowerThirdStackWidthAuto.ForeColor = System.Drawing.Color.FromArgb(240, 240, 240);
            this.checkBoxLowerThirdStackWidthAuto.Location = new System.Drawing.Point(190, 62);
            this.checkBoxLowerThirdStackWidthAuto.Name = "checkBoxLowerThirdStackWidthAuto";
            this.checkBoxLowerThirdStackWidthAuto.Size = new System.Drawing.Size(58, 18);
            this.checkBoxLowerThirdStackWidthAuto.TabIndex = 194;
            this.checkBoxLowerThirdStackWidthAuto.Text = "Auto";
            this.checkBoxLowerThirdStackWidthAuto.UseVisualStyleBackColor = false;
            // 
            // checkBoxStackLink
            // 
            this.checkBoxStackLink.BackColor = System.Drawing.Color.Transparent;
            this.checkBoxStackLink.Font = new System.Drawing.Font("Segoe UI", 9.5f);
            this.checkBoxStackLink.ForeColor = System.Drawing.Color.FromArgb(240, 240, 240);
            this.checkBoxStackLink.Location = new System.Drawing.Point(258, 48);
            this.checkBoxStackLink.Name = "checkBoxStackLink";
            this.checkBoxStackLink.Size = new System.Drawing.Size(18, 18);
            this.checkBoxStackLink.TabIndex = 194;
            this.checkBoxStackLink.UseVisualStyleBackColor = false;
            // 
            // CheckBoxPictureDescAlt_USE
            // 
            this.CheckBoxPictureDescAlt_USE.BackColor = System.Drawing.Color.Transparent;
            this.CheckBoxPictureDescAlt_USE.Font = new System.Drawing.Font("Segoe UI", 9.5f);
            this.CheckBoxPictureDescAlt_USE.ForeColor = System.Drawing.Color.FromArgb(240, 240, 240);
            this.CheckBoxPictureDescAlt_USE.Location = new System.Drawing.Point(173, 169);
            this.CheckBoxPictureDescAlt_USE.Name = "CheckBoxPictureDescAlt_USE";
            this.CheckBoxPictureDescAlt_USE.Size = new System.Drawing.Size(18, 18);
            this.CheckBoxPictureDescAlt_USE.TabIndex = 194;
            this.CheckBoxPictureDescAlt_USE.UseVisualStyleBackColor = false;
            // 
            // checkBoxOverSingleL3
            // 
            this.checkBoxOverSingleL3.BackColor = System.Drawing.Color.Transparent;
            this.checkBoxOverSingleL3.Font = new System.Drawing.Font("Segoe UI", 9.5f);
            this.checkBoxOverSingleL3.ForeColor = System.Drawing.Color.FromArgb(240, 240, 240);
            this.checkBoxOverSingleL3.Location = new System.Drawing.Point(375, 205);
            this.checkBoxOverSingleL3.Name = "checkBoxOverSingleL3";
            this.checkBoxOverSingleL3.Size = new System.Drawing.Size(168, 18);
            this.checkBoxOverSingleL3.TabIndex = 194;
            this.checkBoxOverSingleL3.Text = "Over Combined L3";
            this.checkBoxOverSingleL3.UseVisualStyleBackColor = false;
            // 
            // checkBoxSingleL3
            // 
            this.checkBoxSingleL3.BackColor = System.Drawing.Color.Transparent;
            this.checkBoxSingleL3.Font = new System.Drawing.Font("Segoe UI", 9.5f);
            this.checkBoxSingleL3.ForeColor = System.Drawing.Color.FromArgb(240, 240, 240);
            this.checkBoxSingleL3.Location = new System.Drawing.Point(510, 127);
            this.checkBoxSingleL3.Name = "checkBoxSingleL3";
            this.checkBoxSingleL3.Size = new System.Drawing.Size(81, 18);
            this.checkBoxSingleL3.TabIndex = 194;
            this.checkBoxSingleL3.Text = "Combine";
            this.checkBoxSingleL3.UseVisualStyleBackColor = false;
            // 
            // CheckBoxPicturePriceAlt_USE
            // 
            this.CheckBoxPicturePriceAlt_USE.BackColor = System.Drawing.Color.Transparent;
            this.CheckBoxPicturePriceAlt_USE.Font = new System.Drawing.Font("Segoe UI", 9.5f);
            this.CheckBoxPicturePriceAlt_USE.ForeColor = System.Drawing.Color.FromArgb(240, 240, 240);
            this.CheckBoxPicturePriceAlt_USE.Location = new System.Drawing.Point(177, 319);
            this.CheckBoxPicturePriceAlt_USE.Name = "CheckBoxPicturePriceAlt_USE";
            this.CheckBoxPicturePriceAlt_USE.Size = new System.Drawing.Size(18, 18);
            this.CheckBoxPicturePriceAlt_USE.TabIndex = 194;
            this.CheckBoxPicturePriceAlt_USE.UseVisualStyleBackColor = false;
            // 
            // radio_Crawl_bottom
            // 
            this.radio_Crawl_bottom.Appearance = System.Windows.Forms.Appearance.Button;
            this.radio_Crawl_bottom.BackColor = System.Drawing.Color.Transparent;
            this.radio_Crawl_bottom.Font = new System.Drawing.Font("Segoe UI", 8.5f);
            this.radio_Crawl_bottom.ForeColor = System.Drawing.Color.FromArgb(240, 240, 240);
            this.radio_Crawl_bottom.Location = new System.Drawing.Point(566, 262);
            this.radio_Crawl_bottom.Name = "radio_Crawl_bottom";
            this.radio_Crawl_bottom.Size = new System.Drawing.Size(12, 12);
            this.radio_Crawl_bottom.TabIndex = 193;
            this.radio_Crawl_bottom.TabStop = true;
            this.radio_Crawl_bottom.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.toolTip.SetToolTip(this.radio_Crawl_bottom, "Bottom align image");
            this.radio_Crawl_bottom.UseVisualStyleBackColor = false;
            // 
            // radio_TC_bottom
            // 
            this.radio_TC_bottom.Appearance = System.Windows.Forms.Appearance.Button;
            this.radio_TC_bottom.BackColor = System.Drawing.Color.Transparent;
            this.radio_TC_bottom.Font = new System.Drawing.Font("Segoe UI", 8.5f);
            this.radio_TC_bottom.ForeColor = System.Drawing.Color.FromArgb(240, 240, 240);
            this.radio_TC_bottom.Location = new System.Drawing.Point(566, 192);
            this.radio_TC_bottom.Name = "radio_TC_bottom";
            this.radio_TC_bottom.Size = new System.Drawing.Size(12, 12);
            this.radio_TC_bottom.TabIndex = 193;
            this.radio_TC_bottom.TabStop = true;
            this.radio_TC_bottom.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.toolTip.SetToolTip(this.radio_TC_bottom, "Bottom align image");
            this.radio_TC_bottom.UseVisualStyleBackColor = false;
            // 
            // radio_Web_bottom
            // 
            this.radio_Web_bottom.Appearance = System.Windows.Forms.Appearance.Button;
            this.radio_Web_bottom.BackColor = System.Drawing.Color.Transparent;
            this.radio_Web_bottom.Font = new System.Drawing.Font("Segoe UI", 8.5f);
            this.radio_Web_bottom.ForeColor = System.Drawing.Color.FromArgb(240, 240, 240);
            this.radio_Web_bottom.Location = new System.Drawing.Point(566, 104);
            this.radio_Web_bottom.Name = "radio_Web_bottom";
            this.radio_Web_bottom.Size = new System.Drawing.Size(12, 12);
            this.radio_Web_bottom.TabIndex = 193;
            this.radio_Web_bottom.TabStop = true;
            this.radio_Web_bottom.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.toolTip.SetToolTip(this.radio_Web_bottom, "Bottom align image");
            this.radio_Web_bottom.UseVisualStyleBackColor = false;
            // 
            // radio_Crawl_top
            // 
            this.radio_Crawl_top.Appearance = System.Windows.Forms.Appearance.Button;
            this.radio_Crawl_top.BackColor = System.Drawing.Color.Transparent;
            this.radio_Crawl_top.Font = new System.Drawing.Font("Segoe UI", 8.5f);
            this.radio_Crawl_top.ForeColor = System.Drawing.Color.FromArgb(240, 240, 240);
            this.radio_Crawl_top.Location = new System.Drawing.Point(566, 249);
            this.radio_Crawl_top.Name = "radio_Crawl_top";
            this.radio_Crawl_top.Size = new System.Drawing.Size(12, 12);
            this.radio_Crawl_top.TabIndex = 193;
            this.radio_Crawl_top.TabStop = true;
            this.radio_Crawl_top.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.toolTip.SetToolTip(this.radio_Crawl_top, "Top align image");
            this.radio_Crawl_top.UseVisualStyleBackColor = false;
            // 
            // radio_TC_top
            // 
            this.radio_TC_top.Appearance = System.Windows.Forms.Appearance.Button;
            this.radio_TC_top.BackColor = System.Drawing.Color.Transparent;
            this.radio_TC_top.Font = new System.Drawing.Font("Segoe UI", 8.5f);
            this.radio_TC_top.ForeColor = System.Drawing.Color.FromArgb(240, 240, 240);
            this.radio_TC_top.Location = new System.Drawing.Point(566, 179);
            this.radio_TC_top.Name = "radio_TC_top";
            this.radio_TC_top.Size = new System.Drawing.Size(12, 12);
            this.radio_TC_top.TabIndex = 193;
            this.radio_TC_top.TabStop = true;
            this.radio_TC_top.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.toolTip.SetToolTip(this.radio_TC_top, "Top align image");
            this.radio_TC_top.UseVisualStyleBackColor = false;
            // 
            // radio_Web_top
            // 
            this.radio_Web_top.Appearance = System.Windows.Forms.Appearance.Button;
            this.radio_Web_top.BackColor = System.Drawing.Color.Transparent;
            this.radio_Web_top.Font = new System.Drawing.Font("Segoe UI", 8.5f);
            this.radio_Web_top.ForeColor = System.Drawing.Color.FromArgb(240, 240, 240);
            this.radio_Web_top.Location = new System.Drawing.Point(566, 91);
            this.radio_Web_top.Name = "radio_Web_top";
            this.radio_Web_top.Size = new System.Drawing.Size(12, 12);
            this.radio_Web_top.TabIndex = 193;
            this.radio_Web_top.TabStop = true;
            this.radio_Web_top.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.toolTip.SetToolTip(this.radio_Web_top, "Top align image");
            this.radio_Web_top.UseVisualStyleBackColor = false;
            // 
            // radio_L3_bottom
            // 
            this.radio_L3_bottom.Appearance = System.Windows.Forms.Appearance.Button;
            this.radio_L3_bottom.BackColor = System.Drawing.Color.Transparent;
            this.radio_L3_bottom.Font = new System.Drawing.Font("Segoe UI", 8.5f);
            this.radio_L3_bottom.ForeColor = System.Drawing.Color.FromArgb(240, 240, 240);
            this.radio_L3_bottom.Location = new System.Drawing.Point(566, 46);
            this.radio_L3_bottom.Name = "radio_L3_bottom";
            this.radio_L3_bottom.Size = new System.Drawing.Size(12, 12);
            this.radio_L3_bottom.TabIndex = 193;
            this.radio_L3_bottom.TabStop = true;
            this.radio_L3_bottom.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.toolTip.SetToolTip(this.radio_L3_bottom, "Bottom align image");
            this.radio_L3_bottom.UseVisualStyleBackColor = false;
            // 
            // radio_L3_top
            // 
            this.radio_L3_top.Appearance = System.Windows.Forms.Appearance.Button;
            this.radio_L3_top.BackColor = System.Drawing.Color.Transparent;
            this.radio_L3_top.Font = new System.Drawing.Font("Segoe UI", 8.5f);
            this.radio_L3_top.ForeColor = System.Drawing.Color.FromArgb(240, 240, 240);
            this.radio_L3_top.Location = new System.Drawing.Point(566, 33);
            this.radio_L3_top.Name = "radio_L3_top";
            this.radio_L3_top.Size = new System.Drawing.Size(12, 12);
            this.radio_L3_top.TabIndex = 193;
            this.radio_L3_top.TabStop = true;
            this.radio_L3_top.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.toolTip.SetToolTip(this.radio_L3_top, "Top align image");
            this.radio_L3_top.UseVisualStyleBackColor = false;
            // 
            // RadioButtonL3L
            // 
            this.RadioButtonL3L.Appearance = System.Windows.Forms.Appearance.Button;
            this.RadioButtonL3L.BackColor = System.Drawing.Color.Transparent;
            this.RadioButtonL3L.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.RadioButtonL3L.Font = new System.Drawing.Font("Segoe UI", 8.5f);
            this.RadioButtonL3L.ForeColor = System.Drawing.Color.FromArgb(240, 240, 240);
            this.RadioButtonL3L.Location = new System.Drawing.Point(7, 19);
        }
    }
}
