/*
 * Drives the launcher's forms inside the test process, finding controls by their designer names,
 * changing them and checking what is shown and stored. The configuration test depends on the
 * screen being 1920x1080 and the application-data folder starting out empty. The MainForm tests
 * feed it a WM_COPYDATA message built the same way Program builds one.
 */
using System;
using System.Linq;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using Launcher.Common.Forms;
using Tools.GameLauncher;
using Tools.GameLauncher.Forms;
using Tools.PatchLibrary.Library.Settings;
using Xunit;

// The forms share one display and the stored preferences.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Launcher.Tests
{
    // The test command runs on a 1920x1080 screen, with a new, empty application-data folder.
    public class FormTests
    {
        /// <summary>
        /// Converts the items to strings so they can be compared with string arrays.
        /// </summary>
        private static string[] Items(ComboBox comboBox) => comboBox.Items.Cast<object>().Select(i => i.ToString()).ToArray();

        [Fact]
        public void ConfigurationOffersSizesUpToTheScreenAndKeepsThePickedOne()
        {
            using (var configuration = new Configuration())
            {
                configuration.Show();
                var resolutions = (ComboBox)configuration.Controls["_resolutionsComboBox"];
                ((CheckBox)configuration.Controls["_fullscreenCheckBox"]).CheckState = CheckState.Unchecked;

                // In windowed mode, every listed size is offered up to the screen size of 1920 x
                // 1080.
                Assert.Equal(new[] { "1152 x 784", "1440 x 980", "1920 x 1080" }, Items(resolutions));
                Assert.True(resolutions.Enabled);
                resolutions.SelectedIndex = 1;
                ((Button)configuration.Controls["_okButton"]).PerformClick();
            }

            // A fresh form must read back the windowed mode and the size that the OK click above
            // stored.
            using (var configuration = new Configuration())
            {
                configuration.Show();
                var resolutions = (ComboBox)configuration.Controls["_resolutionsComboBox"];
                var fullscreen = (CheckBox)configuration.Controls["_fullscreenCheckBox"];

                Assert.False(fullscreen.Checked);
                Assert.Equal("1440 x 980", resolutions.SelectedItem.ToString());

                fullscreen.CheckState = CheckState.Checked;
                // In fullscreen only the screen size is left, and the list is locked.
                Assert.Equal(new[] { "1920 x 1080" }, Items(resolutions));
                Assert.False(resolutions.Enabled);
            }
        }

        [Fact]
        public void DevelopmentBranchBoxShowsAndStoresTheSetting()
        {
            // The setter saves at once, so the form has to show the stored value when it opens.
            SettingsManager.DevelopmentBranch = true;
            using (var form = new DevelopmentBranchForm())
            {
                form.Show();
                // Lets the messages queued by Show run before the box is read.
                Application.DoEvents();
                var box = (CheckBox)form.Controls["_developmentBranchCheckBox"];

                Assert.True(box.Checked);
                box.Checked = false;
                // Unchecking the box must store the new value right away, because it is read back
                // through SettingsManager here.
                Assert.False(SettingsManager.DevelopmentBranch);
            }
        }

        [Fact]
        public void MainFormShowsTheUserNameOrWhyTheLinkIsInvalid()
        {
            using (var form = new MainForm(DeepLinkTests.Link("Alice")))
                Assert.Equal("Alice", form.Controls["_usernameLabel"].Text);
            using (var form = new MainForm(DeepLinkTests.Scheme + "://login?brand=B"))
                Assert.Equal("Token was null", form.Controls["_usernameLabel"].Text);
        }

        [Fact]
        public void MainFormTakesTheLinkThatALaterLauncherSends()
        {
            using (var form = new MainForm(null))
            {
                // Builds the message the way Program does, with UTF-16 text in unmanaged memory
                // and a byte count of twice the length. The structure is copied into memory passed
                // as lParam. OnMessage hands the message to the form's WndProc directly, so no
                // second process is needed. Both blocks are freed only after the call returns.
                void Receive(string deepLinkArgument)
                {
                    var text = new NotifyMessage { Product = "Launcher", DeepLinkArgument = deepLinkArgument }.Serialize();
                    var data = new NativeMethods.COPYDATASTRUCT { cbData = text.Length * 2, lpData = Marshal.StringToHGlobalUni(text) };
                    var lParam = Marshal.AllocHGlobal(Marshal.SizeOf(data));
                    Marshal.StructureToPtr(data, lParam, false);
                    var message = Message.Create(form.Handle, (int)NativeMethods.WM_COPYDATA, IntPtr.Zero, lParam);
                    form.WindowTarget.OnMessage(ref message);
                    Marshal.FreeHGlobal(lParam);
                    Marshal.FreeHGlobal(data.lpData);
                }

                Receive(DeepLinkTests.Link("Bob"));
                Assert.Equal("Bob", form.Controls["_usernameLabel"].Text);
                // A message whose link is null must leave the name that is already shown.
                Receive(null);
                Assert.Equal("Bob", form.Controls["_usernameLabel"].Text);
            }
        }
    }
}
