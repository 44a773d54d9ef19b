/*
 * Builds the row templates for the product detail view's site and supplier sub-lists. Each
 * template's factory creates a StackLayout of bound labels wrapped in a ViewCell. The labels get
 * their styles by key through FindStyle, which looks in the view's own resources before the
 * application's.
 */
using Xamarin.Forms;
using Altelor.App.Common;

namespace Altelor.App.Views.Products
{
    /// <summary>
    /// Product Detail View
    /// </summary>
    public partial class ProductDetailView : ScrollView, IDetailView
    {
        private DataTemplate CreateProductSiteTemplate()
        {
            // The factory lambda runs for each cell it creates, so every row gets its own
            // controls, and the bindings resolve against that row's item.
            return new DataTemplate(() =>
            {
                var layout = new StackLayout { Style = FindStyle("SubListCellStyle") };

                var siteLabel = new Label();
                // The nested path reads SiteID from the item's Site property rather than from the
                // item itself.
                siteLabel.SetBinding(Label.TextProperty, "Site.SiteID");
                siteLabel.Style = FindStyle("SubListLine1LargeStyle");
                layout.Children.Add(siteLabel);

                var quantityLabel = new Label();
                quantityLabel.SetBinding(Label.TextProperty, "QuantityDisplay");
                quantityLabel.Style = FindStyle("SubListLine2LargeStyle");
                layout.Children.Add(quantityLabel);

                var locationLabel = new Label();
                locationLabel.SetBinding(Label.TextProperty, "LocationDisplay");
                locationLabel.Style = FindStyle("SubListLine2LargeStyle");
                layout.Children.Add(locationLabel);

                return new ViewCell { View = layout };
            });
        }

        private DataTemplate CreateProductSupplierTemplate()
        {
            return new DataTemplate(() =>
            {
                var layout = new StackLayout { Style = FindStyle("SubListCellStyle") };

                var supplierIdLabel = new Label();
                supplierIdLabel.SetBinding(Label.TextProperty, "SupplierId");
                supplierIdLabel.Style = FindStyle("SubListLine1Style");
                layout.Children.Add(supplierIdLabel);

                var supplierNameLabel = new Label();
                supplierNameLabel.SetBinding(Label.TextProperty, "SupplierName");
                supplierNameLabel.Style = FindStyle("SubListLine2Style");
                layout.Children.Add(supplierNameLabel);

                return new ViewCell { View = layout };
            });
        }

        /// <summary>
        /// Returns null when the key is in neither dictionary or its value is not a Style, so the
        /// control keeps no explicit style.
        /// </summary>
        private Style FindStyle(string key)
        {
            object value;
            // View-level resources are checked first, so a local entry overrides an application
            // entry with the same key.
            if (Resources != null && Resources.TryGetValue(key, out value))
                return value as Style;
            if (Application.Current != null && Application.Current.Resources != null
                && Application.Current.Resources.TryGetValue(key, out value))
                return value as Style;
            return null;
        }
    }
}
