/*
 * Shows a dialog that loads the saved fullscreen and window-size preferences, offers resolutions
 * to pick from and stores the choice when OK is pressed. The list is rebuilt each time the
 * fullscreen box changes. In fullscreen mode it holds only the primary screen size and is
 * disabled. Otherwise it holds growing sizes below the screen size, and the screen size itself
 * always comes last as the default choice.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using Launcher.Common;
using Tools.CommonUniversal;

namespace Tools.GameLauncher.Forms
{
    public class Configuration : Form
    {
        private enum Language
        {
            Default = -1,
            Chinese,
            English
        }

        private struct ScreenResolution
        {
            public int Width;
            public int Height;

            public ScreenResolution(int width, int height) : this()
            {
                Width = width;
                Height = height;
            }

            /// <summary>
            /// The combo box displays each item's ToString, so this produces the visible "width x
            /// height" text.
            /// </summary>
            public override string ToString()
            {
                return Width + " x " + Height;
            }
        }

        private List<ScreenResolution> _screenResolutions;

        #region Controls

        private IContainer components;
        private Button _okButton;
        private CheckBox _fullscreenCheckBox;
        private ComboBox _resolutionsComboBox;
        private Label _resolutionLabel;

        #endregion

        public Configuration()
        {
            InitializeComponent();
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);

            _fullscreenCheckBox.Checked = Preferences.GetBool("fullscreen", true);
            // The handler is attached after the saved value is applied, so that assignment does
            // not trigger a rebuild; the explicit call below builds the first list.
            _fullscreenCheckBox.CheckStateChanged += (s, ev) => UpdateAvailableScreenResolutions();

            UpdateAvailableScreenResolutions();

            _fullscreenCheckBox.Text = strings.Fullscreen;
            _resolutionLabel.Text = strings.Resolution;
        }

        private void UpdateAvailableScreenResolutions()
        {
            _screenResolutions = GetSupportedScreenResolutions();
            _resolutionsComboBox.DataSource = _screenResolutions;
            // The list is never empty, so its last item, the primary screen size, is a valid
            // default when no saved size matches; missing keys read as 0 and match nothing.
            _resolutionsComboBox.SelectedIndex = _screenResolutions.Count - 1;
            for (var i = 0; i < _screenResolutions.Count; i++)
            {
                if (_screenResolutions[i].Width == Preferences.GetInt("screen_width", 0) &&
                    _screenResolutions[i].Height == Preferences.GetInt("screen_height", 0))
                {
                    _resolutionsComboBox.SelectedIndex = i;
                    break;
                }
            }
            _resolutionsComboBox.Enabled = !_fullscreenCheckBox.Checked;
        }

        private List<ScreenResolution> GetSupportedScreenResolutions()
        {
            var primaryScreen = new ScreenResolution(Screen.PrimaryScreen.Bounds.Width, Screen.PrimaryScreen.Bounds.Height);
            var resolutions = new List<ScreenResolution>();

            if (_fullscreenCheckBox.Checked)
            {
                resolutions.Add(primaryScreen);
                return resolutions;
            }

            int width;
            int height;

            // For a 1920 x 1080 screen, 1152x784 and 1440x980 are added, then 1800x1225 fails the
            // height test. A screen smaller than 1152x784 gets only its own size.
            for (width = 1152, height = 784; width < primaryScreen.Width && height < primaryScreen.Height; width = (int)(width * 1.25f), height = (int)(height * 1.25f))
            {
                resolutions.Add(new ScreenResolution(width, height));
            }

            resolutions.Add(primaryScreen);

            return resolutions;
        }

        private void _okButton_Click(object sender, EventArgs e)
        {
            // A selection always exists here, because the list is never empty and an index is
            // always set.
            var resolution = (ScreenResolution)_resolutionsComboBox.SelectedItem;

            // In fullscreen mode the stored size is the primary screen's bounds, since that is the
            // only item.
            Preferences.SetInt("screen_width", resolution.Width);
            Preferences.SetInt("screen_height", resolution.Height);
            Preferences.SetBool("fullscreen", _fullscreenCheckBox.Checked);
            Preferences.Save();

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
            _okButton = new Button();
            _fullscreenCheckBox = new CheckBox();
            _resolutionsComboBox = new ComboBox();
            _resolutionLabel = new Label();
            SuspendLayout();
            _okButton.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            _okButton.Location = new Point(165, 121);
            _okButton.Name = "_okButton";
            _okButton.Size = new Size(75, 23);
            _okButton.TabIndex = 0;
            _okButton.Text = "OK";
            _okButton.UseVisualStyleBackColor = true;
            _okButton.Click += new EventHandler(_okButton_Click);
            _fullscreenCheckBox.AutoSize = true;
            _fullscreenCheckBox.Location = new Point(12, 12);
            _fullscreenCheckBox.Name = "_fullscreenCheckBox";
            _fullscreenCheckBox.Size = new Size(74, 17);
            _fullscreenCheckBox.TabIndex = 1;
            _fullscreenCheckBox.Text = "Fullscreen";
            _fullscreenCheckBox.UseVisualStyleBackColor = true;
            _resolutionsComboBox.DropDownStyle = ComboBoxStyle.DropDownList;
            _resolutionsComboBox.FormattingEnabled = true;
            _resolutionsComboBox.Location = new Point(9, 60);
            _resolutionsComboBox.Name = "_resolutionsComboBox";
            _resolutionsComboBox.Size = new Size(121, 21);
            _resolutionsComboBox.TabIndex = 2;
            _resolutionLabel.AutoSize = true;
            _resolutionLabel.Location = new Point(9, 44);
            _resolutionLabel.Name = "_resolutionLabel";
            _resolutionLabel.Size = new Size(94, 13);
            _resolutionLabel.TabIndex = 3;
            _resolutionLabel.Text = "Screen Resolution";
            AutoScaleDimensions = new SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            ClientSize = new Size(252, 156);
            Controls.Add(_resolutionLabel);
            Controls.Add(_resolutionsComboBox);
            Controls.Add(_fullscreenCheckBox);
            Controls.Add(_okButton);
            FormBorderStyle = FormBorderStyle.FixedToolWindow;
            Name = "Configuration";
            Text = "Configuration";
            ResumeLayout(false);
            PerformLayout();
        }

        #endregion
    }
}
