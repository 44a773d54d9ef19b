/*
 * Builds the product detail view in code: a hidden main stack holding a details grid, then the
 * sites, suppliers and sell prices lists, each headed by a subtitle and message labels, then a
 * status and details grid. Both grids rebind to SelectedProduct, so their captions are fixed text
 * while value labels and switches follow the product. The list and label fields are kept so other
 * members can fill the lists and toggle the messages.
 */
using Altelor.App.Common;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Altelor.App.Views.Products
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ProductDetailView : ScrollView, IDetailView
    {
        /// <summary>
        /// Assigned only inside InitializeComponent, so each stays null until it has run.
        /// </summary>
        private StackLayout StkMainDetails;
        private Grid GrdDetails;
        private Label NoSiteData;
        /// <summary>
        /// Separate from NoSiteData, so the sites section can show either an empty list message or
        /// a load failure message.
        /// </summary>
        private Label ErrorLoadingProductSitesLabel;
        private ListView ProductSitesList;
        private Label NoSupplierData;
        private ListView ListProductSupplier;
        private Label NoPriceLevelData;
        private ListView ProductPriceLevelListView;
        private Grid GrdAdditionalDetails;
        private Label LblLastOrdered;
        private Label LblLastReceived;
        private Label LblLastShipped;

        /// <summary>
        /// Children are added in display order; StkMainDetails starts hidden, so none of this shows
        /// until it is made visible.
        /// </summary>
        private void InitializeComponent()
        {
            Style = GetStyle("DetailPageStyle");

            StkMainDetails = new StackLayout { IsVisible = false };

            GrdDetails = CreateDataGrid(4);
            var nameLabel = new Label { Style = GetStyle("ItemTitleStyle") };
            nameLabel.SetBinding(Label.TextProperty, "Name");
            Grid.SetRow(nameLabel, 0);
            Grid.SetColumnSpan(nameLabel, 2);
            GrdDetails.Children.Add(nameLabel);
            AddCaption(GrdDetails, 1, "Product ID");
            AddValue(GrdDetails, 1, "ProductID");
            AddCaption(GrdDetails, 2, "Category");
            AddValue(GrdDetails, 2, "CategoryName");
            AddCaption(GrdDetails, 3, "Status");
            AddValue(GrdDetails, 3, "Status");
            StkMainDetails.Children.Add(GrdDetails);

            var otherDetails = new StackLayout { Style = GetStyle("OtherDetailsStyle") };

            otherDetails.Children.Add(CreateSubTitle("Sites"));
            NoSiteData = CreateMessageLabel("No data to display");
            otherDetails.Children.Add(NoSiteData);
            ErrorLoadingProductSitesLabel = CreateMessageLabel("Unable to load QOH");
            otherDetails.Children.Add(ErrorLoadingProductSitesLabel);
            ProductSitesList = new ListView { Style = GetStyle("SubListStyle"), RowHeight = 80 };
            ProductSitesList.ItemSelected += ProductSitesList_ItemSelected;
            ProductSitesList.ItemTapped += OnProductSiteItemSelected;
            ProductSitesList.ItemTemplate = CreateProductSiteTemplate();
            otherDetails.Children.Add(ProductSitesList);

            otherDetails.Children.Add(CreateSubTitle("Suppliers"));
            NoSupplierData = CreateMessageLabel("No data to display");
            otherDetails.Children.Add(NoSupplierData);
            ListProductSupplier = new ListView();
            ListProductSupplier.ItemTapped += OnProductSupplierItemSelected;
            ListProductSupplier.Style = GetStyle("SubListStyle");
            ListProductSupplier.ItemTemplate = CreateProductSupplierTemplate();
            otherDetails.Children.Add(ListProductSupplier);

            otherDetails.Children.Add(CreateSubTitle("Sell Prices"));
            NoPriceLevelData = CreateMessageLabel("No data to display");
            otherDetails.Children.Add(NoPriceLevelData);
            ProductPriceLevelListView = new ListView();
            ProductPriceLevelListView.ItemTapped += OnPriceLevelItemSelected;
            ProductPriceLevelListView.Style = GetStyle("SubListStyle");
            ProductPriceLevelListView.ItemTemplate = CreatePriceLevelTemplate();
            otherDetails.Children.Add(ProductPriceLevelListView);

            StkMainDetails.Children.Add(otherDetails);

            GrdAdditionalDetails = CreateDataGrid(13);
            var statusTitle = CreateSubTitle("Status");
            Grid.SetRow(statusTitle, 0);
            Grid.SetColumnSpan(statusTitle, 2);
            Grid.SetColumn(statusTitle, 0);
            GrdAdditionalDetails.Children.Add(statusTitle);
            AddCaption(GrdAdditionalDetails, 1, "Last Ordered");
            LblLastOrdered = AddValue(GrdAdditionalDetails, 1, null);
            AddCaption(GrdAdditionalDetails, 2, "Last Received");
            LblLastReceived = AddValue(GrdAdditionalDetails, 2, null);
            AddCaption(GrdAdditionalDetails, 3, "Last Shipped");
            LblLastShipped = AddValue(GrdAdditionalDetails, 3, null);

            var detailsTitle = CreateSubTitle("Details");
            Grid.SetRow(detailsTitle, 4);
            Grid.SetColumnSpan(detailsTitle, 2);
            Grid.SetColumn(detailsTitle, 0);
            GrdAdditionalDetails.Children.Add(detailsTitle);
            AddCaption(GrdAdditionalDetails, 5, "Primary Supplier");
            AddValue(GrdAdditionalDetails, 5, "PrimarySupplierID");
            AddCaption(GrdAdditionalDetails, 6, "Model");
            AddValue(GrdAdditionalDetails, 6, "Model");
            AddCaption(GrdAdditionalDetails, 7, "Tax Code Buy");
            AddValue(GrdAdditionalDetails, 7, "TaxCodeBuy");
            AddCaption(GrdAdditionalDetails, 8, "Tax Code Sell");
            AddValue(GrdAdditionalDetails, 8, "TaxCodeSell");
            AddCaption(GrdAdditionalDetails, 9, "Def Sell Unit");
            AddValue(GrdAdditionalDetails, 9, "DefaultSellUnit.Code");
            AddCaption(GrdAdditionalDetails, 10, "Disp. On Web");
            AddSwitch(GrdAdditionalDetails, 10, "DisplayOnWebsite");
            AddCaption(GrdAdditionalDetails, 11, "Catalogue Product");
            AddSwitch(GrdAdditionalDetails, 11, "CatalogueProduct");
            AddCaption(GrdAdditionalDetails, 12, "Allow Sell Discounts");
            AddSwitch(GrdAdditionalDetails, 12, "AllowSellDiscounts");
            StkMainDetails.Children.Add(GrdAdditionalDetails);

            Content = StkMainDetails;
        }

        private static Style GetStyle(string key)
        {
            // Throws if the key is absent from the application resources, or casts null if it is
            // present with no value.
            return (Style)Application.Current.Resources[key];
        }

        /// <summary>
        /// Adds rowCount Auto rows; callers pass one more than the highest row index they use, e.g.
        /// 4 for rows 0 to 3 and 13 for rows 0 to 12.
        /// </summary>
        private static Grid CreateDataGrid(int rowCount)
        {
            var grid = new Grid();
            // Rebinds the grid's context to the page context's SelectedProduct, so child paths
            // like "Name" or "DefaultSellUnit.Code" resolve against the product, not the page view
            // model.
            grid.SetBinding(BindingContextProperty, "SelectedProduct");
            grid.Style = GetStyle("DataGridStyle");
            for (int row = 0; row < rowCount; row++)
            {
                grid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
            }
            // Star widths split the row 40:60 between caption and value, e.g. 400 units wide gives
            // 160 and 240.
            grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(40, GridUnitType.Star) });
            grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(60, GridUnitType.Star) });
            return grid;
        }

        /// <summary>
        /// Captions are plain text in column 0 and take no binding.
        /// </summary>
        private static void AddCaption(Grid grid, int row, string text)
        {
            var label = new Label { Style = GetStyle("LabelStyle"), Text = text };
            Grid.SetRow(label, row);
            Grid.SetColumn(label, 0);
            grid.Children.Add(label);
        }

        /// <summary>
        /// Values go in column 1, the 60 share; the label is returned so the caller can keep it.
        /// </summary>
        private static Label AddValue(Grid grid, int row, string path)
        {
            var label = new Label { Style = GetStyle("DataStyle") };
            // A null path leaves the label unbound so the caller can set its text directly, as
            // done for the last ordered, received and shipped dates.
            if (path != null)
            {
                label.SetBinding(Label.TextProperty, path);
            }
            Grid.SetRow(label, row);
            Grid.SetColumn(label, 1);
            grid.Children.Add(label);
            return label;
        }

        private static void AddSwitch(Grid grid, int row, string path)
        {
            var toggle = new Switch { HorizontalOptions = LayoutOptions.Start };
            toggle.SetBinding(Switch.IsToggledProperty, path);
            // Disabled after binding so the flags display read-only; the switch still reflects the
            // bound value but the user cannot toggle it.
            toggle.IsEnabled = false;
            Grid.SetRow(toggle, row);
            Grid.SetColumn(toggle, 1);
            grid.Children.Add(toggle);
        }

        /// <summary>
        /// A subtitle is a label over an underline BoxView inside a styled wrapper; in a grid the
        /// caller sets the wrapper's row and span.
        /// </summary>
        private static StackLayout CreateSubTitle(string text)
        {
            var wrapper = new StackLayout { Style = GetStyle("SubTitleWrapperStyle") };
            wrapper.Children.Add(new Label { Style = GetStyle("SubtitleStyle"), Text = text });
            wrapper.Children.Add(new BoxView { Style = GetStyle("SubTitleUnderlineStyle") });
            return wrapper;
        }

        private static Label CreateMessageLabel(string text)
        {
            // Hidden by default; shown only when its list has nothing to display.
            return new Label { Style = GetStyle("SubListMessageStyle"), Text = text, IsVisible = false };
        }
    }
}
