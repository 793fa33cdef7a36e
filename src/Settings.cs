namespace BeltaRa.BusinessLibrary
{
    /// <summary>
    /// The reminder settings, read from the config at start and after a save.
    /// </summary>
    public static class Settings
    {
        /// <summary>
        /// Minutes between two reminders.
        /// </summary>
        public static double PopupAfterMins = 15;

        /// <summary>
        /// Seconds for which a reminder stays on screen.
        /// </summary>
        public static int PopupDuration = 10;
    }
}
