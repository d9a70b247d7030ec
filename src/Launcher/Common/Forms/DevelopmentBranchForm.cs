/*
 * Small window that toggles the shared development-branch setting. The checkbox is loaded from
 * SettingsManager when the form is shown, and each change is written straight back, with no
 * confirm step.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using Tools.PatchLibrary.Library.Settings;

namespace Launcher.Common.Forms
{
    public class DevelopmentBranchForm : Form
    {
        private IContainer components;
        private CheckBox _developmentBranchCheckBox;

        public DevelopmentBranchForm()
        {
            InitializeComponent();
        }

        protected override void OnShown(EventArgs e)
        {
            base.OnShown(e);
            // Setting Checked here raises CheckedChanged whenever the value differs, which writes
            // the same value back.
            _developmentBranchCheckBox.Checked = SettingsManager.DevelopmentBranch;
        }

        private void _developmentBranchCheckBox_CheckedChanged(object sender, EventArgs e)
        {
            SettingsManager.DevelopmentBranch = _developmentBranchCheckBox.Checked;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null) { components.Dispose(); }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            _developmentBranchCheckBox = new CheckBox();
            SuspendLayout();
            _developmentBranchCheckBox.AutoSize = true;
            _developmentBranchCheckBox.Location = new System.Drawing.Point(59, 39);
            _developmentBranchCheckBox.Name = "_developmentBranchCheckBox";
            _developmentBranchCheckBox.Size = new System.Drawing.Size(148, 17);
            _developmentBranchCheckBox.TabIndex = 0;
            _developmentBranchCheckBox.Text = "Use Development Branch";
            _developmentBranchCheckBox.UseVisualStyleBackColor = true;
            _developmentBranchCheckBox.CheckedChanged += new System.EventHandler(_developmentBranchCheckBox_CheckedChanged);
            AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            ClientSize = new System.Drawing.Size(282, 96);
            Controls.Add(_developmentBranchCheckBox);
            FormBorderStyle = FormBorderStyle.FixedToolWindow;
            Name = "DevelopmentBranchForm";
            ResumeLayout(false);
            PerformLayout();

        }
    }
}
