/*
 * Edits one service call activity held in the view model that UpdateBindings places in
 * BindingContext. UpdateBindings loads the activity's type, shows or hides the description and
 * parts sections, fills the time entries and rebuilds one child detail view per stored part.
 * Button and focus-loss handlers write each change straight back through the async database
 * connection. The start and end buttons also try to record a location, stamp the current UTC time,
 * queue an update transaction and run the queue. Handlers read ViewModel from BindingContext and
 * skip their work while it is null, so UpdateBindings has to run first.
 */
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Altelor.App.BusinessLogic;
using Altelor.App.Common;
using Altelor.App.Enumerations;
using Altelor.App.ViewModel;
using Altelor.Core.DataTransferObjects.App;
using Altelor.Core.Functions;
using System;
using System.Linq;
using System.Threading.Tasks;
using Acr.UserDialogs;
using Altelor.App.Views.StandardNotes;

namespace Altelor.App.Views.ServiceCalls
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class ServiceCallActivityEditView : ScrollView
	{
		/// <summary>
		/// When true, UpdateBindings leaves the repaired description and parts sections as the XAML
		/// sets them, whatever the activity's type code.
		/// </summary>
		bool allowPartsNotesToAllActivities;
		public ServiceCallActivityEditView(Page page, IDetailView parentView, bool allowPartsNotesToAllActivities_)
		{
			InitializeComponent();
			Page = page;
			ParentView = parentView;
			this.allowPartsNotesToAllActivities = allowPartsNotesToAllActivities_;
		}

		public Page Page { get; set; }
		public IDetailView ParentView { get; set; }

		public string Title => "Service Order Activity";
		public View View => this;
		/// <summary>
		/// Null until UpdateBindings sets BindingContext, or whenever BindingContext holds another
		/// type.
		/// </summary>
		public ServiceCallActivityEditViewModel ViewModel => BindingContext as ServiceCallActivityEditViewModel;
		/// <summary>
		/// A matched product sets ProductOid, otherwise the raw barcode is stored instead.
		/// ViewModel.ServiceCallActivity is read without a null check, so a missing activity throws
		/// into the catch and is shown as an error message.
		/// </summary>
		public async Task AddServiceOrderActivityPart(Core.DataTransferObjects.App.Product product, string barcode, decimal quantity)
		{
			try
			{
				var conn = DatabaseHelper.GetAsyncConnection();
				// Add part 
				var part = new ServiceCallActivityPart();
				if (product != null)
				{
					part.ProductOid = product.Oid;
				}
				else
				{
					part.Barcode = barcode;
				}
				part.ServiceCallActivity = ViewModel.ServiceCallActivity.Oid;
				part.UnitQuantityUsed = quantity;
				await conn.InsertAsync(part);
				// Creat child view
				var viewModel = new ServiceCallActivityPartDetailViewModel() { SelectedObject = part };
				var serviceCallActivityPartDetailView = new ServiceCallActivityPartDetailView(Page);
				await serviceCallActivityPartDetailView.UpdateBindings(viewModel);
				ServiceOrderActivityPartListView.Children.Add(serviceCallActivityPartDetailView);
				// The new part view is scrolled into sight only when the parent view is a
				// ScrollView; otherwise it is only appended.
				if (ParentView is ScrollView scrollView)
				{
					await scrollView.ScrollToAsync(serviceCallActivityPartDetailView, ScrollToPosition.End, true);
				}
			}
			catch (Exception error)
			{
				AltelorMaster.ShowErrorMessage(error);
			}
		}
		public async void DefaultEndTimeButtonn_Clicked(object sender, EventArgs args)
		{
			try
			{
				// Any loading dialog already open is closed before the new one is shown.
				UserDialogs.Instance.HideLoading();
				UserDialogs.Instance.ShowLoading("Updating...", AltelorApplication.DefaultMaskType);
				var serviceCallActivity = ViewModel?.ServiceCallActivity;
				if (serviceCallActivity is not null)
				{
					// A failed location lookup, such as denied permission or a timeout, is
					// swallowed so the end time is still recorded without coordinates.
					try
					{
						var location = await Geolocation.GetLocationAsync(new GeolocationRequest(GeolocationAccuracy.Medium));
						if (location != null)
						{
							serviceCallActivity.EndLatitude = location.Latitude;
							serviceCallActivity.EndLongitude = location.Longitude;
						}
					}
					catch
					{
						// Nothing to do here
					}
					// Date keeps the local calendar day while EndTime is stored in UTC and turned
					// back to local for display; at UTC+2, 13:05 UTC shows as 15:05.
					serviceCallActivity.Date = DateTime.Now.Date;
					serviceCallActivity.EndTime = DateTime.UtcNow;
					await DatabaseHelper.GetAsyncConnection().UpdateAsync(serviceCallActivity);
					EndTimeEntry.Text = serviceCallActivity.EndTime.ToLocalTime().ToString("HH:mm");
					// Queue transation in backgound
					await TransactionQueueHelper.Enqueue(TransactionQueueItemType.UpdateServiceActivity, serviceCallActivity.Oid, string.Empty);
					await TransactionQueueHelper.ExecuteQueueAsync();
				}
			}
			catch (Exception e)
			{
				// The dialog is closed before the error is shown; the finally block closes it
				// again.
				UserDialogs.Instance.HideLoading();
				AltelorMaster.ShowErrorMessage(e);
			}
			finally
			{
				UserDialogs.Instance.HideLoading();
			}
		}
		/// <summary>
		/// Same steps as the end-time button, but they fill the start coordinates, StartTime and
		/// StartTimeEntry.
		/// </summary>
		public async void DefaultStartTimeButtonn_Clicked(object sender, EventArgs args)
		{
			try
			{
				UserDialogs.Instance.HideLoading();
				UserDialogs.Instance.ShowLoading("Updating...", AltelorApplication.DefaultMaskType);
				var serviceCallActivity = ViewModel?.ServiceCallActivity;
				if (serviceCallActivity is not null)
				{
					try
					{
						var location = await Geolocation.GetLocationAsync(new GeolocationRequest(GeolocationAccuracy.Medium));
						if (location != null)
						{
							serviceCallActivity.StartLatitude = location.Latitude;
							serviceCallActivity.StartLongitude = location.Longitude;
						}
					}
					catch
					{
						// Nothing to do here
					}
					serviceCallActivity.Date = DateTime.Now.Date;
					serviceCallActivity.StartTime = DateTime.UtcNow;
					await DatabaseHelper.GetAsyncConnection().UpdateAsync(serviceCallActivity);
					StartTimeEntry.Text = serviceCallActivity.StartTime.ToLocalTime().ToString("HH:mm");
					// Queue transation in backgound
					await TransactionQueueHelper.Enqueue(TransactionQueueItemType.UpdateServiceActivity, serviceCallActivity.Oid, string.Empty);
					await TransactionQueueHelper.ExecuteQueueAsync();
				}
			}
			catch (Exception e)
			{
				UserDialogs.Instance.HideLoading();
				AltelorMaster.ShowErrorMessage(e);
			}
			finally
			{
				UserDialogs.Instance.HideLoading();
			}
		}

		/// <summary>
		/// Matches a child detail view to the part by Oid. Returns null when the part is null or no
		/// child matches.
		/// </summary>
		public ServiceCallActivityPartDetailView GetView(ServiceCallActivityPart part)
		{
			ServiceCallActivityPartDetailView result = null;
			if (part != null)
			{
				result = ServiceOrderActivityPartListView.Children.OfType<ServiceCallActivityPartDetailView>().FirstOrDefault(l => l.ViewModel?.SelectedServiceCallActivityPart != null && l.ViewModel.SelectedServiceCallActivityPart.Oid == part.Oid);
			}
			return result;
		}
		/// <summary>
		/// Opens the standard note lookup. A chosen note replaces RepairedDescription and the
		/// editor text, is saved, and the lookup is popped. A null selection leaves the lookup
		/// open.
		/// </summary>
		public async void StandardNoteButton_Clicked(object sender, EventArgs args)
		{
			try
			{
				var standardNoteLookupView = new StandardNoteLookupView();
				standardNoteLookupView.OnSelected += async (sender, args) =>
				{
					// Check result
					var selectedStandardNote = args.Data;
					if (selectedStandardNote != null)
					{
						if (ViewModel?.ServiceCallActivity != null)
						{
							var conn = DatabaseHelper.GetAsyncConnection();
							ViewModel.ServiceCallActivity.RepairedDescription = selectedStandardNote.Note;
							RepairedDescriptionEditor.Text = selectedStandardNote.Note;
							await conn.UpdateAsync(ViewModel.ServiceCallActivity);
						}
						// The lookup is popped even when no activity is bound to receive the note.
						await Navigation.PopAsync();
					}
				};
				await Navigation.PushAsync(standardNoteLookupView);
			}
			catch (Exception error)
			{
				AltelorMaster.ShowErrorMessage(error);
			}
		}
		public async Task UpdateBindings(ServiceCallActivityEditViewModel serviceOrderActivityViewModel)
		{
			var conn = DatabaseHelper.GetAsyncConnection();
			var serviceOrderActivity = serviceOrderActivityViewModel.ServiceCallActivity;
			if (serviceOrderActivity is not null)
			{
				// Type
				var type = await DatabaseHelper.GetObjectByKey<Core.DataTransferObjects.App.SystemReference>(conn, serviceOrderActivity.TypeOid);
				serviceOrderActivity.Type = type;
				// A missing type leaves visibility unchanged. Code "LBR" shows both sections, and
				// any other code hides them.
				if (type != null && !allowPartsNotesToAllActivities)
				{
					RepairedDescriptionStackLayout.IsVisible = type.Code == "LBR";
					PartsStackLayout.IsVisible = type.Code == "LBR";
				}
			}
			// BindingContext is set after Type is assigned, so the bindings see the loaded type.
			BindingContext = serviceOrderActivityViewModel;
			// Times
			if (serviceOrderActivity != null)
			{
				// DateTime.MinValue marks a time never recorded, and the entry is left blank.
				StartTimeEntry.Text = serviceOrderActivity.StartTime == DateTime.MinValue ? null : serviceOrderActivity.StartTime.ToLocalTime().ToString("HH:mm");
				EndTimeEntry.Text = serviceOrderActivity.EndTime == DateTime.MinValue ? null : serviceOrderActivity.EndTime.ToLocalTime().ToString("HH:mm");
				// Parts
				var serviceCallActivityPartList = await ServiceCallActivityPartHelper.GetServiceCallActivityPartsAsync(serviceOrderActivity);
				// When nothing comes back and the activity has a ServiceCall, the identical query
				// is run once more before the list is built.
				if (serviceCallActivityPartList.Count == 0 && serviceOrderActivity.ServiceCall != null)
				{
					serviceCallActivityPartList = await ServiceCallActivityPartHelper.GetServiceCallActivityPartsAsync(serviceOrderActivity);
				}
				// Existing part views are cleared first, so calling UpdateBindings again does not
				// duplicate them.
				ServiceOrderActivityPartListView.Children.Clear();
				foreach (var part in serviceCallActivityPartList)
				{
					var serviceCallActivityPartDetailView = new ServiceCallActivityPartDetailView(Page);
					var viewModel = new ServiceCallActivityPartDetailViewModel() { SelectedObject = part };
					await serviceCallActivityPartDetailView.UpdateBindings(viewModel);
					ServiceOrderActivityPartListView.Children.Add(serviceCallActivityPartDetailView);
				}
			}
		}

		private async void AddServiceOrderActivityPartButton_Clicked(object sender, EventArgs e)
		{
			// A manual add has no product, an empty barcode and a quantity of 1.
			await AddServiceOrderActivityPart(null, String.Empty, Decimal.One);
		}
		private async void CommentEntry_Unfocused(object sender, FocusEventArgs e)
		{
			try
			{
				if (ViewModel?.ServiceCallActivity != null)
				{
					var serviceOrderActivity = ViewModel.ServiceCallActivity;
					var conn = DatabaseHelper.GetAsyncConnection();
					// If the sender is not an Entry, the activity is saved with its comment
					// unchanged.
					if (sender is Entry entry)
					{
						serviceOrderActivity.Comment = entry.Text;
					}
					await conn.UpdateAsync(serviceOrderActivity);
				}
			}
			catch (Exception error)
			{
				AltelorMaster.ShowErrorMessage(error);
			}
		}
		private async void DeleteServiceOrderActivityButton_Clicked(object sender, EventArgs e)
		{
			try
			{
				// Only "Yes" continues; "No" leaves the activity and view untouched.
				var result = await Page.DisplayAlert("Warning", $"You are going to delete this activity, are your sure you want to continue?", "Yes", "No");
				if (result == true)
				{
					var serviceOrderActivity = ViewModel?.ServiceCallActivity;
					if (serviceOrderActivity is not null)
					{
						var conn = DatabaseHelper.GetAsyncConnection();
						await conn.DeleteAsync(serviceOrderActivity);
						// After the row is deleted, this view removes itself only when its parent
						// is a StackLayout; otherwise it stays on screen.
						if (Parent is StackLayout layout)
						{
							layout.Children.Remove(this);
						}
					}
				}
			}
			catch (Exception error)
			{
				AltelorMaster.ShowErrorMessage(error);
			}
		}
		private async void EndTimeEntry_Unfocused(object sender, FocusEventArgs e)
		{
			try
			{
				if (ViewModel?.ServiceCallActivity != null)
				{
					var serviceOrderActivity = ViewModel.ServiceCallActivity;
					var conn = DatabaseHelper.GetAsyncConnection();
					// The typed text is normalised by ViewHelper.FormatTimeString before parsing,
					// and the entry shows the normalised form.
					EndTimeEntry.Text = ViewHelper.FormatTimeString(EndTimeEntry.Text);
					// Today's local date and the current UTC offset are joined to the time, so
					// with an offset of +02:00, 14:30 is stored as 12:30 UTC.
					var timestring = $"{DateTime.Now:yyyy-MM-dd} {EndTimeEntry.Text} {DateTime.Now:zzz}";
					if (DateTime.TryParse(timestring, out var dateTime))
					{
						serviceOrderActivity.EndTime = dateTime.ToUniversalTime();
						await conn.UpdateAsync(serviceOrderActivity);
					}
					else
					{
						// On a parse failure the stored EndTime is kept. Unlike the button, this
						// path never touches Date or queues a transaction.
						await Page.DisplayAlert("Warning", "End time has incorrect format", "OK");
					}
				}
			}
			catch (Exception error)
			{
				AltelorMaster.ShowErrorMessage(error);
			}
		}
		private async void RepairedDescriptionEditor_Unfocused(object sender, FocusEventArgs e)
		{
			try
			{
				if (ViewModel?.ServiceCallActivity != null)
				{
					var serviceOrderActivity = ViewModel.ServiceCallActivity;
					var conn = DatabaseHelper.GetAsyncConnection();
					// If the sender is not an Editor, the activity is saved with its description
					// unchanged.
					if (sender is Editor editor)
					{
						serviceOrderActivity.RepairedDescription = editor.Text;
					}
					await conn.UpdateAsync(serviceOrderActivity);
				}
			}
			catch (Exception error)
			{
				AltelorMaster.ShowErrorMessage(error);
			}
		}
		/// <summary>
		/// Same parsing and saving as the end-time entry, applied to StartTime and StartTimeEntry.
		/// </summary>
		private async void StartTimeEntry_Unfocused(object sender, FocusEventArgs e)
		{
			try
			{
				if (ViewModel?.ServiceCallActivity != null)
				{
					var serviceOrderActivity = ViewModel.ServiceCallActivity;
					var conn = DatabaseHelper.GetAsyncConnection();
					StartTimeEntry.Text = ViewHelper.FormatTimeString(StartTimeEntry.Text);
					var timestring = $"{DateTime.Now:yyyy-MM-dd} {StartTimeEntry.Text} {DateTime.Now:zzz}";
					if (DateTime.TryParse(timestring, out var dateTime))
					{
						serviceOrderActivity.StartTime = dateTime.ToUniversalTime();
						await conn.UpdateAsync(serviceOrderActivity);
					}
					else
					{
						await Page.DisplayAlert("Warning", "Start time has incorrect format", "OK");
					}
				}
			}
			catch (Exception error)
			{
				AltelorMaster.ShowErrorMessage(error);
			}
		}
	}
}
