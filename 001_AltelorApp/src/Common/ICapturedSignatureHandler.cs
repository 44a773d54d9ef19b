using System.IO;
using System.Threading.Tasks;

namespace Altelor.App.Common
{
    /// <summary>
    /// A screen that takes the PNG image of a signature accepted on the Signature page.
    /// </summary>
    public interface ICapturedSignatureHandler
    {
        Task HandleCapturedSignature(Stream stream);
    }
}
