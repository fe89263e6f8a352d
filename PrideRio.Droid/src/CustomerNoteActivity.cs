/*
 * Shows a customer's notes as a paged list. The customer arrives as a JSON string in the
 * "Customer" intent extra, and the first page is fetched on a background thread through
 * CustomerDetailViewModel. Later pages are appended when the user taps a More button, which
 * appears only once the list is scrolled to its end while the view model still holds a NextUrl.
 * InitializeComponents must run before LoadData and before the handlers are attached, because all
 * of them use the view model, views and list it sets up. Each fetch hands its result back through
 * RunOnUiThread, which hides the loading overlay and creates or refreshes the adapter.
 */
using System.Collections.Generic;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.Graphics;
using Android.OS;
using Android.Views;
using Android.Widget;
using PrideRio.Core.Data.Models;
using PrideRio.Core.ViewModel;

namespace PrideRio.Droid
{
    [Activity(Label = "CustomerNoteActivity", Theme = "@android:style/Theme.NoTitleBar")]
    public class CustomerNoteActivity : Activity
    {
        /// <summary>
        /// Gives the customer and, after each GetCustomerNotes call, the fetched page in
        /// CustomerNotesList and the NextUrl the scroll handler checks.
        /// </summary>
        public CustomerDetailViewModel Vm;

        Button CustomerNoteMoreButton;
        Button BackButton;
        TextView EmptyView;
        RelativeLayout loadingLayout;
        ListView listview;
        /// <summary>
        /// Accumulated notes shown by the adapter; after the first load it refers to the list the
        /// view model returned, and each More fetch appends to it.
        /// </summary>
        private List<CustomerNotes> CustomerNotesList;
        CustomAdapterForCustomerNoteList CustomAdapterForCustomerNoteList;

        protected override void OnCreate(Bundle savedInstanceState)
        {

            base.OnCreate(savedInstanceState);

            SetContentView(Resource.Layout.CustomerNote);

            InitializeComponents();
            LoadData();

            BackButton.Click += delegate
            {
                Finish();
            };

            // Shows the More button only when the last row is on screen and a next page exists,
            // and hides it again once the user scrolls away from the end.
            listview.Scroll += delegate (object sender, AbsListView.ScrollEventArgs e)
            {
                if (!(e.TotalItemCount == 0))
                {
                    // Example: FirstVisibleItem 5 plus VisibleItemCount 6 gives 11, which equals a
                    // TotalItemCount of 11, so the end of the list (the footer included) is
                    // visible.
                    int lastInScreen = e.FirstVisibleItem + e.VisibleItemCount;

                    if ((lastInScreen == e.TotalItemCount))
                    {
                        if (!(CustomAdapterForCustomerNoteList.NoteList == null) && !string.IsNullOrEmpty(Vm.NextUrl) )
                        {
                            CustomerNoteMoreButton.BringToFront();
                            CustomerNoteMoreButton.Visibility = ViewStates.Visible;
                        }
                    }
                    else
                    {
                        CustomerNoteMoreButton.Visibility = ViewStates.Gone;
                    }
                }

            };

            // The button is hidden until the next scroll to the end, and the overlay covers the
            // list while the next page loads.
            CustomerNoteMoreButton.Click += delegate
            {
                CustomerNoteMoreButton.Visibility = ViewStates.Gone;
                loadingLayout.Visibility = ViewStates.Visible;
                new System.Threading.Thread(new System.Threading.ThreadStart(delegate ()
                {
                    // loaded stays false if GetCustomerNotes throws; the exception is swallowed
                    // and the list keeps its current rows.
                    bool loaded = false;
                    try
                    {
                        Vm.GetCustomerNotes(Vm.Customer.Id);
                        loaded = true;
                    }
                    catch
                    {
                    }

                    // Views and the adapter are only touched on the UI thread; the new page is
                    // added after the existing rows and the adapter redraws.
                    RunOnUiThread(() =>
                    {
                        {
                            loadingLayout.Visibility = ViewStates.Gone;
                            if (loaded && !(Vm.CustomerNotesList == null))
                            {
                                CustomerNotesList.AddRange(Vm.CustomerNotesList);
                                CustomAdapterForCustomerNoteList.NoteList = CustomerNotesList;
                                CustomAdapterForCustomerNoteList.NotifyDataSetChanged();
                            }

                        }

                    });

                })).Start();

            };


        }

        /// <summary>
        /// Sets window flags, fixes portrait orientation, creates the view model and an empty note
        /// list, and looks up the views the rest of the class uses.
        /// </summary>
        private void InitializeComponents()
        {
            Window.ClearFlags(WindowManagerFlags.TranslucentStatus);

            Window.AddFlags(WindowManagerFlags.DrawsSystemBarBackgrounds);

            RequestedOrientation = ScreenOrientation.Portrait;

            Vm = new CustomerDetailViewModel();
            CustomerNotesList = new List<CustomerNotes>();
            listview = FindViewById<ListView>(Resource.Id.customer_notes_list);
            CustomerNoteMoreButton = FindViewById<Button>(Resource.Id.customer_note_view_more_button);
            CustomerNoteMoreButton.Visibility = ViewStates.Gone;
            // Adds a white footer view with a minimum height of 200 below the rows, only when the
            // list has no header views.
            if (listview.HeaderViewsCount == 0)
            {
                var padding = new View(this);
                padding.SetMinimumHeight(200);
                padding.SetBackgroundColor(Color.White);
                listview.AddFooterView(padding);
            }
            loadingLayout = FindViewById<RelativeLayout>(Resource.Id.loading_layout);
            EmptyView = FindViewById<TextView>(Resource.Id.empty_view);
            BackButton = FindViewById<Button>(Resource.Id.back_button);

            // The back button draws its label from an icon font asset.
            BackButton.Typeface = Typeface.CreateFromAsset(Android.App.Application.Context.Assets, "fonts/icomoon.ttf");



            // When MainApp.IsLollipop is true, the status bar is tinted grey and the back button
            // gets its custom background.
            if (MainApp.IsLollipop)
            {
                Window.SetStatusBarColor(Color.ParseColor("#bfbfbf"));
                BackButton.SetBackgroundResource(Resource.Drawable.custom_button);
            }
        }
       
        /// <summary>
        /// Without a non-empty Customer extra nothing is fetched, so the overlay and empty view
        /// keep their layout state. Otherwise it deserializes the customer, shows the overlay and
        /// loads the first page on a new thread.
        /// </summary>
        private void LoadData()
        {
            string jsonString = Intent.GetStringExtra("Customer") ?? "";
            if (!string.IsNullOrEmpty(jsonString))
            {
                Vm.Customer = JsonConvertionHelper.DeserializeObjectOfCustomer(jsonString);
                
                loadingLayout.Visibility = ViewStates.Visible;
                new System.Threading.Thread(new System.Threading.ThreadStart(delegate ()
                {
                    // If the fetch throws, CustomerNotesList keeps the empty list from
                    // InitializeComponents; the catch hides the overlay, and the callback below
                    // still runs and shows the empty view.
                    try
                    {
                        Vm.GetCustomerNotes(Vm.Customer.Id);
                        CustomerNotesList = Vm.CustomerNotesList;
                    }
                    catch 
                    {
                        RunOnUiThread(() =>
                        {
                            loadingLayout.Visibility = ViewStates.Gone;

                        });
                    }

                    RunOnUiThread(() =>
                    {
                        {
                            loadingLayout.Visibility = ViewStates.Gone;

                            // The adapter is created only when the first page has rows; a null or
                            // empty page shows the empty view instead.
                            if ((!(CustomerNotesList == null) && (CustomerNotesList.Count > 0)))
                            {
                                CustomAdapterForCustomerNoteList = new CustomAdapterForCustomerNoteList(this, 0, CustomerNotesList);
                                listview.Adapter = CustomAdapterForCustomerNoteList;
                                EmptyView.Visibility = ViewStates.Gone;
                            }
                            else
                            {
                                EmptyView.Visibility = ViewStates.Visible;

                            }


                        }

                    });

                })).Start();
            }
        }
    }
}
