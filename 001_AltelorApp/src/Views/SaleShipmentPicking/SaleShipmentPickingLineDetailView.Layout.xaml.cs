/*
 * Builds the line-picking page in code: a grid bound to SaleShipmentLine with product details, a
 * location row with a skip button, quantity columns with a manual entry, action buttons, unit
 * details and an image, plus a remaining-lines list inside a scroll view.
 */
using Xamarin.Forms;
using Altelor.App.Convertor;
using Altelor.App.Behaviors;
using Altelor.App.Common;

namespace Altelor.App.Views.SaleShipmentPicking
{
    public partial class SaleShipmentPickingLineDetailView : ContentPage, IBarCodeHandler
    {
        /// <summary>
        /// ScannedLocationLabel's text, such as "Yes" or "Skipped", decides whether a manual
        /// quantity is accepted.
        /// </summary>
        private Label ScannedLocationLabelLabel, ScannedLocationLabel, EachQuantityScannedLabel, ManualEachQuantityScannedLabel, EachQuantityPickedLabel, NoProductImageLabel;
        private Grid ScannedLocationGrid;
        private Button SkipLocationScanningButton, NextButton, AcceptVarianceButton, RepickButton;
        private Entry ManualQtyScannedTextEntry;
        private Image ProductImage;
        private StackLayout MainStackLayout;
        private ListView OutstandingSaleShipmentLinesListView;
        /// <summary>
        /// Hidden while a barcode scan is processed.
        /// </summary>
        private ScrollView ScrollView;

        /// <summary>
        /// Next, Accept Variance and Repick share row 7, and the image and its fallback share row
        /// 10, so only one of each should be visible at a time.
        /// </summary>
        private void InitializeComponent()
        {
            Style StaticStyle(string key) => (Style)Application.Current.Resources[key];

            Label CreateLabel(string styleKey, int row, int column)
            {
                var label = new Label { Style = StaticStyle(styleKey) };
                Grid.SetRow(label, row);
                Grid.SetColumn(label, column);
                return label;
            }

            Label CreateCaption(string text, int row, int column)
            {
                var label = CreateLabel("LabelStyle", row, column);
                label.Text = text;
                return label;
            }

            Label CreateDataLabel(string styleKey, string path, int row, int column, string stringFormat = null)
            {
                var label = CreateLabel(styleKey, row, column);
                label.SetBinding(Label.TextProperty, new Binding(path, stringFormat: stringFormat));
                return label;
            }

            Label Centered(Label label)
            {
                label.HorizontalOptions = LayoutOptions.Center;
                return label;
            }

            Button CreateActionButton(string text, int row)
            {
                var button = new Button
                {
                    Text = text,
                    BackgroundColor = Color.FromRgb(74, 113, 181),
                    TextColor = Color.White
                };
                Grid.SetRow(button, row);
                Grid.SetColumnSpan(button, 2);
                Grid.SetColumn(button, 0);
                return button;
            }

            Resources = new ResourceDictionary
            {
                { "IsNotNullOrWhiteSpaceConverter", new IsNotNullOrWhiteSpaceConverter() }
            };
            Title = "Sale Shipment Line Picking";

            var lineGrid = new Grid { Style = StaticStyle("DataGridStyle") };
            lineGrid.SetBinding(BindingContextProperty, "SaleShipmentLine");
            for (int i = 0; i < 11; i++)
            {
                lineGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
            }
            lineGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(42, GridUnitType.Star) });
            lineGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(58, GridUnitType.Star) });

            var productNameLabel = CreateDataLabel("ItemTitleStyle", "ProductName", 0, 0);
            Grid.SetColumnSpan(productNameLabel, 2);
            lineGrid.Children.Add(productNameLabel);
            lineGrid.Children.Add(CreateCaption("Trans Num", 1, 0));
            lineGrid.Children.Add(CreateDataLabel("DataStyle", "SaleShipment.TransactionNumber", 1, 1));
            lineGrid.Children.Add(CreateCaption("Product ID", 2, 0));
            lineGrid.Children.Add(CreateDataLabel("DataStyle", "Product.ProductID", 2, 1));
            lineGrid.Children.Add(CreateCaption("Supplier ID", 3, 0));
            lineGrid.Children.Add(CreateDataLabel("DataStyle", "Product.PrimarySupplierProductID", 3, 1));
            lineGrid.Children.Add(CreateCaption("Location", 4, 0));
            lineGrid.Children.Add(CreateDataLabel("DataStyleBold", "Location.Code", 4, 1));

            ScannedLocationLabelLabel = CreateCaption("Picking Location", 5, 0);
            lineGrid.Children.Add(ScannedLocationLabelLabel);

            ScannedLocationGrid = new Grid();
            Grid.SetRow(ScannedLocationGrid, 5);
            Grid.SetColumn(ScannedLocationGrid, 1);
            ScannedLocationGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
            ScannedLocationGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(80, GridUnitType.Star) });
            ScannedLocationGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(20, GridUnitType.Star) });

            ScannedLocationLabel = CreateLabel("DataStyle", 0, 0);
            ScannedLocationLabel.Text = "No";
            ScannedLocationLabel.TextColor = Color.Red;
            ScannedLocationGrid.Children.Add(ScannedLocationLabel);

            SkipLocationScanningButton = new Button { Text = "Skip", Style = StaticStyle("SubButtonStyle") };
            Grid.SetRow(SkipLocationScanningButton, 0);
            Grid.SetColumn(SkipLocationScanningButton, 1);
            SkipLocationScanningButton.Clicked += SkipLocationScanningButton_Clicked;
            ScannedLocationGrid.Children.Add(SkipLocationScanningButton);
            lineGrid.Children.Add(ScannedLocationGrid);

            var quantityGrid = new Grid();
            Grid.SetRow(quantityGrid, 6);
            Grid.SetColumnSpan(quantityGrid, 2);
            Grid.SetColumn(quantityGrid, 0);
            quantityGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
            quantityGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
            for (int i = 0; i < 4; i++)
            {
                quantityGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });
            }

            quantityGrid.Children.Add(Centered(CreateCaption("Expctd", 0, 0)));
            quantityGrid.Children.Add(Centered(CreateDataLabel("DataStyleBold", "EachQuantityShipped", 1, 0, "{0:F0}")));
            quantityGrid.Children.Add(Centered(CreateCaption("Scanned", 0, 1)));
            EachQuantityScannedLabel = Centered(CreateDataLabel("DataStyle", "EachQuantityScanned", 1, 1, "{0:F0}"));
            quantityGrid.Children.Add(EachQuantityScannedLabel);
            quantityGrid.Children.Add(Centered(CreateCaption("Man Scan", 0, 2)));
            ManualEachQuantityScannedLabel = Centered(CreateDataLabel("DataStyle", "ManualEachQuantityScanned", 1, 2, "{0:F0}"));
            quantityGrid.Children.Add(ManualEachQuantityScannedLabel);

            ManualQtyScannedTextEntry = new Entry
            {
                HorizontalOptions = LayoutOptions.Center,
                Placeholder = "Qty",
                Keyboard = Keyboard.Numeric,
                TextColor = Color.Black
            };
            Grid.SetRow(ManualQtyScannedTextEntry, 1);
            Grid.SetColumn(ManualQtyScannedTextEntry, 2);
            ManualQtyScannedTextEntry.Completed += TxtManualQtyScanned_Completed;
            ManualQtyScannedTextEntry.Behaviors.Add(new EntryLengthValidatorBehavior { MaxLength = 5 });
            quantityGrid.Children.Add(ManualQtyScannedTextEntry);

            quantityGrid.Children.Add(Centered(CreateCaption("Picked", 0, 3)));
            EachQuantityPickedLabel = Centered(CreateDataLabel("DataStyle", "EachQuantityPicked", 1, 3, "{0:F0}"));
            quantityGrid.Children.Add(EachQuantityPickedLabel);
            lineGrid.Children.Add(quantityGrid);

            NextButton = CreateActionButton("Next", 7);
            NextButton.Clicked += TxtManualQtyScanned_Completed;
            lineGrid.Children.Add(NextButton);

            AcceptVarianceButton = CreateActionButton("Accept Variance", 7);
            AcceptVarianceButton.IsVisible = false;
            AcceptVarianceButton.Clicked += AcceptVarianceButton_Clicked;
            lineGrid.Children.Add(AcceptVarianceButton);

            RepickButton = CreateActionButton("Repick", 7);
            RepickButton.IsVisible = false;
            RepickButton.Clicked += RepickButton_Clicked;
            lineGrid.Children.Add(RepickButton);

            var unitGrid = new Grid();
            Grid.SetRow(unitGrid, 8);
            Grid.SetColumnSpan(unitGrid, 2);
            Grid.SetColumn(unitGrid, 0);
            for (int i = 0; i < 3; i++)
            {
                unitGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
            }
            unitGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(42, GridUnitType.Star) });
            unitGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(58, GridUnitType.Star) });

            var unitUnderline = new BoxView { Style = StaticStyle("SubTitleUnderlineStyle") };
            Grid.SetRow(unitUnderline, 0);
            Grid.SetColumn(unitUnderline, 0);
            Grid.SetColumnSpan(unitUnderline, 2);
            unitGrid.Children.Add(unitUnderline);
            unitGrid.Children.Add(CreateCaption("Unit", 1, 0));
            unitGrid.Children.Add(CreateDataLabel("DataStyle", "ProductUnit.Code", 1, 1));
            unitGrid.Children.Add(CreateCaption("Unit Qty Expctd", 2, 0));
            unitGrid.Children.Add(CreateDataLabel("DataStyle", "UnitQuantityShipped", 2, 1, "{0:F0}"));
            lineGrid.Children.Add(unitGrid);

            ProductImage = new Image();
            Grid.SetRow(ProductImage, 10);
            Grid.SetColumnSpan(ProductImage, 2);
            Grid.SetColumn(ProductImage, 0);
            ProductImage.SetBinding(Image.SourceProperty, "ProductImage");
            lineGrid.Children.Add(ProductImage);

            NoProductImageLabel = new Label
            {
                FontSize = 16,
                HorizontalTextAlignment = TextAlignment.Center,
                TextColor = Color.FromRgb(134, 134, 134),
                Text = "No Image Available"
            };
            Grid.SetRow(NoProductImageLabel, 10);
            Grid.SetColumnSpan(NoProductImageLabel, 2);
            Grid.SetColumn(NoProductImageLabel, 0);
            lineGrid.Children.Add(NoProductImageLabel);

            MainStackLayout = new StackLayout();
            MainStackLayout.Children.Add(lineGrid);

            var otherDetails = new StackLayout { Style = StaticStyle("OtherDetailsStyle") };
            var subtitleWrapper = new StackLayout { Style = StaticStyle("SubTitleWrapperStyle") };
            subtitleWrapper.Children.Add(new Label { Style = StaticStyle("SubtitleStyle"), Text = "Remaining Lines" });
            subtitleWrapper.Children.Add(new BoxView { Style = StaticStyle("SubTitleUnderlineStyle") });
            otherDetails.Children.Add(subtitleWrapper);

            OutstandingSaleShipmentLinesListView = new ListView { Style = StaticStyle("SubListStyle") };
            OutstandingSaleShipmentLinesListView.ItemTapped += OnSaleShipmentPickingLineItemSelected;

            ScrollView = new ScrollView { Style = StaticStyle("FullPageStyle") };

            OutstandingSaleShipmentLinesListView.ItemTemplate = new DataTemplate(() =>
            {
                var cellLayout = new StackLayout { Style = StaticStyle("SubListCellStyle") };
                cellLayout.Children.Add(CreateDataLabel("SubListLine1Style", "ProductIDWithName", 0, 0));
                cellLayout.Children.Add(CreateDataLabel("SubListLine2Style", "QuantityWithPrice", 0, 0));
                return new ViewCell { View = cellLayout };
            });
            otherDetails.Children.Add(OutstandingSaleShipmentLinesListView);
            MainStackLayout.Children.Add(otherDetails);

            ScrollView.Content = MainStackLayout;
            Content = ScrollView;
        }
    }
}
