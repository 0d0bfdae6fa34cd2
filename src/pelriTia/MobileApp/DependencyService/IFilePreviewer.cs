/*
 * Contract for a platform service that previews the file at a given path asynchronously.
 */
using System.Threading.Tasks;

namespace pelriTia.MobileApp.DependencyService
{
    public interface IFilePreviewer
    {
        Task PreviewFile(string filePath);
    }
}
