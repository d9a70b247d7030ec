/*
 * Starts the launcher with the deep link found among its arguments. When another launcher is
 * already running, the link is handed to that one instead, which is brought to front.
 */
using System;
using System.Diagnostics;
using System.Runtime.InteropServices;
using System.Windows.Forms;

using Launcher.Common.DeepLinking;
using Tools.GameLauncher.Forms;

namespace Tools.GameLauncher
{
    internal static class Program
    {
        [STAThread]
        private static void Main(string[] args)
        {
            var deepLinkArgument = new DeepLinkArgumentDetector(args).GetDeepLinkArgument();

            var hwnd = NativeTools.FindHWND(Process.GetCurrentProcess().ProcessName);
            if (hwnd != IntPtr.Zero)
            {
                var text = new NotifyMessage { Product = Application.ProductName, DeepLinkArgument = deepLinkArgument }.Serialize();
                var data = new NativeMethods.COPYDATASTRUCT { cbData = text.Length * 2, lpData = Marshal.StringToHGlobalUni(text) };
                NativeMethods.SendMessage(hwnd, NativeMethods.WM_COPYDATA, IntPtr.Zero, ref data);
                Marshal.FreeHGlobal(data.lpData);
                NativeMethods.PostMessage((IntPtr)NativeMethods.HWND_BROADCAST, NativeMethods.WM_SHOWME, IntPtr.Zero, IntPtr.Zero);
                return;
            }

            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            Application.Run(new MainForm(deepLinkArgument));
        }
    }
}
