/*
 * Shows one stocktake's details. The view-model constructor binds the page to the view model, then
 * hooks Appearing so that every time the page appears it reloads the stocktake's lines, converts
 * each to a display item, and replaces the line collection the list binds to.
 */
using Altelor.App.BusinessLogic;
using Altelor.App.Common;
using Altelor.App.ViewModel;
using Altelor.Core.DataTransferObjects.App;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Altelor.App.Views.Stocktakes
{
    public partial class StocktakeDetailView : ContentPage
    {
        public StocktakeDetailView()
        {
            InitializeComponent();
        }

        public StocktakeDetailView(StocktakeDetailViewModel stocktakeViewModel) : this()
        {
            Stocktake stocktake = stocktakeViewModel.Stocktake;

            BindingContext = stocktakeViewModel;

            // Reloading on every Appearing, not once here, means returning to the page lists the
            // lines as they are now; each conversion is awaited in turn, so the list keeps the
            // loaded order.
            Appearing += async (sender, e) =>
            {
                List<StocktakeLineDisplay> stocktakeLineDisplays = new List<StocktakeLineDisplay>();
                List<StocktakeLine> stocktakeLines = await StocktakeHelper.GetStocktakeLinesAsync(stocktakeViewModel.Stocktake);
                foreach (StocktakeLine stocktakeLine in stocktakeLines)
                    stocktakeLineDisplays.Add(await stocktakeLine.ToDisplay());

                // A new collection replaces the old one, so the list sees the lines only after all
                // are converted; with no lines it shows empty.
                stocktakeViewModel.StocktakeLines = new ObservableCollection<StocktakeLineDisplay>(stocktakeLineDisplays);
            };

            PopulateToolbarItems(this);
        }

        /// <summary>
        /// Returns null if the binding context is not a StocktakeDetailViewModel.
        /// </summary>
        private StocktakeDetailViewModel ViewModel { get { return BindingContext as StocktakeDetailViewModel; } }

        public void PopulateToolbarItems(Page page)
        {
            IList<ToolbarItem> toolbarItems = page.ToolbarItems;
        }

        #region Details
        private void UpdateDetails()
        {
            // The list sits inside a ScrollView, so its height is set from ViewHelper.GetHeight
            // rather than left to the layout.
            stocktakeLineListView.HeightRequest = (double)ViewHelper.GetHeight<StocktakeLineDisplay>(stocktakeLineListView);
            ViewModel.OnPropertyChanged(string.Empty);
        }
        #endregion
    }
}
