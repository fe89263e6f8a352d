using System;
using Android.App;
using Android.Views;
using Android.Widget;
using Android.Views.InputMethods;
using Android.Text;
using Android.OS;
using System.Collections.Generic;
using PrideRio.Core.Data.Models;
using System.Threading;
using PrideRio.Core.ViewModel;
using PrideRio.Core;
using Android.Content;
using Newtonsoft.Json;
using Android.Content.PM;
using Android.Graphics;
using Android.Net;
using Android.Util;

namespace PrideRio.Droid
{
	/// <summary>
	/// City Search View class for Select city Activtiy Module
	/// </summary>
	[Activity(Label = "SelectCityActivity", Theme = "@android:style/Theme.NoTitleBar")]
	public class SelectCityActivity : Activity
	{
		/// <summary>
		/// Vm object for CitySearchViewModel.
		/// </summary>
		public CitySearchViewModel Vm;

		/// <summary>
		/// Object of CustomerInsertViewModel.
		/// </summary>
		public CustomerInsertViewModel customerInsertViewModelObject;

		/// <summary>
		/// variable to store selected state object
		/// </summary>
		public State state;

		/// <summary>
		/// The search city text.
		/// </summary>
		EditText _searchCityText;

		/// <summary>
		/// The city list view.
		/// </summary>
		ListView _cityListView;

		/// <summary>
		/// The mask view.
		/// </summary>
		ImageView _maskView;

		/// <summary>
		/// The list of cities.
		/// </summary>
		List<City> _cityList;

		/// <summary>
		/// The back button.
		/// </summary>
		Button _backButton;

		/// <summary>
		/// The search city button.
		/// </summary>
		Button _searchCityButton;

		/// <summary>
		/// The back text.
		/// </summary>
		TextView _backText;

		/// <summary>
		/// The no city text view.
		/// </summary>
		TextView _noCityTextView;

		/// <summary>
		/// The back button layout.
		/// </summary>
		RelativeLayout _backButtonLayout;

		/// <summary>
		/// The loading layout.
		/// </summary>
		RelativeLayout _loadingLayout;
		/// <summary>
		/// The search layout.
		/// </summary>
		LinearLayout _searchLayout;

		/// <summary>
		/// The custom adapter for select city.
		/// </summary>
		CustomAdapterForSelectCity _customAdapterForSelectCity;


		/// <summary>
		/// On Create Event.
		/// </summary>
		/// <returns>void.</returns>
		/// <param name="bundle">Binder Data.</param>
		protected override void OnCreate(Bundle bundle)
		{
			// Screen setup happens first. The city load is then deferred by 300 ms through a
			// Handler and run on a worker thread, so the loading panel can show before the work
			// starts.
			base.OnCreate(bundle);
			// Create your application here
			SetContentView(Resource.Layout.selectCity);
			RequestedOrientation = ScreenOrientation.Portrait;
			//Initialize all resources used in this class
			this.InitializeComponents();
			// This stops the keyboard from resizing or panning the layout behind the list.
			this.Window.SetSoftInputMode(SoftInput.AdjustNothing);
			InternetConnectionDetector internetConnectionDetector = new InternetConnectionDetector(this.ApplicationContext);

			bool isConnected = internetConnectionDetector.isConnectingToInternet();

			if (isConnected)
			{
				ImageView backImage = this.FindViewById<ImageView>(Resource.Id.background);

				if (MainApp.ImageBitmap != null)
				{
					backImage.SetImageBitmap(MainApp.ImageBitmap);
				}
				// The loading panel is hidden later by HideLoading, at the end of the scale-out
				// animation in LoadData.
				_loadingLayout.Visibility = ViewStates.Visible;
				// The Handler is tied to the UI thread's looper, so the runnable posts to the UI
				// thread. The network call itself runs on the thread that
				// RunnableImplementationForCity starts.
				new Handler().PostDelayed(new RunnableImplementationForCity(this), 300);
			}
			else
			{
				ShowIntrenetConnectionDialog("Unable to Connect\n are you connected to internet?\n\n Please Try Again.");


			}

			//Make the edit text focusable
			_searchCityText.FocusableInTouchMode = true;
			//Request the focus to edit text
			_searchCityText.RequestFocus();
			//Touch Event Hanlder for SearchCity EditText
			_searchCityText.Touch += ((sender, e) =>
			{
				//Instance of InputMethodManager
				InputMethodManager inputManager = (InputMethodManager)GetSystemService(Context.InputMethodService);
				//Show the soft keyboard
				inputManager.ShowSoftInput(_searchCityText, 0);
				_searchCityText.SetTextColor(Android.Graphics.Color.Black);
				_searchCityText.Gravity = GravityFlags.Left;
				// The mask is shown while the field is touched. The next text change hides it
				// again.
				_maskView.Visibility = ViewStates.Visible;
				_searchCityText.SetCursorVisible(true);
			});

			//Text Change Event Handler for Search City EditText
			_searchCityText.TextChanged += ((sender, e) =>
			{
				_maskView.Visibility = ViewStates.Gone;
				_searchCityButton.Visibility = ViewStates.Visible;
				// The adapter is null until LoadData finishes, so early typing is ignored.
				if (Vm.City != null && _customAdapterForSelectCity != null)
				{
					_customAdapterForSelectCity.GetFilter(_searchCityText.Text);
				}
			});

			//Click event handler for city search button
			_searchCityButton.Click += ((sender, e) =>
			{
				InputMethodManager inputManager = (InputMethodManager)GetSystemService(Android.Content.Context.InputMethodService);
				inputManager.HideSoftInputFromWindow(_searchCityText.WindowToken, HideSoftInputFlags.None);
				// This clear raises TextChanged, which shows the button again, so the line after
				// it hides the button once more.
				_searchCityText.Text = "";
				//Hide the search button
				_searchCityButton.Visibility = ViewStates.Gone;


			});


			//Click event handler for citylist
			_cityListView.OnItemClickListener = new ListViewItemClickListener(this);

			//Click Event Handler for Back Button
			_backButton.Click += ((a, b) => { this.Finish(); });




		}

		/// <summary>
		/// Perform stop of all operations.
		/// </summary>
		/// <returns>void.</returns>
		protected override void OnStop()
		{
			//Call to base.
			base.OnStop();
		}

		/// <summary>
		/// Method to Load the data from WebService.
		/// </summary>
		public void LoadData()
		{
			// This runs off the UI thread, so every view change is marshalled through
			// RunOnUiThread. Any exception hides the loading panel and shows the connection dialog.
			try
			{
				//Get the string object from Intent
				var objectString = Intent.GetStringExtra("ObjectString");
				// There are two callers. One passes a whole CustomerInsertViewModel under
				// "ObjectString", the other just a State under "StateObject". If both extras are
				// present, the second search replaces the city list.
				if (!string.IsNullOrEmpty(objectString))
				{
					//Deserialize the string object
					customerInsertViewModelObject = this.DeserializeObject(objectString);
					//Call SearchCity method of CityViewModel
					Vm.SearchCity(customerInsertViewModelObject.SelectedState.Id);
					// A non-null SelectedCity marks the customer-form path. ImplementRunnable
					// checks this flag to decide which object it sends back.
					customerInsertViewModelObject.SelectedCity = new City();
					// With no cities, the list is swapped for the empty-state text. The adapter is
					// still built below over the empty list.
					if (Vm.City.Count == 0)
					{
						RunOnUiThread
						(delegate
						{
							_cityListView.Visibility = ViewStates.Gone;
							_noCityTextView.Visibility = ViewStates.Visible;
						}
						);
					}
					_cityList = Vm.City;

				}

				//Get the string of selected state
				var stateString = Intent.GetStringExtra("StateObject");
				if (!string.IsNullOrEmpty(stateString))
				{
					//Deserialize the object string
					state = this.DeserializeObjectOfState(stateString);
					Vm.SearchCity(state.Id);
					if (Vm.City.Count == 0)
					{
						RunOnUiThread
						(delegate
						{
							_cityListView.Visibility = ViewStates.Gone;
							_noCityTextView.Visibility = ViewStates.Visible;
						}
						);
					}
					_cityList = Vm.City;
				}


				// If neither extra is present, _cityList is still the empty list from
				// InitializeComponents.
				_customAdapterForSelectCity = new CustomAdapterForSelectCity(this, Resource.Layout.CustomDropdownButtonItem, _cityList);



				RunOnUiThread
					 (delegate
				 {
					 _cityListView.Adapter = _customAdapterForSelectCity;
					 LinearLayout layout = this.FindViewById<LinearLayout>(Resource.Id.citiesLayout);
					 // The cities layout is scaled to 1.5 and faded out over 200 ms. Only after
					 // that does HideLoading remove the loading panel.
					 layout.Animate().ScaleX(1.5f).ScaleY(1.5f).Alpha(0).SetDuration(200).WithEndAction(new HideLoading(_loadingLayout));
				 }
				 );


			}
			catch (Exception ex)
			{
				var message = ExceptionHandlerClass.CheckExceptionHandle(ex);
				RunOnUiThread(delegate
				{
					_loadingLayout.Visibility = ViewStates.Gone;
					ShowIntrenetConnectionDialog(message);
				});
			}
		}

		/// <summary>
		/// Creates the custom empty view.
		/// </summary>
		/// <returns>The custom empty view.</returns>
		public TextView CreateCustomEmptyView()
		{
			var emptyText = new TextView(this);
			emptyText.Text = "No City Names Available";
			emptyText.SetTextColor(Android.Graphics.Color.Black);
			emptyText.TextSize = 15;
			emptyText.SetBackgroundColor(Android.Graphics.Color.LightGray);
			return emptyText;
		}

		/// <summary>
		/// Shows the intrenet connection dialog.
		/// </summary>
		/// <param name="message">Message.</param>
		public void ShowIntrenetConnectionDialog(string message)
		{
			//To show the dialog indicating the user to turn on internet connection
			//Instance of Dialog Class
			Dialog dialog = new Dialog(this, Resource.Style.DialogAnimation);
			//Display the layout of connection lost
			dialog.SetContentView(Resource.Layout.connectionlost);
			// This listener consumes every key press on the dialog. Back finishes the whole
			// activity instead of only dismissing the dialog.
			dialog.SetOnKeyListener(new KeyListenerImplementation(this));
			TextView messageView = (TextView)dialog.FindViewById(Resource.Id.standardView);
			messageView.Text = message;
			//Instance of DisplayMetrics class
			DisplayMetrics displayMetrics = new DisplayMetrics();
			//Get the width and height of the window
			this.WindowManager.DefaultDisplay.GetMetrics(displayMetrics);
			int width = displayMetrics.WidthPixels;
			int height = displayMetrics.HeightPixels;
			// The dialog is stretched to the full display size so it covers the screen.
			dialog.Window.SetLayout(width, height);

			// Showing a dialog while the activity is finishing would fail, so it is skipped then.
			if (!IsFinishing)
			{
				dialog.Show();
			}

			var font_standard = Typeface.CreateFromAsset(Android.App.Application.Context.Assets,
													  "fonts/fontawesome-webfont.ttf");
			Button ok = (Button)dialog.FindViewById(Resource.Id.standardViewRetryButton);
			ok.Typeface = font_standard;
			ok.Click += ((a, b) =>

			{
				// The retry checks connectivity again. While still offline, the tap does nothing
				// and the dialog stays up.
				InternetConnectionDetector internetConnectionDetector = new InternetConnectionDetector(this.ApplicationContext);

				bool isConnected = internetConnectionDetector.isConnectingToInternet();
				if (isConnected)
				{
					//Reload the city data
					new Thread(new ThreadStart(LoadData)).Start();
					//Hide the dialog
					dialog.Hide();
					//Close the dialog on button click
					dialog.Dismiss();
				}
			});

		}

		/// <summary>
		/// Method for Deserialize the string to CustomerInsertViewModel.
		/// </summary>
		/// <returns>CustomerInsertViewModel.</returns>
		/// <param name="customerInsertViewModelObjectString">Customer insert model in string form.</param>
		public CustomerInsertViewModel DeserializeObject(string customerInsertViewModelObjectString)
		{
			//Deserialize the string and assign to customerInsertViewModelObject
			customerInsertViewModelObject = JsonConvert.DeserializeObject<CustomerInsertViewModel>(customerInsertViewModelObjectString);
			//return customerInsertViewModelObject to caller
			return customerInsertViewModelObject;
		}

		/// <summary>
		/// Method to Deserialize the given string
		/// to State Object.
		/// </summary>
		/// <returns>State Object</returns>
		/// <param name="stateObjectString">Serialized String Object.</param>
		public State DeserializeObjectOfState(string stateObjectString)
		{
			state = Newtonsoft.Json.JsonConvert.DeserializeObject<State>(stateObjectString);
			return state;
		}

		/// <summary>
		/// Method to deserialize the given
		/// string to City Object.
		/// </summary>
		/// <returns>City Object.</returns>
		/// <param name="ObjectString">string to be deserialized.</param>
		public City DeserializeObjectOfCity(string ObjectString)
		{
			var city = Newtonsoft.Json.JsonConvert.DeserializeObject<City>(ObjectString);
			return city;
		}


		/// <summary>
		/// Method to Serialize the given CustomerInsertViewModel Object.
		/// </summary>
		/// <returns>The Serialized string</returns>
		/// <param name="customerInsertViewModel"> Object to be serialized.</param>
		public string SerializeObject(CustomerInsertViewModel customerInsertViewModel)
		{
			//Serialize customerInsertViewModel and assign to stateObject variable
			var stateObject = Newtonsoft.Json.JsonConvert.SerializeObject(customerInsertViewModel, Newtonsoft.Json.Formatting.Indented);
			//Return the stateObject
			return stateObject;
		}

		/// <summary>
		/// Method to serialize the given
		/// City Object.
		/// </summary>
		/// <returns>Serialized Object.</returns>
		/// <param name="city">City Object.</param>
		public string SerializeObjectOfCity(City city)
		{
			//Serialize the given City and assign to stateObject variable
			var stateObject = Newtonsoft.Json.JsonConvert.SerializeObject(city, Newtonsoft.Json.Formatting.Indented);
			return stateObject;
		}

		/// <summary>
		///Method for Initizized components used in this class
	    /// </summary>
		void InitializeComponents()
		{
			//Instance of Customer insert view model
			customerInsertViewModelObject = new CustomerInsertViewModel();
			//Instance of select city view model object
			Vm = new CitySearchViewModel();
			//Instance of List of city
			_cityList = new List<City>();
			// Starts empty so the TextChanged null check passes before the load.
			Vm.City = new List<City>();
			//Insatnce of Empty TextView
			_noCityTextView = FindViewById<TextView>(Resource.Id.noCityText);
			//Instance of city list view
			_cityListView = FindViewById<ListView>(Resource.Id.cityList);
			_cityListView.SetSelector(Resource.Drawable.list_selector_background);
			View footerView = new View(this);
			footerView.SetMinimumHeight(200);
			footerView.SetBackgroundColor(Color.Transparent);
			// This footer is not selectable. It adds 200 pixels of transparent space below the
			// last city.
			_cityListView.AddFooterView(footerView, null, false);			
			//Instance of search_layout layout
			_searchLayout = (LinearLayout)LayoutInflater.Inflate(Resource.Layout.search_layout, null);
			//Add the search_layout as a header to city list view
			_cityListView.AddHeaderView(_searchLayout);
			//Instance of search_btn Button
			_searchCityButton = (Button)_searchLayout.FindViewById(Resource.Id.clearSearchText);
			//Instance of search EditText
			_searchCityText = (EditText)_searchLayout.FindViewById(Resource.Id.search);
			//Instance of MaskView ImageView
			_maskView = FindViewById<ImageView>(Resource.Id.maskView);
			//Instance of BackButton
			_backButton = this.FindViewById<Button>(Resource.Id.backButton);
			//Instance of Gravity
			_searchCityText.Gravity = GravityFlags.Center;
			_searchCityText.SetTextColor(Android.Graphics.Color.LightGray);
			_searchCityText.SetHintTextColor(Android.Graphics.Color.LightGray);
			_searchCityText.Hint = "Search City";
			//Instance of loading layout
			_loadingLayout = FindViewById<RelativeLayout>(Resource.Id.loadingPanel);
			//Instance of Typeface
			Typeface font = Typeface.CreateFromAsset(Android.App.Application.Context.Assets,
													  "fonts/icomoon.ttf");
			_backButton.Typeface = font;
			_backText = FindViewById<TextView>(Resource.Id.titleText);
			_backText.Text = "City";
			_searchCityText.Typeface = Typeface.CreateFromAsset(Android.App.Application.Context.Assets,
													  "fonts/Roboto-Regular.ttf");
			_searchCityButton.Typeface = Typeface.CreateFromAsset(Android.App.Application.Context.Assets,
													  "fonts/Roboto-Regular.ttf");

			//Instance of ButtonLayout
			_backButtonLayout = FindViewById<RelativeLayout>(Resource.Id.backButtonLayout);
			_backButtonLayout.SetBackgroundColor(Android.Graphics.Color.Transparent);

			// make status bar transparent
			Window.ClearFlags(WindowManagerFlags.TranslucentStatus);
			Window.AddFlags(WindowManagerFlags.DrawsSystemBarBackgrounds);
			// Status bar colouring and the back drawable are applied only on Lollipop and later.
			if (MainApp.IsLollipop)
			{
				Window.SetStatusBarColor(Android.Graphics.Color.ParseColor("#bfbfbf"));
				_backButton.SetBackgroundResource(Resource.Drawable.back);
			}
		}

		/// <summary>
		/// Perform the back button operation
		/// Call the Finish().
		/// </summary>
		/// <returns>void.</returns>
		public override void OnBackPressed()
		{
			this.Finish();
		}

		/// <summary>
		/// Runnable class to load select city data in background.
		/// </summary>
		class RunnableImplementationForCity : Java.Lang.Object, Java.Lang.IRunnable
		{
			/// <summary>
			/// SelectCityActivity object.
			/// </summary>
			private SelectCityActivity _activity;

			/// <summary>
			/// Initializes a new instance of the
			/// <see cref="PrideRio.Droid.SelectCityActivity+RunnableImplementationForCity"/> class.
			/// </summary>
			/// <param name="activity">SelectCityActivity object.</param>
			public RunnableImplementationForCity(SelectCityActivity activity)
			{
				_activity = activity;
			}

			/// <summary>
			/// Method loads data from API.
			/// </summary>
			void Java.Lang.IRunnable.Run()
			{
				try
				{
					new Thread(new ThreadStart(delegate
					{
						_activity.LoadData();
					
					})).Start();
				}
				catch (Exception ex)
				{
					var message = ExceptionHandlerClass.CheckExceptionHandle(ex);
					_activity.ShowIntrenetConnectionDialog(message);

				}

			}
		}
		class HideLoading : Java.Lang.Object, Java.Lang.IRunnable
		{
			RelativeLayout _loadingLayout;

			public HideLoading(RelativeLayout loadingLayout)
			{
				_loadingLayout = loadingLayout;
			}

			/// <summary>
			/// Runs as the animation's end action on the UI thread, so touching the view here is
			/// allowed.
			/// </summary>
			void Java.Lang.IRunnable.Run()
			{
				_loadingLayout.Visibility = ViewStates.Gone;
			}
		}


		/// <summary>
		/// item click listener class of city list view.
		/// </summary>
		class ListViewItemClickListener : Java.Lang.Object, AdapterView.IOnItemClickListener
		{
			/// <summary>
			/// SelectCityActivity object.
			/// </summary>
			private SelectCityActivity _activity;

			/// <summary>
			/// The parent view.
			/// </summary>
			private View parentView;
			/// <summary>
			/// Initializes a new instance of the
			/// <see cref="PrideRio.Droid.SelectCityActivity+ListViewItemClickListener"/> class.
			/// </summary>
			/// <param name="activity">SelectCityActivity object.</param>
			public ListViewItemClickListener(SelectCityActivity activity)
			{
				_activity = activity;
			}

			/// <summary>
			///  ListViewItemClick Event Handler
			/// </summary>
			/// <returns>void.</returns>
			/// <param name="parent">Parent.</param>
			/// <param name="view">View instance.</param>
			/// <param name="position">Click Position.</param>
			/// <param name="id">Click Row Id.</param>
			void AdapterView.IOnItemClickListener.OnItemClick(AdapterView parent, Android.Views.View view, int position, long id)
			{
				//Get the selected item from custom adapter for city
				var selectedItem = _activity._customAdapterForSelectCity.getItem(position - 1);
				//Instance of InputMethodManager to hide softkeyboard
				InputMethodManager inputManager = (InputMethodManager)_activity.GetSystemService(Android.Content.Context.InputMethodService);
				inputManager.HideSoftInputFromWindow(_activity._searchCityText.WindowToken, HideSoftInputFlags.None);
				parentView = (LinearLayout)view;
				// Press feedback: the row shrinks by 7% in width and 10% in height, and only when
				// the animation ends is the selection returned.
				parentView.Animate().ScaleXBy(parentView.ScaleX).ScaleX(parentView.ScaleX - 0.07f).ScaleYBy(parentView.ScaleY)
						 .ScaleY(parentView.ScaleY - 0.1f).WithEndAction(new ImplementRunnable(_activity, selectedItem, parentView));

			}
		}
		class ImplementRunnable : Java.Lang.Object, Java.Lang.IRunnable
		{
			SelectCityActivity _activity;
			City _selectedItem;
			View _parentView;
			public ImplementRunnable(SelectCityActivity activity, City selectedItem, View parentView)
			{
				_activity = activity;
				_selectedItem = selectedItem;
				_parentView = parentView;
			}
			void Java.Lang.IRunnable.Run()
			{
				Intent intentObject = new Intent(Android.App.Application.Context, typeof(AddNewCustomer));
				//if in add new customer then the masked data will be retianed if navigation is to other masked 
				//data based on param
				//to retain the masked data of add new customer view
				if (_activity.customerInsertViewModelObject.SelectedCity != null)
				{

					_activity.customerInsertViewModelObject.SelectedCity = _selectedItem;
					//Serialize the customerInsertViewModel object and put in intent
					var objectstring = _activity.SerializeObject(_activity.customerInsertViewModelObject);
					intentObject.PutExtra("object", objectstring);

				}
				else
				{
					//Serialize the Selected city object and put in the intent
					var objectString = _activity.SerializeObjectOfCity(_selectedItem);
					intentObject.PutExtra("object", objectString);
				}
				//Set the data to previous class
				_activity.SetResult(Android.App.Result.Ok, intentObject);
				//Close the current class
				_activity.Finish();
				// The row is scaled back to full size after the finish, so a reused row view does
				// not stay shrunk.
				_parentView.Animate().ScaleX(1f).ScaleY(1f);
			}
		}

		public class KeyListenerImplementation : Java.Lang.Object, IDialogInterfaceOnKeyListener
		{

			private SelectCityActivity activity;


			public KeyListenerImplementation(SelectCityActivity activity)
			{
				this.activity = activity;
			}

			public bool OnKey(IDialogInterface dialog, Keycode keyCode, KeyEvent e)
			{

				if (keyCode == Keycode.Back)
				{

					activity.Finish();
				}
				// Returning true consumes every key, so no key press reaches the dialog's default
				// handling.
				return true;
			}
		}
	}
}
