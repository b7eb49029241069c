/*
 * Pairs a crowding value with a route, calendar type and train number, and picks a people icon for
 * it when the object is built.
 */
using System.Diagnostics;

namespace MetraCommuter.Shared
{
    [DebuggerDisplay("{RouteId} {CalendarType.ToString()} {TrainNumber} {Value}")]
    public class Crowding
    {
        public string RouteId;
        public CalendarType CalendarType;
        public string TrainNumber;
        public int Value;
        public string Image;

        public Crowding(string routeId, CalendarType calendarType, string trainNumber, int value)
        {
            RouteId = routeId;
            CalendarType = calendarType;
            TrainNumber = trainNumber;
            Value = value;
            Image = CrowdingImage();
        }

        private string CrowdingImage()
        {
            // Below 50 gives icon 1, 50 to 70 gives 2, 71 to 99 gives 3, and 100 and up gives 4,
            // so 85 yields images/people_3.png; later changes to Value do not update Image.
            return $"images/people_{Value switch
            {
                < 50 => 1,
                >= 50 and <= 70 => 2,
                > 70 and < 100 => 3,
                >= 100 => 4
            }}.png";
        }
    }
}
