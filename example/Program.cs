/*
 * Runs one schedule search from the command line the way the web front end would. The first
 * argument is the feed server's base address. The saved search comes through a local storage
 * service whose JavaScript calls BrowserLocalStorage answers from memory, so nothing saved
 * outlives the run. Exactly six arguments replace that search and save it before it is used. The
 * chosen search is printed and passed to WebHelper.GetSchedule, and each returned train is printed
 * on one line.
 */
using Blazored.LocalStorage;
using MetraCommuter.Shared;
using MetraCommuter.Shared.Services;
using MetraCommuter.Stubs;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.JSInterop;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Net;
using System.Net.Http;
using System.Threading.Tasks;

namespace MetraCommuter.Example
{
    /// <summary>
    /// Joins the library as its web front end does and prints the trains of the saved search, or
    /// of the search given as arguments:
    /// BASE_URL [ROUTE_ID FROM_STOP_ID TO_STOP_ID yyyy-MM-dd Inbound|Outbound]
    /// </summary>
    public static class Program
    {
        public static async Task Main(string[] args)
        {
            // The handler decompresses gzip as a browser does, since GTFSClient asks for it.
            HttpClient httpClient = new HttpClient(new HttpClientHandler { AutomaticDecompression = DecompressionMethods.GZip })
            {
                // args[0] is required even when the search comes from storage; with no arguments
                // this indexing throws.
                BaseAddress = new Uri(args[0])
            };
            WebHelper webHelper = new WebHelper(new GTFSClient(httpClient));
            ServiceProvider services = new ServiceCollection()
                .AddBlazoredLocalStorage()
                .AddSingleton<IJSRuntime, BrowserLocalStorage>()
                .BuildServiceProvider();
            UserSettingsService userSettingsService = new UserSettingsService(services.GetRequiredService<ILocalStorageService>());

            UserSettings userSettings = await userSettingsService.GetAsync().ConfigureAwait(false);
            if (args.Length == 6)
            {
                // The arguments carry stop ids but no stop names, so each id also fills the name
                // slot beside it.
                userSettings = new UserSettings(
                    args[1],
                    args[2],
                    args[2],
                    args[3],
                    args[3],
                    DateTime.ParseExact(args[4], "yyyy-MM-dd", CultureInfo.InvariantCulture),
                    Enum.Parse<Trip.TripDirection>(args[5]));
                await userSettingsService.SetAsync(userSettings).ConfigureAwait(false);
            }
            Console.WriteLine($"{userSettings.RouteId}: {userSettings.FromStopName} ({userSettings.FromStopId}) to {userSettings.ToStopName} ({userSettings.ToStopId}), {userSettings.SearchDate:yyyy-MM-dd}, {userSettings.Direction}");

            List<Schedule> schedule = await webHelper.GetSchedule(userSettings).ConfigureAwait(false);
            // GetSchedule gives an empty list, not null, for a null, incomplete or same-stop
            // search, so this check and the loop below both handle that case.
            if (schedule.Count == 0)
            {
                Console.WriteLine("No trains found.");
            }
            foreach (Schedule train in schedule)
            {
                Console.WriteLine($"Train {train.TrainNumber}: {Time(train.DepartureTime, train.DepartureTimeUpdated)} to {Time(train.ArrivalTime, train.ArrivalTimeUpdated)}, "
                    + $"{train.DurationInMinutes()} min, {train.StopCount} stops between, future departure {train.IsFutureDeparture()}, "
                    + $"crowding {train.CrowdingValue} {train.CrowdingImage}, "
                    + $"center/south boarding at departure {train.DepartureCenterBoarding}/{train.DepartureSouthBoarding}, at arrival {train.ArrivalCenterBoarding}/{train.ArrivalSouthBoarding}");
            }
        }

        /// <summary>
        /// Shows the realtime time beside the scheduled one only when an update exists; for example
        /// "13:05:00" with no update prints "01:05 PM".
        /// </summary>
        private static string Time(string scheduled, string updated)
        {
            return updated is null ? scheduled.ToScheduleString() : $"{scheduled.ToScheduleString()} (now {updated.ToScheduleString()})";
        }
    }
}
