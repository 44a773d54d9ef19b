/*
 * Builds the card detail layout in code. It creates a hidden main stack holding a grid of basic
 * fields, a section with contact and address lists, and a grid of further details. Both grids bind
 * their context to SelectedCard, so every field path resolves against that object. Small static
 * helpers look up named styles from the application resources, place captions in column 0 and
 * values or switches in column 1, and turn labels into tappable links.
 */
using Altelor.App.Common;
using System;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Altelor.App.Views.Cards
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class CardDetailView : ScrollView, IDetailView
    {
        /// <summary>
        /// Text colour given to every label passed to MakeLink.
        /// </summary>
        private static readonly Color LinkColor = Color.FromRgb(74, 113, 181);

        private StackLayout MainStackLayout;
        private Grid GrdDetails;
        private Label LblAddress;
        private Label NoPersonData;
        private ListView ContactList;
        private Label NoAddressData;
        private ListView AddressList;
        private Grid GrdAdditionalDetails;
        /// <summary>
        /// These four labels are created with no binding, so their text is only what code assigns
        /// through these fields.
        /// </summary>
        private Label LastSaleInvoiceLabel;
        private Label RankLabel;
        private Label TotalLabel;
        private Label OverdueLabel;

        /// <summary>
        /// Must run before anything reads the fields it assigns. MainStackLayout starts hidden, so
        /// nothing shows until its IsVisible is set. The contact and address lists get no items
        /// source here, and LoadItemTemplates runs only after both lists exist.
        /// </summary>
        private void InitializeComponent()
        {
            Style = FindStyle("DetailPageStyle");

            MainStackLayout = new StackLayout { IsVisible = false };

            GrdDetails = new Grid { Style = FindStyle("DataGridStyle") };
            GrdDetails.SetBinding(BindingContextProperty, "SelectedCard");
            AddRows(GrdDetails, 7);
            AddColumns(GrdDetails);

            var title = new Label { Style = FindStyle("ItemTitleStyle") };
            title.SetBinding(Label.TextProperty, "Name");
            GrdDetails.Children.Add(title, 0, 2, 0, 1);

            AddCaption(GrdDetails, 1, "Card ID");
            AddValue(GrdDetails, 1, "CardID");
            AddCaption(GrdDetails, 2, "Card Type");
            AddValue(GrdDetails, 2, "CardType.Code");
            AddCaption(GrdDetails, 3, "Status");
            AddValue(GrdDetails, 3, "Status");
            AddCaption(GrdDetails, 4, "Phone");
            MakeLink(AddValue(GrdDetails, 4, "Phone"), PhoneLabel_Clicked);
            AddCaption(GrdDetails, 5, "Email");
            MakeLink(AddValue(GrdDetails, 5, "Email"), EmailLabel_Clicked);
            AddCaption(GrdDetails, 6, "Address");
            LblAddress = AddValue(GrdDetails, 6, "Address.DisplayName");
            MakeLink(LblAddress, TapAddressGesture_Tapped);
            MainStackLayout.Children.Add(GrdDetails);

            var otherDetails = new StackLayout { Style = FindStyle("OtherDetailsStyle") };

            otherDetails.Children.Add(CreateSubtitle("Contacts"));
            NoPersonData = CreateNoDataLabel();
            otherDetails.Children.Add(NoPersonData);
            ContactList = new ListView { Style = FindStyle("SubListStyle") };
            ContactList.ItemTapped += ContactList_ItemTapped;
            otherDetails.Children.Add(ContactList);

            otherDetails.Children.Add(CreateSubtitle("Addresses"));
            NoAddressData = CreateNoDataLabel();
            otherDetails.Children.Add(NoAddressData);
            AddressList = new ListView { Style = FindStyle("SubListStyle") };
            AddressList.ItemTapped += AddressList_ItemTapped;
            otherDetails.Children.Add(AddressList);
            LoadItemTemplates();

            MainStackLayout.Children.Add(otherDetails);

            GrdAdditionalDetails = new Grid { Style = FindStyle("DataGridStyle") };
            GrdAdditionalDetails.SetBinding(BindingContextProperty, "SelectedCard");
            AddRows(GrdAdditionalDetails, 11);
            AddColumns(GrdAdditionalDetails);

            GrdAdditionalDetails.Children.Add(CreateSubtitle("Details"), 0, 2, 0, 1);

            AddCaption(GrdAdditionalDetails, 1, "Is Customer");
            AddSwitch(GrdAdditionalDetails, 1, "IsCustomer");
            AddCaption(GrdAdditionalDetails, 2, "Is Supplier");
            AddSwitch(GrdAdditionalDetails, 2, "IsSupplier");
            AddCaption(GrdAdditionalDetails, 3, "Is Manufacturer");
            AddSwitch(GrdAdditionalDetails, 3, "IsManufacturer");
            AddCaption(GrdAdditionalDetails, 4, "Price Level");
            AddValue(GrdAdditionalDetails, 4, "PriceLevelCode");
            AddCaption(GrdAdditionalDetails, 5, "Payment Term");
            AddValue(GrdAdditionalDetails, 5, "CustomerPaymentTermID");
            AddCaption(GrdAdditionalDetails, 6, "Invoice Mode");
            AddValue(GrdAdditionalDetails, 6, "InvoiceMode");
            AddCaption(GrdAdditionalDetails, 7, "Last Invoice");
            LastSaleInvoiceLabel = AddValue(GrdAdditionalDetails, 7, null);
            AddCaption(GrdAdditionalDetails, 8, "Rank");
            RankLabel = AddValue(GrdAdditionalDetails, 8, null);
            AddCaption(GrdAdditionalDetails, 9, "Total Balance");
            TotalLabel = AddValue(GrdAdditionalDetails, 9, null);
            AddCaption(GrdAdditionalDetails, 10, "Overdue");
            OverdueLabel = AddValue(GrdAdditionalDetails, 10, null);
            MainStackLayout.Children.Add(GrdAdditionalDetails);

            Content = MainStackLayout;
        }

        private static Style FindStyle(string key)
        {
            // Application.Current must exist before this view is built, and every key looked up
            // here must be in its resources, or lookup fails at construction.
            return (Style)Application.Current.Resources[key];
        }

        private static void AddRows(Grid grid, int count)
        {
            // Every row is auto-sized, and count must exceed the highest row index used: 7 for
            // title plus six fields, 11 for subtitle plus ten fields.
            for (int row = 0; row < count; row++)
            {
                grid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
            }
        }

        private static void AddColumns(Grid grid)
        {
            // Star widths split the space 40:60, so on a 300-unit grid captions get 120 and values
            // 180.
            grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(40, GridUnitType.Star) });
            grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(60, GridUnitType.Star) });
        }

        /// <summary>
        /// Captions always go in column 0 of the given row.
        /// </summary>
        private static Label AddCaption(Grid grid, int row, string text)
        {
            var label = new Label { Style = FindStyle("LabelStyle"), Text = text };
            grid.Children.Add(label, 0, row);
            return label;
        }

        /// <summary>
        /// Returns the label so the caller can keep it in a field or make it a link.
        /// </summary>
        private static Label AddValue(Grid grid, int row, string path)
        {
            var label = new Label { Style = FindStyle("DataStyle") };
            // A null path leaves the label unbound, so its text must be set in code through the
            // field that holds it.
            if (path != null)
            {
                label.SetBinding(Label.TextProperty, path);
            }
            grid.Children.Add(label, 1, row);
            return label;
        }

        private static void AddSwitch(Grid grid, int row, string path)
        {
            // Disabled so the switch only displays the bound flag and the user cannot toggle it.
            var toggle = new Switch { HorizontalOptions = LayoutOptions.Start, IsEnabled = false };
            toggle.SetBinding(Switch.IsToggledProperty, path);
            grid.Children.Add(toggle, 1, row);
        }

        /// <summary>
        /// Each call adds one more tap recognizer, so calling it twice on the same label would run
        /// the handler twice per tap.
        /// </summary>
        private static void MakeLink(Label label, EventHandler tapped)
        {
            label.TextColor = LinkColor;
            var tap = new TapGestureRecognizer();
            tap.Tapped += tapped;
            label.GestureRecognizers.Add(tap);
        }

        /// <summary>
        /// Stacks the subtitle text above an underline box in one wrapper.
        /// </summary>
        private static StackLayout CreateSubtitle(string text)
        {
            var wrapper = new StackLayout { Style = FindStyle("SubTitleWrapperStyle") };
            wrapper.Children.Add(new Label { Style = FindStyle("SubtitleStyle"), Text = text });
            wrapper.Children.Add(new BoxView { Style = FindStyle("SubTitleUnderlineStyle") });
            return wrapper;
        }

        /// <summary>
        /// Starts hidden and appears only when code sets its IsVisible.
        /// </summary>
        private static Label CreateNoDataLabel()
        {
            return new Label
            {
                Style = FindStyle("SubListMessageStyle"),
                Text = "No data to display",
                IsVisible = false
            };
        }
    }
}
