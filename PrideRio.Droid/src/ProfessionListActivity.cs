using System;
using Android.App;
using Android.Views;
using Android.Widget;
using Android.OS;
using System.Collections.Generic;
using System.Threading;
using PrideRio.Core;
using Android.Content;
using Android.Views.InputMethods;
using Android.Text;
using Android.Content.PM;
using Android.Graphics;

namespace PrideRio.Droid
{
	/// <summary>
	/// This class is the View class of Select Profession module which 
	/// List the predefined profession for the user to select
	/// </summary>
	[Activity(Label = "ProfessionListActivity", Theme = "@android:style/Theme.NoTitleBar")]			
	public class ProfessionListActivity: Activity
	{
		/// <summary>
		/// The Vm object of SelectProfessionViewModel class.
		/// </summary>
		SelectProfessionViewModel Vm;

		/// <summary>
		/// The ProfessionList View objet
		/// </summary>
		ListView ProfessionListView;

		/// <summary>
		/// The Custom Profession Listview Adapter object
		/// </summary>
		CustomAdapterForProfession adapter;

		/// <summary>
		/// The back button.
		/// </summary>
		Button backButton;

		/// <summary>
		/// Thesearch button.
		/// </summary>
		Button SearchButton;
	
		/// <summary>
		/// The loading layout.
		/// </summary>
		RelativeLayout LoadingLayout;

		/// <summary>
		/// The search layout.
		/// </summary>
		LinearLayout SearchLayout;

		/// <summary>
		/// The search text view.
		/// </summary>
		TextView SearchText;

		/// <summary>
		/// font for back arrow.
		/// </summary>
		Typeface font = Typeface.CreateFromAsset(Android.App.Application.Context.Assets, "fonts/icomoon.ttf");

		/// <summary>
		/// On create view method it loads all the profession and 
		/// bind the profession to ProfessionListView and retrieve the Selected 
		/// profession when user click on ProfessionListView
		/// </summary>
		/// <returns>void.</returns>
		/// <param name="savedInstanceState">Bundle data type object.</param>
		protected override void OnCreate(Bundle savedInstanceState)
		{
			// Lays out the screen and then wires its handlers. The list is filled on a worker
			// thread, so the click and search handlers below can fire before it has loaded.
			base.OnCreate(savedInstanceState);
			SetContentView(Resource.Layout.ProfessionList);
			//Initialize all resources used in this class
			this.InitializeComponents();

			// Instance of Internet Connection detector class
			InternetConnectionDetector internetConnectionDetector = new InternetConnectionDetector(this.ApplicationContext);

			// The connectivity check runs only once here. When it fails, no load is started from
			// this screen, so the list stays empty.
			if (internetConnectionDetector.isConnectingToInternet())
			{
				LoadingLayout.Visibility = ViewStates.Visible;
				//Create new Thread for background work for performance issue
				new Thread(new ThreadStart(delegate
					{
						// Any failure in the load is swallowed. The adapter then stays null, the
						// list gets a null adapter, and the loading panel is still hidden.
						try
						{
							// Load the professions
							Vm.GetProfessions();
							//Instantiate CustomAdapterForProfession Object
							adapter = new CustomAdapterForProfession(this, Resource.Layout.CustomDropdownButtonItem, Vm.Profession);
						}
						catch
						{ }
						//execute main ui thread
						RunOnUiThread
						(delegate
							{
								//Hide the loading layout
								LoadingLayout.Visibility = ViewStates.Gone;
								//Set ListAdapter for ProfessionListView
								ProfessionListView.Adapter = adapter;
							}
						);

					})).Start();
			}
			else
			{				
				JsonConvertionHelper.ShowIntrenetConnectionDialog(this, "Unable to Connect\n are you connected to internet?\n\n Please Try Again.");

			}


			//ItemClick event handler for ProfessionListView
			ProfessionListView.ItemClick += ((sender, e) =>
				{
					// The ListView is told its item count through the adapter, which is only set
					// after the load. Before that only the header can be clicked, and this check
					// stops a header click from resolving an item.
					if (Vm.Profession != null && Vm.Profession.Count > 0 && e.Position > 0)
					{
						//retrieve selected Profession object from Adapter
						Profession SelectedProfession = adapter.getItem(e.Position - 1);
						//Instance of InputMethodManager to hide softkeyboard
						InputMethodManager inputManager = (InputMethodManager)GetSystemService(Android.Content.Context.InputMethodService);
						inputManager.HideSoftInputFromWindow(SearchText.WindowToken, HideSoftInputFlags.None);
						//Instance of Intent to navigate the user to next page
						Intent intentObject = new Intent(Android.App.Application.Context, typeof(BusinessProfileActivity));
						//Serialize the Selected profession object and put in intent
						intentObject.PutExtra("object", SerializeObjectOfProfession(SelectedProfession));
						// The profession travels back to the caller as JSON under the key
						// "object". The Intent's target class is not used for the result.
						SetResult(Android.App.Result.Ok, intentObject);
						//Finish the activity
						Finish();
					}
				});

			//Change the SearchIcon according to user input
			SearchText.TextChanged += ((sender, e) =>
				{
					// This fires on every text change, including the clear in the SearchButton
					// handler. So the button is shown again here and then hidden again by that
					// handler right after.
					SearchButton.Visibility = ViewStates.Visible;
					// The adapter is still null while the load is running, so typing before it
					// finishes filters nothing.
					if (Vm.Profession != null && adapter != null)
					{
						//findall the profession starts with the user input
						adapter.GetFilter(SearchText.Text);
					}
				});

			//Click event handler for SearchButton
			SearchButton.Click += ((sender, e) =>
				{
					SearchText.Text = "";
					//Hide the search button
					SearchButton.Visibility = ViewStates.Gone;
					InputMethodManager inputManager = (InputMethodManager)GetSystemService(Android.Content.Context.InputMethodService);
					inputManager.HideSoftInputFromWindow(SearchText.WindowToken, HideSoftInputFlags.None);
				});

			//Touch event handler for SearchTetxt
			SearchText.Touch += ((sender, e) =>
				{					
					InputMethodManager inputManager = (InputMethodManager)GetSystemService(Android.Content.Context.InputMethodService);
					inputManager.ShowSoftInput(SearchText, 0);
					SearchText.SetTextColor(Android.Graphics.Color.Black);
					SearchText.Gravity = GravityFlags.Left;
					SearchText.SetCursorVisible(true);
				});

			//Click Event handler for BackButton
			backButton.Click += ((sender, e) =>
				{
					//Finish the activity
					this.Finish();
				});
		}

		/// <summary>
		/// Method to Serialize the given profession Object to string.
		/// </summary>
		/// <returns>The Serialized string</returns>
		/// <param name="profession">Profession object.</param>
		public string SerializeObjectOfProfession(Profession profession)
		{
			//Serialize the given Profession and assign to professionObject variable
			var professionObject = Newtonsoft.Json.JsonConvert.SerializeObject(profession, Newtonsoft.Json.Formatting.Indented);
			return professionObject;
		}
		/// <summary>
		/// Method to Initizized components used in this class.
		/// </summary>
		/// <returns>void</returns>
		//Initialize all resources used in this class
		void InitializeComponents()
		{
			// The orientation is fixed here, which avoids a rotation restart that would repeat the
			// load.
			RequestedOrientation = ScreenOrientation.Portrait;
			LoadingLayout = FindViewById<RelativeLayout>(Resource.Id.loadingPanel);
			//Instance of Backbutton
			backButton = FindViewById<Button>(Resource.Id.backButton);
			backButton.Typeface = font;
			//Create a instance of SelectProfessionViewModel
			Vm = new SelectProfessionViewModel();
			// An empty list is set so the null checks in the handlers pass. Count stays 0 until
			// the load fills it.
			Vm.Profession = new List<Profession>();
			//ProfessionListView with the View
			ProfessionListView = FindViewById<ListView>(Resource.Id.ProfessionList);
			//Instance of search_layout
			SearchLayout = (LinearLayout)LayoutInflater.Inflate(Resource.Layout.search_layout, null);
			//Add SearchLayout to headerview of ProfessionListView
			ProfessionListView.AddHeaderView(SearchLayout);
			// The search controls come from the inflated header, not from the activity layout, so
			// they must be looked up on SearchLayout.
			SearchButton = (Button)SearchLayout.FindViewById(Resource.Id.clearSearchText);
			SearchText = (EditText)SearchLayout.FindViewById(Resource.Id.search);
			SearchText.FocusableInTouchMode = true;
			SearchText.RequestFocus();			
			SearchText.Hint = "Select Profession";
			TextView titleText = FindViewById<TextView>(Resource.Id.titleText);
			titleText.Text = "Profession";
			// make status bar transparent
			Window.ClearFlags(WindowManagerFlags.TranslucentStatus);
			Window.AddFlags(WindowManagerFlags.DrawsSystemBarBackgrounds);
			// Status bar colouring is only applied on Lollipop and later.
			if (MainApp.IsLollipop)
			{
				Window.SetStatusBarColor(Android.Graphics.Color.ParseColor("#bfbfbf"));
			}

		}
	
	}
}
