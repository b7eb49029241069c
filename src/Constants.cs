namespace MetraCommuter.Shared
{
    public static class Constants
    {
        /// <summary>
        /// The member names are the local storage keys of the rider's last search.
        /// </summary>
        public enum UserSettingNames
        {
            RouteId,
            FromStopId,
            FromStopName,
            ToStopId,
            ToStopName,
            SearchDate,
            Direction
        }
    }
}
