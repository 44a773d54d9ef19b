using Altelor.App.Interfaces;
using Xamarin.Forms;

namespace Altelor.App.Common
{
    public static class FileHelper
    {
        /// <summary>
        /// The platform's file service; null when the platform registered none.
        /// </summary>
        public static IFileService FileService()
        {
            return DependencyService.Get<IFileService>();
        }
    }
}
