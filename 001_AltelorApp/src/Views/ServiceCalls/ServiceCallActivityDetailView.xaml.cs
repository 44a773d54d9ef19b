/*
 * Shows one service call activity and its parts. UpdateBindings first sets the view model as the
 * binding context, then writes the local start and end times into labels and loads the activity's
 * type. Next it reads the activity's parts. If there are none, and the activity has a service call
 * whose product is found, it inserts one part record for each entry in that product's parts list
 * and reads the parts again. Each part becomes a ListViewDisplay row with the product ID as text
 * and the quantity used as detail, and the list's height is then set. The BaseViewModel overload
 * passes its argument on to the typed method.
 */
using Altelor.App.BusinessLogic;
using Altelor.App.Common;
using Altelor.App.ViewModel;
using Altelor.Core.DataTransferObjects.App;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Altelor.App.Views.ServiceCalls
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class ServiceCallActivityDetailView : ScrollView, IDetailView
	{
		public ServiceCallActivityDetailView()
		{
		    InitializeComponent();
		}

	    public Page Owner { get; set; }
        public string Title => "Service Order Activity";
		public View View => this;
        BaseViewModel IDetailView.ViewModel => ViewModel;
		
		/// <summary>
		/// Null when the binding context is not a ServiceCallActivityDetailViewModel.
		/// </summary>
		ServiceCallActivityDetailViewModel ViewModel => BindingContext as ServiceCallActivityDetailViewModel;

        public void PopulateToolbarItems(Page page)
        {
            var toolbarItems = page.ToolbarItems;
        }


        /// <summary>
        /// UpdateBindings
        /// </summary>
        public async Task UpdateBindings(ServiceCallActivityDetailViewModel serviceOrderActivityViewModel)
        {
            // Set first so that the grid's binding to ServiceCallActivity can resolve Date,
            // TravelKms and RepairedDescription.
            BindingContext = serviceOrderActivityViewModel;
            ServiceCallActivity serviceOrderActivity = serviceOrderActivityViewModel.ServiceCallActivity;
            if (serviceOrderActivity != null)
            {
                // Converted to local time and shown as 24-hour hours and minutes, for example
                // 14:05.
                StartTimeEntry.Text = serviceOrderActivity.StartTime.ToLocalTime().ToString("HH:mm");
                EndTimeEntry.Text = serviceOrderActivity.EndTime.ToLocalTime().ToString("HH:mm");

                var dbConnection = DatabaseHelper.GetAsyncConnection();
                // Stores the SystemReference found by TypeOid on the activity object itself.
                serviceOrderActivity.Type = await DatabaseHelper.GetObjectByKey<SystemReference>(dbConnection, serviceOrderActivity.TypeOid);
                TypePicker.Text = serviceOrderActivity.Type?.Value;

                List<ServiceCallActivityPart> serviceOrderActivityParts = await ServiceCallActivityPartHelper.GetServiceCallActivityPartsAsync(serviceOrderActivity);
                // Parts are proposed only when none exist yet; once records are inserted, later
                // calls find them and skip this block.
                if (serviceOrderActivityParts.Count == 0)
                {
                    //No service activity part defined, propose products consumed when creating the service order
                    if (serviceOrderActivity.ServiceCall != null)
                    {
                        Product product = await DatabaseHelper.GetObjectByKey<Product>(dbConnection, serviceOrderActivity.ServiceCall.ProductOid);
                        if (product != null)
                        {
                            List<ProductPart> productParts = await ProductPartHelper.GetProductPartsAsync(product);
                            foreach (var productPart in productParts)
                            {
                                // Each record takes the part's product and the activity's
                                // Oid; UnitQuantityUsed is not set here.
                                await ServiceCallActivityPartHelper.InsertOrReplaceAsync(new ServiceCallActivityPart
                                {
                                    ProductOid = productPart.PartProductOid,
                                    ServiceCallActivity = serviceOrderActivity.Oid
                                });
                            }
                        }

                        // Read again so the list shows the records just inserted.
                        serviceOrderActivityParts = await ServiceCallActivityPartHelper.GetServiceCallActivityPartsAsync(serviceOrderActivity);
                    }
                }

                var displays = new List<ListViewDisplay>();
                foreach (ServiceCallActivityPart serviceOrderActivityPart in serviceOrderActivityParts)
                {
                    Product product = await DatabaseHelper.GetObjectByKey<Product>(dbConnection, serviceOrderActivityPart.ProductOid);
                    // Text falls back to an empty string when no product matches the part's
                    // ProductOid.
                    displays.Add(new ListViewDisplay { Data = serviceOrderActivityPart, Text = product != null ? product.ProductID : string.Empty, Detail = serviceOrderActivityPart.UnitQuantityUsed.ToString() });
                }
                ServiceOrderActivityPartListView.ItemsSource = displays;
                // Height is set only after ItemsSource is assigned, so ViewHelper works with the
                // new rows.
                ServiceOrderActivityPartListView.HeightRequest = ViewHelper.GetHeight<ListViewDisplay>(ServiceOrderActivityPartListView);
            }
        }

	    public async Task UpdateBindings(BaseViewModel viewModel)
	    {
	        // The as-cast passes null when the view model is of another type.
	        await UpdateBindings(viewModel as ServiceCallActivityDetailViewModel);
	    }
    }
}
