#region Using Directives
#endregion

namespace RennoLor
{
    /// <summary>
    /// A data structure that stores the basic general settings for this application.
    /// </summary>
    public struct GeneralSettings
    {
        /// <summary>
        /// Overall font type name for all text and objects.
        /// </summary>
        public string FontName;
        /// <summary>
        /// Seconds after dismissing 'slide to unlock', when device should go to sleep.
        /// </summary>
        public int SleepTimeout;
        /// <summary>
        /// How the device's sleep state should be changed after the timeout occurs:
        /// TURNOFFBACKLIGHT = 0,
        /// SLEEPDEVICE = 1,
        /// DISABLE  = -1,
        /// </summary>
        public int SleepType;
        /// <summary>
        /// The theme overall DPI. This will be used to adjust icons to different DPIs if necessary.
        /// </summary>
        public int ThemeDPI;
    }
}
