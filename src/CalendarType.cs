namespace MetraCommuter.Shared
{
    /// <summary>
    /// The day type of the crowding feed. The numbers are the ones that feed writes.
    /// </summary>
    public enum CalendarType
    {
        Weekdays = 0,
        Saturdays = 1,
        Sundays = 2
    }
}
