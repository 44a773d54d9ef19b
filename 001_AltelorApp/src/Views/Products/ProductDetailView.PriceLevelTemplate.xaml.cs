/*
 * Builds the row template for a list of price levels. Each row is a ViewCell holding a stack of
 * two labels, the price level code above the product price, both bound by property path to the
 * item the list supplies. Styles are set as dynamic resources, so they follow later changes to
 * those resource keys.
 */
using Microsoft.AppCenter.Analytics;
using Microsoft.AppCenter.Crashes;
using Altelor.App.Common;
using Altelor.App.Convertor;
using Altelor.App.ViewModel;
using Altelor.Core.DataTransferObjects.App;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Altelor.App.Views.Products
{
    public partial class ProductDetailView : ScrollView, IDetailView
    {
        private static DataTemplate CreatePriceLevelTemplate()
        {
            return new DataTemplate(() =>
            {
                var priceLevelLabel = new Label();
                // The nested path reads PriceLevelCode through the item's ProductPriceLevel
                // property.
                priceLevelLabel.SetBinding(Label.TextProperty, "ProductPriceLevel.PriceLevelCode");
                priceLevelLabel.SetDynamicResource(VisualElement.StyleProperty, "SubListLine1Style");

                var priceLabel = new Label();
                priceLabel.SetBinding(Label.TextProperty, "ProductPrice");
                priceLabel.SetDynamicResource(VisualElement.StyleProperty, "SubListLine2Style");

                var layout = new StackLayout();
                layout.SetDynamicResource(VisualElement.StyleProperty, "SubListCellStyle");
                layout.Children.Add(priceLevelLabel);
                layout.Children.Add(priceLabel);

                return new ViewCell { View = layout };
            });
        }
    }
}
