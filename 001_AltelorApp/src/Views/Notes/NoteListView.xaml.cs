/*
 * Shows the notes for one product as a Xamarin.Forms layout. The constructor stores the product
 * and this view's navigation in a NoteViewModel used as binding context. A tapped Note is passed
 * on through OnSelected, and SearchList reloads the list through the view model.
 */
using System;
using System.Threading.Tasks;
using Altelor.App.Common;
using Altelor.App.ViewModel;
using Altelor.Core.DataTransferObjects;
using Altelor.Core.DataTransferObjects.App;
using Altelor.Core.Functions;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Altelor.App.Views.Notes
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class NoteListView : StackLayout, IListView
    {
        /// <summary>
        /// Raised with the tapped Note wrapped as object data, forwarding the sender from the tap
        /// handler.
        /// </summary>
        public event EventHandler<DataEventArgs<object>> OnSelected;
        public NoteListView(Product product)
        {
            InitializeComponent();

            // ViewModel depends on this context staying a NoteViewModel.
            this.BindingContext = new NoteViewModel()
            {
                CurrentNavigation = this.Navigation,
                SelectedProduct = product,
            };
        }

        #region Properties
        public Page Page { get; set; }
        public string PageTitle => "Notes";
        public View View { get => this; }
        public bool Initialized { get; set; }

        /// <summary>
        /// The as-cast returns null if the binding context is replaced by another type, and
        /// SearchList would then throw.
        /// </summary>
        private NoteViewModel ViewModel => BindingContext as NoteViewModel;

        object IListView.BindingContext => this.BindingContext;
        #endregion

        #region Overrides
        public async Task OnAppearing()
        {
        }
        #endregion

        #region Events
        public void OnItemSelected(object sender, ItemTappedEventArgs args)
        {
            // Tapped items that are not a Note raise no event.
            if (args.Item is Note note)
            {
                this.OnSelected?.Invoke(sender, new DataEventArgs<object>(note));
            }
        }
        #endregion

        #region Methods
        public void PopulateToolbarItems(Page page)
        {
        }

        public void RaiseSelectedItemChangedEvent()
        {
        }

        /// <summary>
        /// Awaits the view model's load command, so the call finishes only when the reload
        /// finishes.
        /// </summary>
        public async Task SearchList(string searchText, IKey key)
        {
            await this.ViewModel.ExecuteLoadItemsCommand();
        }
        #endregion
    }
}
