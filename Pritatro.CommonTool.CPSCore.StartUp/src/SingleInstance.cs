/*
 * Detects another running copy through a named system-wide mutex and, when one exists, brings that
 * copy's main window forward and passes it a path. Main calls IsAlreadyRunning first, which keeps
 * the mutex in the static InstanceMutex; SwitchToCurrentInstance then works only from the process list,
 * matching other processes by the current process name, so the mutex and the process list are
 * checked independently.
 */
using System;
using System.Diagnostics;
using System.Threading;
using System.Runtime.InteropServices;
using System.Text;

namespace Pritatro.CommonTool.CPSCore.StartUp
{
    public static class SingleInstance
    {
        private static Mutex InstanceMutex;
        /// <summary>
        /// Win32 ShowWindow command that restores a minimised window to its earlier size and
        /// position.
        /// </summary>
        private static readonly int SW_RESTORE = 9;
        private static readonly string MutexName = "Global\\PRITATRO_BD_MUTEX_ONE_INSTANCE_";


        [StructLayout(LayoutKind.Sequential)]
        private struct COPYDATASTRUCT
        {
            public IntPtr dwData;
            public Int32 cbData;
            /// <summary>
            /// Marshalled as a null-terminated ANSI string, which is why cbData counts
            /// Encoding.Default bytes plus one.
            /// </summary>
            [MarshalAs(UnmanagedType.LPStr)]
            public string lpData;
        }
        
        [DllImport("user32.dll", EntryPoint = "ShowWindow")]
        private static extern int ShowWindow(IntPtr hWnd, int nCmdShow);
        [DllImport("user32.dll", EntryPoint = "SetForegroundWindow")]
        private static extern int SetForegroundWindow(IntPtr hWnd);
        [DllImport("user32.dll", EntryPoint = "IsIconic")]
        private static extern int IsIconic(IntPtr hWnd);
        [DllImport("User32.dll", EntryPoint = "SendMessage")]
        private static extern int SendMessage(
          int hWnd,         // handle to destination window
          int Msg,           // message
          int wParam,           // first message parameter
          ref COPYDATASTRUCT lParam // second message parameter
      );


        private static IntPtr GetCurrentInstanceWindowHandle()
        {
            IntPtr hWnd = IntPtr.Zero;
            Process currentProcess = Process.GetCurrentProcess();
            // Comparing ids skips the calling process; a match with no main window yet is passed
            // over, and IntPtr.Zero means none was found.
            foreach (Process process in Process.GetProcessesByName(currentProcess.ProcessName))
            {
                //Get the first instance that is not this instance which has the same process name
                if (process.Id != currentProcess.Id )
                {
                    if (process.MainWindowHandle != IntPtr.Zero)
                    {
                        hWnd = process.MainWindowHandle;
                        break;
                    }
                }
            }
            return hWnd;

        }

        private static bool IsOtherSameNameProcessRunning()
        {
            Process currentProcess = Process.GetCurrentProcess();

            foreach (Process process in Process.GetProcessesByName(currentProcess.ProcessName))
            {
                //Get the first instance that is not this instance which has the same process name
                if (process.Id != currentProcess.Id )
                {
                    return true;
                }
            }
            return false;

        }



        public static bool SwitchToCurrentInstance(string[] args)
        {

            // Returns false only when no other same-named process exists; otherwise the result is
            // true even if no window was found and nothing was sent.
            if (!IsOtherSameNameProcessRunning())
            {
                return false;
            }
            IntPtr hWnd = GetCurrentInstanceWindowHandle();
            if (hWnd != IntPtr.Zero)
            {
                //set the window to foreground
                if ( IsIconic(hWnd) != 0)
                {
                    ShowWindow(hWnd, SW_RESTORE);
                }
               //send open message to the window for openning item.

                SetForegroundWindow(hWnd);
                if (args.Length != 0)
                {
                    // For a path of 10 ANSI characters, cbData is 11, which covers the terminating
                    // null.
                    int bytes= System.Text.Encoding.Default.GetBytes(args[0]).Length;
                    COPYDATASTRUCT cdata;
                    cdata.dwData =(IntPtr) 100;
                    cdata.lpData = args[0];
                    cdata.cbData = bytes+1;
                    // 0x4A is WM_COPYDATA; SendMessage waits until the target window has handled
                    // it, so the marshalled copy stays valid for the whole call.
                    SendMessage(hWnd.ToInt32(),0x4A,0, ref cdata);
                }
      
                               
            }
            return true;
           
            
            
        }

        public static bool IsAlreadyRunning()
        {
            bool createdNew;
            // The process name is upper-cased, so copies launched as Tool.exe and TOOL.exe share
            // one mutex.
            string mutexName = string.Format("{0}{1}", MutexName, Process.GetCurrentProcess().ProcessName.ToUpper());
            // createdNew is true only for the first creator; later launches open the existing
            // mutex and get false.
            InstanceMutex = new Mutex(true, mutexName, out createdNew);
            if (createdNew)
            {
                InstanceMutex.ReleaseMutex();
            }
            return !createdNew;
        }


        
    }
}
