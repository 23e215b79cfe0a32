#region Using Directives
#endregion

namespace RennoLor
{
    /// <summary>
    /// A data structure that stores the settings for calendar appointment information.
    /// </summary>
    public struct AppointmentSettings
    {
        /// <summary>
        /// The maximum number of appointments that should be displayed.
        /// </summary>
        public int MaxAppointments;
        /// <summary>
        /// A structured list of properties that should be displayed for each appointment.
        /// </summary>
        public string PropertiesToUse;
    }
}
