using Altelor.App.Common;
using Altelor.Core.DataTransferObjects.App.RequestObjects;
using Altelor.Core.DataTransferObjects.App.ResponseObjects;
using System.IO;
using System.Threading.Tasks;
using Xamarin.Forms;
namespace Altelor.App.ViewModel
{
    public class ProductImageViewModel : BaseViewModel
    {
        public ProductImageViewModel()
        {
            this.Title = "Product Images";
        }

        /// <summary>
        /// Oid of the product whose image is loaded.
        /// </summary>
        public int SelectedProduct { get; set; }

        public string SelectedProductId { get; set; }

        /// <summary>
        /// Asks the server for the product's image; null when the product has none.
        /// </summary>
        public async Task<ImageSource> ExecuteLoadItemsCommand()
        {
            var response = await AppServiceHelper.SendAsync<AppGetProductImage, AppGetProductImageResponse>(new AppGetProductImage
            {
                RequestHeader = AppServiceHelper.GetRequestHeader(),
                Product = this.SelectedProduct
            });

            var image = response?.ProductImage?.Image;
            if (image == null || image.Length == 0)
            {
                return null;
            }
            return ImageSource.FromStream(() => new MemoryStream(image));
        }
    }
}
