/*
 * Checks UserSettingsService over the in-memory local storage. A saved search loads back with
 * every field but its date, and an empty store gives a fixed default search.
 */
using Blazored.LocalStorage;
using MetraCommuter.Shared.Services;
using MetraCommuter.Stubs;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.JSInterop;
using System;
using System.Threading.Tasks;
using Xunit;

namespace MetraCommuter.Shared.Tests
{
    public class UserSettingsServiceTests
    {
        private readonly UserSettingsService _userSettingsService;

        /// <summary>
        /// xUnit builds a new instance for each test, so each test gets its own container and its
        /// own empty dictionary. The outcome of each test therefore does not depend on the order
        /// they run in.
        /// </summary>
        public UserSettingsServiceTests()
        {
            ServiceProvider services = new ServiceCollection()
                .AddBlazoredLocalStorage()
                .AddSingleton<IJSRuntime, BrowserLocalStorage>()
                .BuildServiceProvider();
            _userSettingsService = new UserSettingsService(services.GetRequiredService<ILocalStorageService>());
        }

        [Fact]
        public async Task SavedSearchIsLoadedBackWithTodayAsItsDate()
        {
            await _userSettingsService.SetAsync(new UserSettings("MD-W", "ELGIN", "Elgin", "CUS", "Chicago Union Station", new DateTime(2026, 12, 14), Trip.TripDirection.Outbound));

            UserSettings userSettings = await _userSettingsService.GetAsync();

            Assert.Equal(("MD-W", "ELGIN", "Elgin", "CUS", "Chicago Union Station", Trip.TripDirection.Outbound),
                (userSettings.RouteId, userSettings.FromStopId, userSettings.FromStopName, userSettings.ToStopId, userSettings.ToStopName, userSettings.Direction));
            // A fixed day was saved, yet the loaded search date is today's.
            Assert.Equal(DateTime.Today, userSettings.SearchDate.Date);
        }

        [Fact]
        public async Task NothingSavedGivesTheDefaultSearch()
        {
            UserSettings userSettings = await _userSettingsService.GetAsync();

            // Nothing was set, so every field comes from the service's default search.
            Assert.Equal(("UP-NW", "ARLINGTNHT", "Arlington Heights", "OTC", "Chicago OTC", Trip.TripDirection.Inbound),
                (userSettings.RouteId, userSettings.FromStopId, userSettings.FromStopName, userSettings.ToStopId, userSettings.ToStopName, userSettings.Direction));
        }
    }
}
