/*
 * Turns the whole crowding text feed into a list of Crowding records, one for each line that is
 * not blank.
 */
using MetraCommuter.Shared.Reader;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace MetraCommuter.Shared.DAL
{
    /// <summary>
    /// Reads the crowding text feed, one "routeId,calendarType,trainNumber,value" line a train.
    /// </summary>
    public class CrowdingDashboard
    {
        private readonly IReader _reader;

        public CrowdingDashboard(IReader reader)
        {
            _reader = reader;
        }

        public async Task<List<Crowding>> GetAsync()
        {
            string text = await _reader.GetAsync().ConfigureAwait(false);
            // Trimming each line drops a trailing carriage return. A line with fewer than four
            // fields, or with a non-numeric second or fourth field, throws. For example
            // "R,2,620,100" gives day type Sundays, train 620 and value 100.
            return text.Split('\n', StringSplitOptions.RemoveEmptyEntries | StringSplitOptions.TrimEntries)
                .Select(line => line.Split(','))
                .Select(fields => new Crowding(fields[0], (CalendarType)int.Parse(fields[1]), fields[2], int.Parse(fields[3])))
                .ToList();
        }
    }
}
