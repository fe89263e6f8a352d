/*
 * Binds a list of Tax records to list rows, filters them by name, and wires each row's delete
 * button to a confirm dialog that deletes the tax on a background thread. The adapter keeps two
 * lists: List holds the rows shown, and FilterList holds the full set that GetFilter searches.
 * Both start as the same list instance. GetFilter replaces List with a new filtered list, and a
 * successful delete removes the tax from both lists and refreshes. Row views are reused through a
 * ViewHolderForTaxes kept in each view's Tag. When the host is AddTaxesActivity, rows hide the
 * value and the delete button.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Android.Content;
using Android.Graphics;
using Android.OS;
using Android.Views;
using Android.Widget;
using PrideRio.Core.Data.Models;
using Java.Lang;
using static Android.Widget.AdapterView;
using Float = System.Single;

namespace PrideRio.Droid
{
    public class CustomAdapterForTaxesList : BaseAdapter<Tax>
    {
        public LayoutInflater inflater;
        public Android.App.Activity context;
        /// <summary>
        /// Rows currently shown. The indexer, Count and getItem all read this list, so after
        /// GetFilter a position indexes into the filtered result, not the full set.
        /// </summary>
        public List<Tax> List;
        /// <summary>
        /// Full set searched by GetFilter. It is the same instance as List until GetFilter first
        /// assigns List a new list.
        /// </summary>
        public List<Tax> FilterList;
        public CustomAdapterForTaxesList(Android.App.Activity context, List<Tax> List)
        {
            this.context = context;
            this.List = List;
            this.FilterList = List;
            inflater = (LayoutInflater)context.GetSystemService(Context.LayoutInflaterService);
        }

        public override Tax this[int index]
        {
            get
            {
                return List[index];
            }
        }

        public override long GetItemId(int position)
        {
            return position;
        }

        public override int Count
        {
            get
            {
                return List.Count;
            }
        }

        public Tax getItem(int position)
        {
            return List[position];
        }

        public void GetFilter(string searchText)
        {
            // Case-insensitive substring match on Name: a search of "vat" keeps both "VAT 5" and
            // "Extra vat". An empty search keeps every item, because every string contains the
            // empty string. A null Name or a null searchText throws here.
            List = FilterList.Where(p => p.Name.ToLower().Contains(searchText.ToLower())).ToList();
            NotifyDataSetChanged();
        }

        public override View GetView(int position, View convertView, ViewGroup parent)
        {
            View _view = convertView;
            ViewHolderForTaxes holder = null;
            // No view to reuse, so the row layout is inflated and its three children are looked up
            // once. They are cached in a holder on the view's Tag so later reuse skips
            // FindViewById.
            if (_view == null)
            {
                holder = new ViewHolderForTaxes();
                _view = context.LayoutInflater.Inflate(PrideRio.Droid.Resource.Layout.lyt_tax_cell_design, null, true);
                holder.TaxName = _view.FindViewById(Resource.Id.txt_taxname) as TextView;
                holder.TaxValue = _view.FindViewById(Resource.Id.txt_taxvalue) as TextView;
                holder.DeleteButton = _view.FindViewById(Resource.Id.btn_delete) as Button;
                holder.DeleteButton.Typeface = Typeface.CreateFromAsset(Android.App.Application.Context.Assets, "fonts/icomoon.ttf");
                _view.Tag = holder;
            }
            else
            {
                holder = (ViewHolderForTaxes)_view.Tag;
            }
            Tax list = this[position];
            holder.TaxName.Text = list.Name;
            // In the add-taxes screen rows are for picking only. Invisible keeps the space of the
            // hidden views, so the row layout is the same in both screens.
            if(context is AddTaxesActivity)
            {
                holder.TaxValue.Visibility = ViewStates.Invisible;
                holder.DeleteButton.Visibility = ViewStates.Invisible;
            }
            else
            {
                holder.TaxValue.Visibility = ViewStates.Visible;
                holder.DeleteButton.Visibility = ViewStates.Visible;
                // Any host other than AddTaxesActivity is cast to TaxesListActivtiy, and a host of
                // another type makes this cast throw. A new listener is set on every bind, so a
                // reused view acts on the tax it now shows.
                holder.DeleteButton.SetOnClickListener(new TaxDeleteButtonClick((TaxesListActivtiy)context, list));
            }
           
            // The value text is set even when the view is hidden.
            holder.TaxValue.Text = list.Percentage+"%";
           
            return _view;
        }
       
    }
    /// <summary>
    /// Click listener tied to one row's tax. It extends Java.Lang.Object so it can be passed to the
    /// Java SetOnClickListener.
    /// </summary>
    class TaxDeleteButtonClick : Java.Lang.Object, View.IOnClickListener
    {
        TaxesListActivtiy activtiy;
        Tax tax;
        public TaxDeleteButtonClick(TaxesListActivtiy activtiy, Tax tax)
        {
            this.activtiy = activtiy;
            this.tax = tax;
        }
        public void OnClick(View v)
        {
           ShowMessageDialogForDelete();
           
        }
        public void ShowMessageDialogForDelete()
        {
            Android.App.Dialog dialog = new Android.App.Dialog(activtiy, Resource.Style.Theme_Dialog_Translucent);
            dialog.SetContentView(Resource.Layout.layout_error_dialog);
            dialog.SetCancelable(false);
            dialog.Window.SetLayout(ViewGroup.LayoutParams.WrapContent, ViewGroup.LayoutParams.WrapContent);
            // Show is skipped while the activity is finishing, and any exception it throws is
            // swallowed. The buttons are wired in either case.
            if (!activtiy.IsFinishing)
            {
                try
                {
                    dialog.Show();
                }
                catch { }
            }
            TextView Message_Box = (TextView)dialog.FindViewById(Resource.Id.txt_dialog);
            Message_Box.Text = "Are you sure you want to delete?";
            // The btn_yes view runs the delete.
            Button No_Button = (Button)dialog.FindViewById(Resource.Id.btn_yes);
            No_Button.Click += (a, b) =>
            {
                activtiy.LoadingLayout.Visibility = Android.Views.ViewStates.Visible;
                // The delete call runs off the UI thread. Every view change inside it goes back
                // through RunOnUiThread.
                new System.Threading.Thread(new System.Threading.ThreadStart(delegate
                {
                    try
                    {
                        activtiy.Vm.Delete(tax.TaxId);
                        activtiy.RunOnUiThread(() => {
                            activtiy.LoadingLayout.Visibility = Android.Views.ViewStates.Gone;
                            // When the call fails with a null IntResult, no alert is shown.
                            if ((activtiy.Vm.IntResult != null) && (activtiy.Vm.IntResult.IsSuccess))
                            {
                                // The tax is removed from both lists, so the row disappears now
                                // and stays gone after the next GetFilter.
                                activtiy.CustomAdapter.List.Remove(tax);
                                activtiy.CustomAdapter.FilterList.Remove(tax);
                                activtiy.CustomAdapter.NotifyDataSetChanged();

                            }
                            else if (activtiy.Vm.IntResult != null)
                            {
                                JsonConvertionHelper.ShowAlertDialog(activtiy, "Alert", activtiy.Vm.IntResult.Message);
                            }
                        });
                    }
                    catch
                    {
                        // On an exception only the loader is hidden, and no message is shown.
                        activtiy.RunOnUiThread(() => {
                            activtiy.LoadingLayout.Visibility = Android.Views.ViewStates.Gone;
                        });
                    }
                })).Start();
                // The dialog closes at once while the delete keeps running on its thread.
                dialog.Hide();
                dialog.Dismiss();
            };

            Button Yes_Button = (Button)dialog.FindViewById(Resource.Id.btn_no);
            Yes_Button.Click += (a, b) =>
            {
                dialog.Hide();
                dialog.Dismiss();
            };
        }
    }
    /// <summary>
    /// Caches a row's child views. It is stored in the row's Tag, which takes a Java.Lang.Object.
    /// </summary>
    class ViewHolderForTaxes : Java.Lang.Object
    {
        public TextView TaxName;
        public TextView TaxValue;
        public Button DeleteButton;
    }
}
