using System.Threading.Tasks;

namespace MetraCommuter.Shared.Reader
{
    /// <summary>
    /// Reads one feed, either deserialized from JSON or as the raw body.
    /// </summary>
    public interface IReader
    {
        Task<T> GetInstanceAsync<T>();

        Task<string> GetAsync();
    }
}
