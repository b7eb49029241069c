/*
 * Reads and writes the commuter's saved route, stop pair, search date and direction in browser
 * local storage, one key per setting. Each key is the name of a Constants.UserSettingNames member.
 * GetAsync fills in a fixed default for any missing value, so a first visit still yields a
 * complete UserSettings. The two SetAsync overloads write the same keys back; the object form
 * unpacks into the parameter form.
 */
using Blazored.LocalStorage;
using System;
using System.Threading.Tasks;

namespace MetraCommuter.Shared.Services
{
    public class UserSettingsService
    {
        private readonly ILocalStorageService _localStorage;

        public UserSettingsService(ILocalStorageService localStorage)
        {
            _localStorage = localStorage;
        }

        public async Task<UserSettings> GetAsync()
        {
            // The reads are awaited one after another. A key that was never written comes back
            // null and is given a default below.
            string routeId = await _localStorage.GetItemAsStringAsync(nameof(Constants.UserSettingNames.RouteId)).ConfigureAwait(false);
            string fromStopId = await _localStorage.GetItemAsStringAsync(nameof(Constants.UserSettingNames.FromStopId)).ConfigureAwait(false);
            string fromStopName = await _localStorage.GetItemAsStringAsync(nameof(Constants.UserSettingNames.FromStopName)).ConfigureAwait(false);
            string toStopId = await _localStorage.GetItemAsStringAsync(nameof(Constants.UserSettingNames.ToStopId)).ConfigureAwait(false);
            string toStopName = await _localStorage.GetItemAsStringAsync(nameof(Constants.UserSettingNames.ToStopName)).ConfigureAwait(false);
            // Date and direction are read with GetItemAsync, which deserializes them. This mirrors
            // the SetItemAsync writes, while the strings are stored and read as they are.
            DateTime? searchDate = await _localStorage.GetItemAsync<DateTime?>(nameof(Constants.UserSettingNames.SearchDate)).ConfigureAwait(false);
            Trip.TripDirection? direction = await _localStorage.GetItemAsync<Trip.TripDirection?>(nameof(Constants.UserSettingNames.Direction)).ConfigureAwait(false);

            routeId ??= "UP-NW";
            fromStopId ??= "ARLINGTNHT";
            fromStopName ??= "Arlington Heights";
            toStopId ??= "OTC";
            toStopName ??= "Chicago OTC";
            // Whatever date was stored, the returned settings always carry the current local time
            // as the search date.
            searchDate = DateTime.Now;
            // With every key missing, the result is route UP-NW, inbound, from Arlington Heights
            // (ARLINGTNHT) to Chicago OTC (OTC).
            direction ??= Trip.TripDirection.Inbound;

            // Both nullable values are assigned by this point, so the .Value reads cannot throw.
            return new UserSettings(
                routeId,
                fromStopId,
                fromStopName,
                toStopId,
                toStopName,
                searchDate.Value,
                direction.Value);
        }

        /// <summary>
        /// Writes every field of the settings object, including the search date, through the
        /// overload below.
        /// </summary>
        public async Task SetAsync(UserSettings userSettings)
        {
            await SetAsync(
                userSettings.RouteId,
                userSettings.FromStopId,
                userSettings.FromStopName,
                userSettings.ToStopId,
                userSettings.ToStopName,
                userSettings.SearchDate,
                userSettings.Direction
            ).ConfigureAwait(false);
        }

        public async Task SetAsync(
            string routeId,
            string fromStopId,
            string fromStopName,
            string toStopId,
            string toStopName,
            DateTime searchDate,
            Trip.TripDirection direction)
        {
            // Each key is written in turn. A failure part way through leaves the earlier keys
            // already updated.
            await _localStorage.SetItemAsStringAsync(nameof(Constants.UserSettingNames.RouteId), routeId).ConfigureAwait(false);
            await _localStorage.SetItemAsStringAsync(nameof(Constants.UserSettingNames.FromStopId), fromStopId).ConfigureAwait(false);
            await _localStorage.SetItemAsStringAsync(nameof(Constants.UserSettingNames.FromStopName), fromStopName).ConfigureAwait(false);
            await _localStorage.SetItemAsStringAsync(nameof(Constants.UserSettingNames.ToStopId), toStopId).ConfigureAwait(false);
            await _localStorage.SetItemAsStringAsync(nameof(Constants.UserSettingNames.ToStopName), toStopName).ConfigureAwait(false);
            await _localStorage.SetItemAsync(nameof(Constants.UserSettingNames.SearchDate), searchDate).ConfigureAwait(false);
            await _localStorage.SetItemAsync(nameof(Constants.UserSettingNames.Direction), direction).ConfigureAwait(false);
        }
    }
}
