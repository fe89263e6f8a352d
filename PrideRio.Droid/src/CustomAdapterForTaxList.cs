/*
 * Fills the tax rows of AddAppointmentActivity from a list of Tax records, keeping one
 * ViewHolderForTax per inflated row in the view's Tag.
 */
using Android.Widget;
using Android.Views;
using PrideRio.Core.Data.Models;
using System.Collections.Generic;
namespace PrideRio.Droid
{
	public class CustomAdapterForTaxList : BaseAdapter<Tax>
	{
		public LayoutInflater inflater;
		public AddAppointmentActivity context;
		public List<Tax> TaxList;

		public CustomAdapterForTaxList(AddAppointmentActivity context, List<Tax> TaxList)
		{
			this.context = context;
			this.TaxList = TaxList;
			inflater = (LayoutInflater)context.GetSystemService(global::Android.Content.Context.LayoutInflaterService);
		}

		public override Tax this[int index]
		{
			get { return TaxList[index]; }
		}

		public override long GetItemId(int position)
		{
			return position;
		}

		public override int Count
		{
			get { return TaxList.Count; }
		}

		public Tax getItem(int position)
		{
			return TaxList[position];
		}

		public override View GetView(int position, View convertView, ViewGroup parent)
		{
			View view = convertView;
			ViewHolderForTax holder = null;
			if (view == null)
			{
				holder = new ViewHolderForTax();
				view = context.LayoutInflater.Inflate(Resource.Layout.taxlist, null, true);
				holder.TaxName = view.FindViewById(Resource.Id.TaxName) as TextView;
				holder.TaxValue = view.FindViewById(Resource.Id.TaxValue) as TextView;
				holder.TaxSymbol = view.FindViewById(Resource.Id.TaxSymbol) as TextView;

				view.Tag = holder;
			}
			else
			{
				holder = (ViewHolderForTax)view.Tag;
			}

			var tax = this[position];

			// A nonzero percentage is added to the name, so Name "Tax" with Percentage 5 reads
			// "Tax (5%)". At 0, only the name shows.
			if (tax.Percentage != 0)
			{
				holder.TaxName.Text = tax.Name + " (" + tax.Percentage + "%)";
			}
			else
			{
				holder.TaxName.Text = tax.Name;
			}
			// The symbol and amount are written only while a service is selected. The amount
			// always has two decimals, so 12.5 shows as "12.50" whatever the percentage. The
			// symbol is blank when MainApp.CurrencySymbol is null or empty.
			if (context.Vm.SelectedService != null)
			{
				if (!string.IsNullOrEmpty(MainApp.CurrencySymbol))
				{
					holder.TaxSymbol.Text = MainApp.CurrencySymbol;
					if (tax.Percentage == 0)
					{
						holder.TaxValue.Text = string.Format("{0:0.00}", tax.Amount);
					}
					else
					{
						holder.TaxValue.Text = string.Format("{0:0.00}", tax.Amount);
					}
				}
				else
				{
					holder.TaxSymbol.Text = "";
					if (tax.Percentage == 0)
					{
						holder.TaxValue.Text = string.Format("{0:0.00}", tax.Amount);
					}
					else
					{
						holder.TaxValue.Text = string.Format("{0:0.00}", tax.Amount);
					}
				}
			}
			return view;
		}
	}

	/// <summary>
	/// Derives from Java.Lang.Object so it can be stored in View.Tag.
	/// </summary>
	class ViewHolderForTax : Java.Lang.Object
	{
		public TextView TaxName;
		public TextView TaxValue;
		public TextView TaxSymbol;

	}
}
