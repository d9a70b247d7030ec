/*
 * Finds a window handle of another running process with a given name by collecting the top-level
 * windows of each of that process's threads into a list.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;

namespace Tools.GameLauncher
{
    public class NativeTools
    {
        public static IntPtr FindHWND(string processName)
        {
            var currentProcess = Process.GetCurrentProcess();
            // Skipping the current process lets a second launcher instance find the first one
            // rather than itself.
            var process = Process.GetProcessesByName(processName)
                    .FirstOrDefault(p => p.Id != currentProcess.Id);
            if (process == null)
                return IntPtr.Zero;
            // Takes the first handle in thread order, or a zero handle when the process owns no
            // top-level windows yet.
            return EnumerateProcessWindowHandles(process.Id).FirstOrDefault();
        }

        public static IEnumerable<IntPtr> EnumerateProcessWindowHandles(int processId)
        {
            var handles = new List<IntPtr>();

            var process = Process.GetProcessById(processId);
            foreach (ProcessThread thread in process.Threads)
            {
                NativeMethods.EnumThreadWindows(thread.Id,
                    (hWnd, lParam) =>
                    {
                        handles.Add(hWnd);
                        return true;
                    }, IntPtr.Zero);
            }

            return handles;
        }
    }
}
