/*
 * Binds Location records to list rows and keeps a searchable subset of them. GetFilter rebuilds
 * LocationList from the full list held in FilterList, and Count, the indexer and getItem all read
 * LocationList, so the list view sees only matching entries. GetView fills each row through a
 * LocationViewHolder stored in the view's Tag. It gives each row a SwitchLocation click handler
 * and a DeleteLocation handler on its delete button, both carrying the row's BusinessId.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Android.Content;
using Android.Graphics;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using PrideRio.Core.Data.Models;

namespace PrideRio.Droid
{
	public class CustomAdapterForLocation : BaseAdapter<Location>
	{
		public LayoutInflater inflater;
		public LocationListActivity context;
		public List<Location> LocationList;
		public List<Location> FilterList;
		int resource;
		Typeface roboto = Typeface.CreateFromAsset(Android.App.Application.Context.Assets, "fonts/Roboto-Regular.ttf");


		public CustomAdapterForLocation(LocationListActivity context,int resource, List<Location> LocationList)
		{
			this.context = context;
			this.LocationList = LocationList;
			// Both fields start as the same list object, so until the first GetFilter call an edit
			// made through either one shows in the other.
			FilterList = LocationList;
			inflater = (LayoutInflater)context.GetSystemService(global::Android.Content.Context.LayoutInflaterService);
			this.resource = resource;
		}

		public override Location this[int index]
		{
			get { return LocationList[index]; }
		}

		public override long GetItemId(int position)
		{
			return position;
		}

		public override int Count
		{
			get { return LocationList.Count; }
		}

		public Location getItem(int position)
		{
			return LocationList[position];
		}

		public void GetFilter(string searchText)
		{
			// The match is a case-insensitive substring: "rio" keeps "Pride Rio", and an empty
			// search keeps every location because Contains("") is true. The result is a new list,
			// so FilterList stays whole for the next search.
			LocationList = FilterList.Where(p => p.LocationName.ToLower().Contains(searchText.ToLower())).ToList();
			this.NotifyDataSetChanged();
		}

		public override View GetView(int position, View convertView, ViewGroup parent)
		{
			View view = convertView;
			LocationViewHolder holder = null;

			var Location = this[position];
			// A null convertView means there is no row to reuse, so one is inflated and its child
			// views are looked up once into the holder. A recycled row takes the holder from Tag
			// instead.
			if (view == null)
			{
				view = context.LayoutInflater.Inflate(resource, null, true);
				holder = new LocationViewHolder();
				holder.LocationName = view.FindViewById(Resource.Id.LocationName) as TextView;
				holder.AdminEmail = view.FindViewById(Resource.Id.AdminEmail) as TextView;
				holder.AdminUsername = view.FindViewById(Resource.Id.AdminName) as TextView;
				holder.UserNameTextImage = view.FindViewById(Resource.Id.userNameTextImage) as TextView;
				holder.LogoImage = view.FindViewById(Resource.Id.logoImage) as ImageView;
				holder.SwitchLocationButton = view.FindViewById(Resource.Id.SwitchLocationButton) as Button;
				holder.DeleteButton = view.FindViewById(Resource.Id.deleteButton) as Button;
				holder.DeleteButton.Typeface = Typeface.CreateFromAsset(Android.App.Application.Context.Assets, "fonts/icomoon.ttf");

				view.Tag = holder;
			}
			else
			{
				holder = (LocationViewHolder)view.Tag;
			}

			if (Location != null)
			{
				// With a logo URL, the round logo is shown and the initials view is removed from
				// the layout. Without one, the initials show and the logo is Invisible but still
				// takes its space. An exception from the Picasso call is caught, and the logo is
				// still made visible.
				if (!string.IsNullOrEmpty(this[position].LogoUrl))
				{
					try
					{
						Square.Picasso.Picasso.With(context).Load(this[position].LogoUrl).Transform(new CircleTransform()).Into(holder.LogoImage);
					}
					catch
					{

					}
					holder.LogoImage.Visibility = ViewStates.Visible;
					holder.UserNameTextImage.Visibility = ViewStates.Gone;
				}
				else
				{
					holder.UserNameTextImage.Visibility = ViewStates.Visible;
					holder.LogoImage.Visibility = ViewStates.Invisible;
				}

				if (!string.IsNullOrEmpty(Location.Username))
				{
					holder.UserNameTextImage.Text = FormatHelper.FirstLetterString(Location.Username);
				}

				holder.LocationName.Text = Location.LocationName;
				holder.AdminEmail.Text = Location.Email;
				holder.AdminUsername.Text = Location.Username;
				if(Location.IsActive)
				{
					holder.SwitchLocationButton.Text = "Active";
					holder.SwitchLocationButton.Visibility = ViewStates.Visible;
				}
				else
				{
					holder.SwitchLocationButton.Visibility = ViewStates.Gone;
				}
				// Listeners are replaced on every bind, so a recycled row acts on the BusinessId
				// of the location it now shows.
				holder.DeleteButton.SetOnClickListener(new DeleteLocation(context, Location.BusinessId));
				view.SetOnClickListener(new SwitchLocation(context ,Location.BusinessId));
			}
			return view;
		}







	}

	/// <summary>
	/// OnClick stores the id as the current location key and resets the view model. It then starts
	/// HomeActivity with ClearTask and finishes the list activity.
	/// </summary>
	class SwitchLocation : Java.Lang.Object, View.IOnClickListener
    {
		private LocationListActivity activity;
		int id;

		public SwitchLocation(LocationListActivity activity,int id)
		{
			this.activity = activity;
			this.id = id;
		}
		public void OnClick(View v)
		{
			Core.Helpers.Settings.LocationKEY = id.ToString();
			activity.Vm.ResetLocation();
			Intent intent = new Intent(activity, typeof(HomeActivity));
			intent.AddFlags(ActivityFlags.ClearTask);
			activity.StartActivity(intent);
			activity.Finish();
		}
	}
    class DeleteLocation : Java.Lang.Object, View.IOnClickListener
    {
		private LocationListActivity activity;
		int id;

		public DeleteLocation(LocationListActivity activity, int id)
		{
			this.activity = activity;
			this.id = id;
		}
		public void OnClick(View v)
		{
			// This only opens the confirmation dialog; the delete runs when the user confirms
			// there.
			activity.ShowMessageDialogForDeleteLocation("Delete Location",id);
		}
	}

	/// <summary>
	/// Derives from Java.Lang.Object so it can be stored in View.Tag.
	/// </summary>
	class LocationViewHolder : Java.Lang.Object
	{
		public TextView LocationName;
		public TextView AdminEmail;
		public TextView AdminUsername;
		public TextView UserNameTextImage;
		public ImageView LogoImage;
		public Button SwitchLocationButton;
		public Button DeleteButton;

	}
}
