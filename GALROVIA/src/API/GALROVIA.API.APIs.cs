using System;
using System.Runtime.InteropServices;
using System.Text;

namespace GALROVIA.API
{
    /// <summary>
    /// Calls into the device's coredll.dll.
    /// </summary>
    public class APIs
    {
        /// <summary>
        /// IntPtr.Zero as hModule gives the path of the running program's executable.
        /// </summary>
        [DllImport("coredll.dll", SetLastError = true)]
        public static extern int GetModuleFileName(IntPtr hModule, StringBuilder lpFilename, int nSize);

        public class PowerManager
        {
            private const int POWER_STATE_SUSPEND = 0x00200000;
            private const int POWER_FORCE = 0x00001000;

            [DllImport("coredll.dll", SetLastError = true)]
            private static extern int SetSystemPowerState(string psState, int StateFlags, int Options);

            /// <summary>
            /// Suspends the device at once, without asking the running programs.
            /// </summary>
            public static void DeviceSleep()
            {
                SetSystemPowerState(null, POWER_STATE_SUSPEND, POWER_FORCE);
            }
        }
    }
}
