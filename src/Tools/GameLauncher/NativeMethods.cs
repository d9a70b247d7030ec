/*
 * Declares the user32 entry points, message constants and interop structs the launcher uses to
 * find another running instance and pass it data. A message registered by name, or a WM_COPYDATA
 * payload described by COPYDATASTRUCT, is posted or sent to a window handle that EnumThreadWindows
 * and its callback delegate supply. The ChangeWindowMessageFilterEx types let a window accept
 * those messages from a less privileged process.
 */
using System;
using System.Runtime.InteropServices;

namespace Tools.GameLauncher
{
    public class NativeMethods
    {
        /// <summary>
        /// When passed as the target handle to PostMessage, this value makes Windows deliver the
        /// message to every top-level window.
        /// </summary>
        public const int HWND_BROADCAST = 0xffff;
        /// <summary>
        /// RegisterWindowMessage returns the same number for the same string in every process of
        /// the session, so separate launcher instances agree on this id; it is computed once, when
        /// the class is first used.
        /// </summary>
        public static readonly int WM_SHOWME = RegisterWindowMessage("WM_SHOWME");
        /// <summary>
        /// If WM_NCLBUTTONDOWN is sent with HT_CAPTION as the hit-test code after ReleaseCapture
        /// frees the mouse, Windows treats the click as a press on the title bar and starts a
        /// window drag.
        /// </summary>
        public const int WM_NCLBUTTONDOWN = 0xA1;
        public const int HT_CAPTION = 0x2;

        [DllImportAttribute("user32", EntryPoint = "PostMessage", SetLastError = false)]
        public static extern bool PostMessage(IntPtr hwnd, int msg, IntPtr wparam, IntPtr lparam);

        [DllImport("user32")]
        public static extern int RegisterWindowMessage(string message);

        [DllImport("user32.dll", CharSet = CharSet.Auto, SetLastError = false)]
        public static extern IntPtr SendMessage(IntPtr hWnd, int msg, int wParam, IntPtr lParam);

        [DllImportAttribute("user32.dll")]
        public static extern bool ReleaseCapture();

        [DllImport("user32.dll", SetLastError = true, CharSet = CharSet.Auto)]
        public static extern bool SendNotifyMessage(IntPtr hWnd, uint Msg,
                UIntPtr wParam, IntPtr lParam);

        /// <summary>
        /// WM_COPYDATA is sent synchronously, so the buffer at lpData only has to stay valid until
        /// this call returns; the receiver must copy the data rather than keep the pointer.
        /// </summary>
        [DllImport("user32.dll", CharSet = CharSet.Auto)]
        public static extern IntPtr SendMessage(
            IntPtr hWnd,
            uint msg,
            IntPtr wParam,
            ref COPYDATASTRUCT lParam);

        public const uint WM_COPYDATA = 0x004A;
        [StructLayout(LayoutKind.Sequential)]
        public struct COPYDATASTRUCT
        {
            public IntPtr dwData;        // sender-specified data
            public int cbData;              // size, in bytes, of lpData
            public IntPtr lpData;        // pointer to data to send
        }

        public enum ChangeWindowMessageFilterExAction : uint
        {
            /// <summary>
            /// Resets the window message filter for hWnd to the default. Any message allowed globally or process-wide will get through, but any message not included in those two categories, and which comes from a lower privileged process, will be blocked.
            /// </summary>
            Reset = 0,
            /// <summary>
            /// Allows the message through the filter. This enables the message to be received by hWnd, regardless of the source of the message, even it comes from a lower privileged process.
            /// </summary>
            Allow = 1,
            /// <summary>
            /// Blocks the message to be delivered to hWnd if it comes from a lower privileged process, unless the message is allowed process-wide by using the ChangeWindowMessageFilter function or globally.
            /// </summary>
            DisAllow = 2
        }
        public enum MessageFilterInfo : uint
        {
            /// <summary>
            /// The function succeeded, but the message had already been allowed at the process level.
            /// </summary>
            None = 0,
            /// <summary>
            /// The function succeeded, but the message had already been explicitly allowed for the window.
            /// </summary>
            AlreadyAllowed = 1,
            /// <summary>
            /// The function succeeded, but the message had already been explicitly blocked for the window.
            /// </summary>
            AlreadyDisAllowed = 2,
            /// <summary>
            /// The function succeeded. However, the filter has been altered by a higher authority (for example, by a user interface (UI) filter at a higher integrity level). This means that the message is blocked by the UI filter and will not be received by hWnd, regardless of the filter that you specified. 
            /// </summary>
            AllowedHigher = 3
        }

        /// <summary>
        /// The size field must hold the struct's byte size before the call, and the call writes
        /// back info. Without an explicit layout attribute, C# still lays out struct fields
        /// sequentially.
        /// </summary>
        public struct CHANGEFILTERSTRUCT
        {
            public uint size;
            public MessageFilterInfo info;
        }

        /// <summary>
        /// With Allow, the message reaches this window even from a lower-integrity process, which
        /// user interface privilege isolation would otherwise block.
        /// </summary>
        [DllImport("user32.dll", SetLastError = true)]
        public static extern bool ChangeWindowMessageFilterEx(IntPtr hWnd, uint msg, ChangeWindowMessageFilterExAction action, ref CHANGEFILTERSTRUCT changeInfo);

        [DllImport("user32.dll", CharSet = CharSet.Unicode, SetLastError = false)]
        public static extern IntPtr SendMessage(IntPtr hWnd, uint msg, IntPtr wParam, IntPtr lParam);

        /// <summary>
        /// Calls the delegate once for each top-level window the thread owns; returning false stops
        /// the enumeration.
        /// </summary>
        [DllImport(@"user32.dll")]
        public static extern bool EnumThreadWindows(int dwThreadId, EnumThreadDelegate lpfn, IntPtr lParam);

        // Define the callback delegate's type.
        public delegate bool EnumThreadDelegate(IntPtr hWnd, IntPtr lParam);
    }
}
