using System.Threading.Tasks;

namespace Altelor.App.Interfaces
{
    /// <summary>
    /// Platform service, registered with DependencyService, that stores files and opens them in a
    /// viewer.
    /// </summary>
    public interface IFileService
    {
        /// <summary>
        /// Writes the bytes under fileName and returns the full path, or null if it failed.
        /// </summary>
        Task<string> Save(byte[] data, string fileName);

        void Open(string filePath, string mimeType);
    }
}
