/*
 * Shows one service call meter count in a scrolling view and saves the count the user types.
 * UpdateBindings sets the view model as binding context and fills the entry, leaving it blank for
 * zero. When the entry loses focus, the text is parsed as a decimal, stored on the view model's
 * ServiceCallMeterCount and saved through ServiceCallMeterCountHelper; non-blank text that does
 * not parse raises a warning through the host Page.
 */
using Altelor.App.BusinessLogic;
using Altelor.App.ViewModel;
using Altelor.Core.DataTransferObjects.App;
using System;
using System.Threading.Tasks;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Altelor.App.Views.ServiceCalls
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ServiceCallMeterCountDetailView : ScrollView
    {
        /// <summary>
        /// The host page is kept because alerts are shown through it; a ScrollView has no
        /// DisplayAlert of its own.
        /// </summary>
        public ServiceCallMeterCountDetailView(Page page)
        {
            InitializeComponent();
            Page = page;
        }
        public Page Page { get; set; }
        public string Title => "Service Call Meter Count";
        public View View => this;

        ServiceCallMeterCountDetailViewModel ViewModel => BindingContext as ServiceCallMeterCountDetailViewModel;

        public void UpdateBindings(ServiceCallMeterCountDetailViewModel serviceCallMeterCountDetailViewModel)
        {
            BindingContext = serviceCallMeterCountDetailViewModel;
            ServiceCallMeterCount serviceCallMeterCount = serviceCallMeterCountDetailViewModel.ServiceCallMeterCount;
            NewCountEntry.Text = serviceCallMeterCount.NewCount.ToString();
            // A zero count is shown as an empty entry, so the user types into a blank field
            // instead of over "0".
            if (serviceCallMeterCount.NewCount == 0M)
            {
                NewCountEntry.Text = string.Empty;
            }
        }

        public async Task UpdateBindings(BaseViewModel viewModel)
        {
            UpdateBindings(viewModel as ServiceCallMeterCountDetailViewModel);
        }

        private async void NewCountEntry_Unfocused(object sender, FocusEventArgs e)
        {
            try
            {
                if (ViewModel?.ServiceCallMeterCount != null)
                {
                    ServiceCallMeterCount serviceCallMeterCount = ViewModel.ServiceCallMeterCount;
                    // Blank text fails to parse and is neither saved nor warned about, so clearing
                    // the field keeps the stored count.
                    if (decimal.TryParse(NewCountEntry.Text, out decimal newCount))
                    {
                        serviceCallMeterCount.NewCount = newCount;
                        await ServiceCallMeterCountHelper.InsertOrReplaceAsync(serviceCallMeterCount);
                    }
                    else
                    {
                        if (!string.IsNullOrWhiteSpace(NewCountEntry.Text))
                        {
                            await Page.DisplayAlert("Warning", "New count entered is not a valid number.", "OK");
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Failures from saving or from the alert are reported here, because an async void
                // handler has no caller to pass them to.
                AltelorMaster.ShowErrorMessage(ex);
            }
        }
    }
}
