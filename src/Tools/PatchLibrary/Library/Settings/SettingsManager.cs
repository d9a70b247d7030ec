/*
 * Settings of the patcher that are kept across launcher starts. Each is stored through
 * Preferences, and the setter saves at once, since its callers never save.
 */
using Tools.CommonUniversal;

namespace Tools.PatchLibrary.Library.Settings
{
    public static class SettingsManager
    {
        public static bool DevelopmentBranch
        {
            get => Preferences.GetBool("development_branch", false);
            set
            {
                Preferences.SetBool("development_branch", value);
                Preferences.Save();
            }
        }
    }
}
