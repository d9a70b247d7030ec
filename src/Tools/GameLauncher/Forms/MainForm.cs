/*
 * The launcher's main window. It has no title bar, so pressing the mouse on it drags it. A label
 * shows the user name of the deep link the launcher was started with, or why the link is not
 * valid, and buttons open the configuration and development-branch dialogs. A launcher started
 * later hands its deep link over in a WM_COPYDATA message and brings this window to front with
 * WM_SHOWME.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Windows.Forms;

using Launcher.Common.CustomControls;
using Launcher.Common.DeepLinking;
using Launcher.Common.Forms;

namespace Tools.GameLauncher.Forms
{
    /// <summary>
    /// Windows only starts its own title-bar drag when the mouse is pressed on an area that reports
    /// as a caption. The form has no border, so MainForm_MouseDown sends WM_NCLBUTTONDOWN with
    /// HT_CAPTION to get the same drag.
    /// </summary>
    public class MainForm : Form
    {
        #region Controls

        private IContainer components;
        private LabelWithOutline _usernameLabel;
        private Button _configurationButton;
        private Button _developmentBranchButton;
        private Button _closeButton;

        #endregion

        /// <summary>
        /// InitializeComponent has to run first, because ApplyDeepLink writes to _usernameLabel,
        /// which does not exist until the controls are created.
        /// </summary>
        public MainForm(string deepLinkArgument)
        {
            InitializeComponent();
            ApplyDeepLink(deepLinkArgument);
        }

        /// <summary>
        /// The constructor and each WM_COPYDATA message both come through here, so a later link
        /// replaces the label text. An invalid link shows its ParseError in place of a name, for
        /// example "Token was null" for a link with a brand and no token.
        /// </summary>
        private void ApplyDeepLink(string deepLinkArgument)
        {
            // Without a link there is nothing to show, and a message without one changes nothing.
            if (deepLinkArgument == null)
                return;
            var deepLink = new DeepLink(deepLinkArgument);
            _usernameLabel.Text = deepLink.NullOrInvalid() ? deepLink.ParseError : deepLink.Username;
        }

        protected override void OnHandleCreated(EventArgs e)
        {
            base.OnHandleCreated(e);
            // The size field must hold the structure's byte size before the call. The filter is
            // set per window, so it can only be set once Handle exists, and it is set again
            // whenever the handle is created again. It lets WM_COPYDATA and WM_SHOWME through even
            // when the sender runs at a lower integrity level than this window.
            var changeInfo = new NativeMethods.CHANGEFILTERSTRUCT { size = (uint)Marshal.SizeOf(typeof(NativeMethods.CHANGEFILTERSTRUCT)) };
            NativeMethods.ChangeWindowMessageFilterEx(Handle, NativeMethods.WM_COPYDATA, NativeMethods.ChangeWindowMessageFilterExAction.Allow, ref changeInfo);
            NativeMethods.ChangeWindowMessageFilterEx(Handle, (uint)NativeMethods.WM_SHOWME, NativeMethods.ChangeWindowMessageFilterExAction.Allow, ref changeInfo);
        }

        protected override void WndProc(ref Message m)
        {
            if (m.Msg == NativeMethods.WM_SHOWME)
            {
                // A minimized window is restored first, since Activate alone leaves it minimized.
                if (WindowState == FormWindowState.Minimized)
                    WindowState = FormWindowState.Normal;
                Activate();
            }
            else if (m.Msg == NativeMethods.WM_COPYDATA)
            {
                // The sender frees the text when this returns, so it is copied out here.
                var data = (NativeMethods.COPYDATASTRUCT)m.GetLParam(typeof(NativeMethods.COPYDATASTRUCT));
                // cbData counts bytes, and Program sets it to the text length times two because
                // each UTF-16 character takes two bytes. Halving it gives the character count: a
                // 40-character message arrives as 80 bytes and reads back as 40 characters.
                ApplyDeepLink(NotifyMessage.Deserialize(Marshal.PtrToStringUni(data.lpData, data.cbData / 2)).DeepLinkArgument);
            }
            // Both custom messages still go on to the base handler, as do all other messages.
            base.WndProc(ref m);
        }

        private void MainForm_MouseDown(object sender, MouseEventArgs e)
        {
            // The mouse capture that the press took must be released first, or the caption message
            // would not start the move.
            NativeMethods.ReleaseCapture();
            NativeMethods.SendMessage(Handle, NativeMethods.WM_NCLBUTTONDOWN, NativeMethods.HT_CAPTION, IntPtr.Zero);
        }

        private void _configurationButton_Click(object sender, EventArgs e)
        {
            // The dialog is modal and owned by this window, and the using block disposes it once
            // ShowDialog returns.
            using (var configuration = new Configuration())
                configuration.ShowDialog(this);
        }

        private void _developmentBranchButton_Click(object sender, EventArgs e)
        {
            using (var developmentBranchForm = new DevelopmentBranchForm())
                developmentBranchForm.ShowDialog(this);
        }

        private void _closeButton_Click(object sender, EventArgs e)
        {
            Close();
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(Boolean disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            _usernameLabel = new LabelWithOutline();
            _configurationButton = new Button();
            _developmentBranchButton = new Button();
            _closeButton = new Button();
            SuspendLayout();
            _usernameLabel.Font = new Font("Microsoft Sans Serif", 14F, FontStyle.Bold);
            _usernameLabel.ForeColor = Color.White;
            _usernameLabel.Location = new Point(12, 60);
            _usernameLabel.Name = "_usernameLabel";
            _usernameLabel.Size = new Size(376, 60);
            _usernameLabel.TabIndex = 0;
            _configurationButton.Location = new Point(12, 185);
            _configurationButton.Name = "_configurationButton";
            _configurationButton.Size = new Size(120, 23);
            _configurationButton.TabIndex = 1;
            _configurationButton.Text = "Configuration";
            _configurationButton.UseVisualStyleBackColor = true;
            _configurationButton.Click += new EventHandler(_configurationButton_Click);
            _developmentBranchButton.Location = new Point(138, 185);
            _developmentBranchButton.Name = "_developmentBranchButton";
            _developmentBranchButton.Size = new Size(140, 23);
            _developmentBranchButton.TabIndex = 2;
            _developmentBranchButton.Text = "Development Branch";
            _developmentBranchButton.UseVisualStyleBackColor = true;
            _developmentBranchButton.Click += new EventHandler(_developmentBranchButton_Click);
            _closeButton.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            _closeButton.Location = new Point(363, 9);
            _closeButton.Name = "_closeButton";
            _closeButton.Size = new Size(25, 23);
            _closeButton.TabIndex = 3;
            _closeButton.Text = "X";
            _closeButton.UseVisualStyleBackColor = true;
            _closeButton.Click += new EventHandler(_closeButton_Click);
            AutoScaleDimensions = new SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            BackColor = Color.FromArgb(40, 40, 40);
            ForeColor = Color.White;
            ClientSize = new Size(400, 220);
            Controls.Add(_usernameLabel);
            Controls.Add(_configurationButton);
            Controls.Add(_developmentBranchButton);
            Controls.Add(_closeButton);
            FormBorderStyle = FormBorderStyle.None;
            Name = "MainForm";
            StartPosition = FormStartPosition.CenterScreen;
            Text = "Launcher";
            MouseDown += new MouseEventHandler(MainForm_MouseDown);
            ResumeLayout(false);
        }

        #endregion
    }
}
