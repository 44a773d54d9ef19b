/*
 * Builds the contact and address list rows in code. Each row is a two-label cell whose texts bind
 * to two properties of the row's item, with styles found by resource key.
 */
using Altelor.App.Common;
using Xamarin.Forms;

namespace Altelor.App.Views.Cards
{
	public partial class CardDetailView : ScrollView, IDetailView
	{
		/// <summary>
		/// Item templates of the contact and address lists.
		/// </summary>
		private void LoadItemTemplates()
		{
			// The DataTemplate calls this factory each time the list needs a cell, so cells are
			// never shared between rows.
			ContactList.ItemTemplate = new DataTemplate(CreateContactCell);
			AddressList.ItemTemplate = new DataTemplate(CreateAddressCell);
		}

		private object CreateContactCell()
		{
			return CreateSubListCell("Name", "JobDescription");
		}

		private object CreateAddressCell()
		{
			return CreateSubListCell("AddressDisplayName", "AddressFlags");
		}

		private ViewCell CreateSubListCell(string line1Path, string line2Path)
		{
			var stack = new StackLayout { Style = FindStyle("SubListCellStyle") };

			var line1 = new Label();
			line1.SetBinding(Label.TextProperty, line1Path);
			line1.Style = FindStyle("SubListLine1Style");
			stack.Children.Add(line1);

			var line2 = new Label();
			line2.SetBinding(Label.TextProperty, line2Path);
			line2.Style = FindStyle("SubListLine2Style");
			stack.Children.Add(line2);

			return new ViewCell { View = stack };
		}
	}
}
