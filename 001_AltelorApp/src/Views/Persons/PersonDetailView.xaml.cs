/*
 * Shows one contact read-only. UpdateBindings sets the view model that the XAML grid reads
 * SelectedPerson from, and the tap handlers pass that person's numbers or address to the device
 * dialer or mail composer.
 */
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Xamarin.Essentials;
using Altelor.App.ViewModel;

namespace Altelor.App.Views.Persons
{
    public partial class PersonDetailView : ContentPage
    {
        public PersonDetailView()
        {
            InitializeComponent();



        }

        PersonDetailViewModel ViewModel
        {
            // Null until UpdateBindings sets a PersonDetailViewModel.
            get { return BindingContext as PersonDetailViewModel; }
        }

        public void UpdateBindings(PersonDetailViewModel personViewModel)
        {
            BindingContext = personViewModel;
        }


        void PhoneLabel_Clicked(object sender, EventArgs e)
        {
            try
            {
                // A blank number or a device without a dialer throws, and the empty catch turns
                // the tap into a no-op.
                PhoneDialer.Open(ViewModel.SelectedPerson.Phone);
            }
            catch { }
        }

        void MobileLabel_Clicked(object sender, EventArgs e)
        {
            try
            {
                PhoneDialer.Open(ViewModel.SelectedPerson.Mobile);
            }
            catch { }
        }

        async void EmailLabel_Clicked(object sender, EventArgs e)
        {
            try
            {
                // Opens the mail app with only the recipient filled in.
                await Email.ComposeAsync(new EmailMessage
                {
                    To = { ViewModel.SelectedPerson.EmailAddress }
                });
            }
            catch { }
        }
    }
}
