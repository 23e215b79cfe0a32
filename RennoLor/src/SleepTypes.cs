#region Using Directives
#endregion

namespace RennoLor
{
    /// <summary>
    /// If the 'app-dismissed' timeout has passed how to activate the sleep function on the device.
    /// </summary>
    public enum SleepTypes
    {
        /// <summary>
        /// These values mirror the integers GeneralSettings.SleepType stores as a plain int.
        /// </summary>
        DISABLE = -1,
        TURNOFFBACKLIGHT = 0,
        SLEEPDEVICE = 1,
    }
}
