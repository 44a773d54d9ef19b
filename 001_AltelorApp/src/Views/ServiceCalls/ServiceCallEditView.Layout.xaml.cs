/*
 * Builds the service call edit screen in code: a hidden vertical stack that holds a header grid,
 * an activities header with its add button, containers for the activity and meter count rows, a
 * signature section, a finalise button and a details grid. The header, signed-by and details grids
 * bind to the view model's ServiceCall, so their label paths are relative to it. Each style comes
 * from FindStyle, which looks in this view's resources before the application's. When the binding
 * context changes, the view model's title is set from the call's transaction type.
 */
using Altelor.App.Common;
using Altelor.App.Convertor;
using Altelor.App.ViewModel;
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Altelor.App.Views.ServiceCalls
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ServiceCallEditView : ScrollView, IDetailView, ICapturedSignatureHandler, IBarCodeHandler
    {
        /// <summary>
        /// Colours the tappable data labels and fills the Finalise Call button.
        /// </summary>
        static readonly Color LinkColor = Color.FromRgb(74, 113, 181);

        Xamarin.Forms.StackLayout StackLayout;
        Label ServiceOrderTransactionNumberLabel;
        Button AddServiceOrderActivityButton;
        Xamarin.Forms.StackLayout ServiceOrderActivityListView;
        Xamarin.Forms.StackLayout MeterCountListView;
        Image SignatureImage;
        Grid SignedByGrid;
        Entry SignedByEntry;
        Button FinaliseServiceCallButton;

        /// <summary>
        /// Resources must be set before any FindStyle call, and the converter must be created first
        /// because the FM Audit ID and Contract rows hide themselves through it when their value is
        /// null or whitespace.
        /// </summary>
        void InitializeComponent()
        {
            var notNullOrWhiteSpace = new IsNotNullOrWhiteSpaceConverter();
            Resources = new ResourceDictionary();
            Resources.Add("IsNotNullOrWhiteSpaceConverter", notNullOrWhiteSpace);
            Style = FindStyle("DetailPageStyle");

            StackLayout = new Xamarin.Forms.StackLayout { Orientation = StackOrientation.Vertical, IsVisible = false };

            // Header details
            var headerGrid = new Grid();
            headerGrid.SetBinding(BindingContextProperty, "ServiceCall");
            for (int row = 0; row < 14; row++)
                headerGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
            headerGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(35, GridUnitType.Star) });
            headerGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(65, GridUnitType.Star) });

            ServiceOrderTransactionNumberLabel = new Label { FontSize = 20, LineBreakMode = LineBreakMode.CharacterWrap };
            Grid.SetRow(ServiceOrderTransactionNumberLabel, 0);
            Grid.SetColumnSpan(ServiceOrderTransactionNumberLabel, 2);
            headerGrid.Children.Add(ServiceOrderTransactionNumberLabel);

            AddCaption(headerGrid, 1, "Date");
            AddData(headerGrid, 1, "Date", "{0:d}");
            AddCaption(headerGrid, 2, "Assigned To");
            AddData(headerGrid, 2, "AssignedTo.FullName");
            AddCaption(headerGrid, 3, "Customer");
            AddData(headerGrid, 3, "Customer.Name");
            AddCaption(headerGrid, 4, "Contact");
            AddData(headerGrid, 4, "ContactName");
            AddCaption(headerGrid, 5, "Address");
            AddLink(headerGrid, 5, "CustomerAddressDisplay", ShowAddressButton_Clicked);
            AddCaption(headerGrid, 6, "Phone");
            AddLink(headerGrid, 6, "CustomerPhone", PhoneLabel_Clicked);
            AddCaption(headerGrid, 7, "Machine");
            AddData(headerGrid, 7, "Machine.MachineID");
            AddCaption(headerGrid, 8, "Product");
            AddData(headerGrid, 8, "Product.ProductID");
            AddCaption(headerGrid, 9, "Fault Desc");
            AddData(headerGrid, 9, "FaultDescription");
            AddCaption(headerGrid, 10, "FM Audit ID")
                .SetBinding(VisualElement.IsVisibleProperty, "FmAuditId", converter: notNullOrWhiteSpace);
            AddData(headerGrid, 10, "FmAuditId")
                .SetBinding(VisualElement.IsVisibleProperty, "FmAuditId", converter: notNullOrWhiteSpace);
            AddCaption(headerGrid, 11, "Contract")
                .SetBinding(VisualElement.IsVisibleProperty, "ContractName", converter: notNullOrWhiteSpace);
            AddData(headerGrid, 11, "ContractName")
                .SetBinding(VisualElement.IsVisibleProperty, "ContractName", converter: notNullOrWhiteSpace);
            StackLayout.Children.Add(headerGrid);

            // Activities
            var activitiesGrid = new Grid();
            activitiesGrid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(39) });
            activitiesGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(35, GridUnitType.Star) });
            activitiesGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(65, GridUnitType.Star) });
            activitiesGrid.Children.Add(new Label { Style = FindStyle("SubtitleStyle"), Text = "Activities" });
            AddServiceOrderActivityButton = new Button
            {
                Text = " Add Activity ",
                Style = FindStyle("StandardButtonStyle"),
                HorizontalOptions = LayoutOptions.End
            };
            Grid.SetRow(AddServiceOrderActivityButton, 0);
            Grid.SetColumn(AddServiceOrderActivityButton, 1);
            AddServiceOrderActivityButton.Clicked += AddServiceOrderActivityButton_Clicked;
            activitiesGrid.Children.Add(AddServiceOrderActivityButton);
            var activitiesHeader = new Xamarin.Forms.StackLayout { Style = FindStyle("SubTitleWrapperStyle") };
            activitiesHeader.Children.Add(activitiesGrid);
            StackLayout.Children.Add(activitiesHeader);

            ServiceOrderActivityListView = new Xamarin.Forms.StackLayout { Padding = new Thickness(0, -12, 0, 0) };
            StackLayout.Children.Add(ServiceOrderActivityListView);

            // Meter counts
            StackLayout.Children.Add(CreateSubTitle("Meter Counts"));
            MeterCountListView = new Xamarin.Forms.StackLayout();
            StackLayout.Children.Add(MeterCountListView);

            // Signature
            var signatureGrid = new Grid();
            signatureGrid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(39) });
            signatureGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(60, GridUnitType.Star) });
            signatureGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(40, GridUnitType.Star) });
            signatureGrid.Children.Add(new Label { Style = FindStyle("SubtitleStyle"), Text = "Signature" });
            var signNowButton = new Button { Text = "Sign Now", Style = FindStyle("SubButtonStyle") };
            Grid.SetColumn(signNowButton, 1);
            signNowButton.Clicked += SignNowButtonClicked;
            signatureGrid.Children.Add(signNowButton);
            var signatureHeader = new Xamarin.Forms.StackLayout { Style = FindStyle("SubTitleWrapperStyle") };
            signatureHeader.Children.Add(signatureGrid);
            signatureHeader.Children.Add(new BoxView { Style = FindStyle("SubTitleUnderlineStyle") });
            StackLayout.Children.Add(signatureHeader);

            SignatureImage = new Image();
            StackLayout.Children.Add(SignatureImage);

            SignedByGrid = new Grid();
            SignedByGrid.SetBinding(BindingContextProperty, "ServiceCall");
            SignedByGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(40, GridUnitType.Star) });
            SignedByGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(60, GridUnitType.Star) });
            var signedByLabel = new Label { Style = FindStyle("EntryLabelStyle"), Text = "Signed by" };
            Grid.SetRow(signedByLabel, 0);
            Grid.SetColumn(signedByLabel, 0);
            SignedByGrid.Children.Add(signedByLabel);
            SignedByEntry = new Entry();
            Grid.SetRow(SignedByEntry, 0);
            Grid.SetColumn(SignedByEntry, 1);
            SignedByEntry.SetBinding(Entry.TextProperty, "SignedBy");
            SignedByEntry.Unfocused += SignedByEntry_Unfocused;
            SignedByGrid.Children.Add(SignedByEntry);
            StackLayout.Children.Add(SignedByGrid);

            var finaliseWrapper = new Xamarin.Forms.StackLayout { Padding = new Thickness(0, 12, 0, 0) };
            FinaliseServiceCallButton = new Button
            {
                Text = "Finalise Call",
                BackgroundColor = LinkColor,
                TextColor = Color.White
            };
            FinaliseServiceCallButton.Clicked += FinaliseServiceCallButton_Clicked;
            finaliseWrapper.Children.Add(FinaliseServiceCallButton);
            StackLayout.Children.Add(finaliseWrapper);

            // Details
            StackLayout.Children.Add(CreateSubTitle("Details"));
            var detailsGrid = new Grid();
            detailsGrid.SetBinding(BindingContextProperty, "ServiceCall");
            for (int row = 0; row < 5; row++)
                detailsGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
            detailsGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(40, GridUnitType.Star) });
            detailsGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(60, GridUnitType.Star) });
            AddCaption(detailsGrid, 0, "Machine Name");
            AddData(detailsGrid, 0, "Machine.Name");
            AddCaption(detailsGrid, 1, "Product Name");
            AddData(detailsGrid, 1, "Product.Name");
            AddCaption(detailsGrid, 2, "Serial Number");
            AddData(detailsGrid, 2, "SerialNumber");
            AddCaption(detailsGrid, 3, "Status");
            AddData(detailsGrid, 3, "Status");
            AddCaption(detailsGrid, 4, "Email");
            AddLink(detailsGrid, 4, "EmailAddress", EmailLabel_Clicked);
            StackLayout.Children.Add(detailsGrid);

            Content = StackLayout;
        }

        Style FindStyle(string key)
        {
            // Styles defined on this view win over the application-wide ones; a key found in
            // neither place makes the application lookup fail.
            if (Resources != null && Resources.TryGetValue(key, out var value))
                return (Style)value;
            return (Style)Application.Current.Resources[key];
        }

        Xamarin.Forms.StackLayout CreateSubTitle(string text)
        {
            var wrapper = new Xamarin.Forms.StackLayout { Style = FindStyle("SubTitleWrapperStyle") };
            wrapper.Children.Add(new Label { Style = FindStyle("SubtitleStyle"), Text = text });
            wrapper.Children.Add(new BoxView { Style = FindStyle("SubTitleUnderlineStyle") });
            return wrapper;
        }

        Label AddCaption(Grid grid, int row, string text)
        {
            var label = new Label { Style = FindStyle("LabelStyle"), Text = text };
            Grid.SetRow(label, row);
            Grid.SetColumn(label, 0);
            grid.Children.Add(label);
            return label;
        }

        /// <summary>
        /// The path resolves against the grid's binding context; for example "{0:d}" shows only the
        /// short date part of Date.
        /// </summary>
        Label AddData(Grid grid, int row, string path, string stringFormat = null)
        {
            var label = new Label { Style = FindStyle("DataStyle") };
            Grid.SetRow(label, row);
            Grid.SetColumn(label, 1);
            label.SetBinding(Label.TextProperty, path, stringFormat: stringFormat);
            grid.Children.Add(label);
            return label;
        }

        /// <summary>
        /// A link is a data label with the link colour and a tap handler.
        /// </summary>
        Label AddLink(Grid grid, int row, string path, EventHandler tapped)
        {
            var label = AddData(grid, row, path);
            label.TextColor = LinkColor;
            var tap = new TapGestureRecognizer();
            // Several links can share one handler, as each label gets its own recognizer.
            tap.Tapped += tapped;
            label.GestureRecognizers.Add(tap);
            return label;
        }

        protected override void OnBindingContextChanged()
        {
            base.OnBindingContextChanged();

            // The binding context is assumed to be a ServiceCallEditViewModel with a non-null
            // ServiceCall; any other context fails the cast or the property access.
            var fitemViewModel = (ServiceCallEditViewModel)BindingContext;

            // Cleared first, so the title is always reset even when the switch picks the same
            // text.
            fitemViewModel.Title = "";

            // Only "RE" is shown as a return; "SC" and every other transaction type are titled as
            // a service call.
            switch (fitemViewModel.ServiceCall.TransactionType)
            {
                case "SC":
                    fitemViewModel.Title = "Service Call";
                    break;
                case "RE":
                    fitemViewModel.Title = "Return";
                    break;
                default:
                    fitemViewModel.Title = "Service Call";
                    break;
            }
        }
    }
}
