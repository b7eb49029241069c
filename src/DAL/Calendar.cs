using MetraCommuter.Shared.Reader;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace MetraCommuter.Shared.DAL
{
    /// <summary>
    /// Reads the calendar feed and its exceptions in the calendar dates feed.
    /// </summary>
    public class Calendar
    {
        private readonly IReader _calendarReader;
        private readonly IReader _calendarDateReader;

        public Calendar(IReader calendarReader, IReader calendarDateReader)
        {
            _calendarReader = calendarReader;
            _calendarDateReader = calendarDateReader;
        }

        /// <summary>
        /// The calendars whose service runs on the date: those in range whose weekday flag is Yes,
        /// less the services a calendar date removes that day, plus the ones it adds.
        /// </summary>
        public async Task<IEnumerable<Shared.Calendar>> GetByDate(DateTime date)
        {
            List<Shared.Calendar> calendars = await _calendarReader.GetInstanceAsync<List<Shared.Calendar>>().ConfigureAwait(false);
            List<CalendarDate> calendarDates = await _calendarDateReader.GetInstanceAsync<List<CalendarDate>>().ConfigureAwait(false);
            string day = date.ToString(CalendarDate.DateFormat);
            List<CalendarDate> exceptions = calendarDates.Where(calendarDate => calendarDate.Date.ToString(CalendarDate.DateFormat) == day).ToList();
            List<string> removedServiceIds = exceptions.Where(exception => exception.ExceptionType == CalendarDate.CalendarDateExceptionType.Removed).Select(exception => exception.ServiceId).ToList();
            List<string> addedServiceIds = exceptions.Where(exception => exception.ExceptionType == CalendarDate.CalendarDateExceptionType.Added).Select(exception => exception.ServiceId).ToList();

            List<Shared.Calendar> running = calendars.Where(calendar =>
                string.CompareOrdinal(calendar.StartDate, day) <= 0 &&
                string.CompareOrdinal(day, calendar.EndDate) <= 0 &&
                DayAvailable(calendar, date.DayOfWeek) == Shared.Calendar.CalendarDayAvailable.Yes &&
                !removedServiceIds.Contains(calendar.ServiceId)).ToList();
            // A service added by a calendar date may have no calendar row of its own.
            IEnumerable<Shared.Calendar> added = addedServiceIds
                .Where(serviceId => running.All(calendar => calendar.ServiceId != serviceId))
                .Select(serviceId => calendars.FirstOrDefault(calendar => calendar.ServiceId == serviceId) ?? new Shared.Calendar { ServiceId = serviceId });
            return running.Concat(added);
        }

        private static Shared.Calendar.CalendarDayAvailable DayAvailable(Shared.Calendar calendar, DayOfWeek dayOfWeek)
        {
            return dayOfWeek switch
            {
                DayOfWeek.Monday => calendar.Monday,
                DayOfWeek.Tuesday => calendar.Tuesday,
                DayOfWeek.Wednesday => calendar.Wednesday,
                DayOfWeek.Thursday => calendar.Thursday,
                DayOfWeek.Friday => calendar.Friday,
                DayOfWeek.Saturday => calendar.Saturday,
                _ => calendar.Sunday
            };
        }
    }
}
