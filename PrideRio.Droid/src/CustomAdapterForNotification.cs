/*
 * Binds a list of Customer records into notification_row views for a ListView inside
 * SelectExistingCustomerActivity, reusing inflated rows through a ViewHolderForNotification kept
 * in each row's Tag. GetView fills the text, avatar, registration-date label and edit-mode check
 * mark, wires the call and email buttons to act on that customer, and attaches a gesture-based
 * touch listener to the row. A single tap either toggles the customer's selection in the
 * activity's filtered list (edit mode) or plays a shrink animation whose end action,
 * ImplementRunnable, opens the detail screen or hands the customer back to the calling activity.
 * The listeners read and write shared state directly on the activity: _isEditMode,
 * _filteredCustomerList, _isTabbedScreenOpen, _selectAllButton and the role from its view model.
 */
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.Graphics;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Views.Animations;
using Android.Widget;
using PrideRio.Core.Data.Models;
using PrideRio.Core.ViewModel;
using Square.Picasso;
using System;
using System.Collections.Generic;
using System.Linq;
using Uri = Android.Net.Uri;

namespace PrideRio.Droid
{
    /// <summary>
    /// Reads straight from the customerList it was given, so changes the caller makes to that list
    /// only reach the ListView after NotifyDataSetChanged.
    /// </summary>
    public class CustomAdapterForNotification : BaseAdapter<Customer>
    {
        public bool isAnimated;
        /// <summary>
        /// Highest position that has played the slide-in animation; rows at or below it get only
        /// the near-instant reset, so scrolling back up does not replay the slide.
        /// </summary>
        private int mLastPosition;

        public Dictionary<int, Bitmap> views = new Dictionary<int, Bitmap>();
        public LayoutInflater inflater;
        public SelectExistingCustomerActivity context;
        public RelativeLayout oldView;

        public string url;
        public Bitmap bitmap;

        public ListView listView;
        public List<Customer> customerList;



        /// <summary>
        /// Typefaces are loaded from the package assets once per adapter instance, when it is
        /// constructed, and shared by every row it binds.
        /// </summary>
        private Typeface nueue = Typeface.CreateFromAsset(Application.Context.Assets, "fonts/nueue_normal.ttf");
        private Typeface icomoon = Typeface.CreateFromAsset(Application.Context.Assets, "fonts/icomoon.ttf");
        private Typeface font = Typeface.CreateFromAsset(Application.Context.Assets, "fonts/fontawesome-webfont.ttf");
        private Typeface roboto = Typeface.CreateFromAsset(Application.Context.Assets, "fonts/Roboto-Light.ttf");
        /// <summary>
        /// Overwritten on every GetView call, so it refers to the row being bound only for the
        /// duration of that call.
        /// </summary>
        private ViewHolderForNotification holder;
        public CustomAdapterForNotification(SelectExistingCustomerActivity context, int resource, List<Customer> customerList)
        {

            this.context = context;
            this.customerList = customerList;
            inflater = (LayoutInflater)context.GetSystemService(Context.LayoutInflaterService);
            // Looked up in the activity's current content view, so the activity must already have
            // set a layout containing leftmenu_notification, otherwise this is null.
            listView = context.FindViewById<ListView>(Resource.Id.leftmenu_notification);

        }
        public override Customer this[int index]
        {
            get
            {
                return customerList[index];
            }
        }
        /// <summary>
        /// Ids are the positions themselves, so an id names a slot in the list rather than a
        /// particular customer.
        /// </summary>
        public override long GetItemId(int position)
        {
            return position;
        }

        public override int Count
        {
            get { return this.customerList.Count; }
        }
        public override View GetView(int position, View convertView, ViewGroup parent)
        {
            View row = convertView;
            Customer item = this[position];
            // A null convertView means the ListView has no recycled row to offer, so one is
            // inflated and its child views resolved once and cached in Tag; recycled rows reuse
            // the cached holder, which is why every field below is set again on every call to
            // overwrite the previous customer's data.
            if (row == null)
            {
                row = context.LayoutInflater.Inflate(Resource.Layout.notification_row, null);
                holder = new ViewHolderForNotification()
                {
                    UserNameTextImage = row.FindViewById(Resource.Id.usernameTextImage) as TextView,
                    UserNameText = row.FindViewById(Resource.Id.usernameText) as TextView,
                    UserEmailTextImage = row.FindViewById(Resource.Id.userEmailImage) as TextView,
                    UserEmailText = row.FindViewById(Resource.Id.userEmailText) as TextView,
                    UserPhoneNumberImageText =
                        row.FindViewById(Resource.Id.userPhoneNumberImage) as TextView,
                    UserPhoneNumberText = row.FindViewById(Resource.Id.userPhoneNumberText) as TextView,
                    UserAddressImageText = row.FindViewById(Resource.Id.userAddressImage) as TextView,
                    UserAddressText = row.FindViewById(Resource.Id.userAddressText) as TextView,
                    UserRegisterText = row.FindViewById(Resource.Id.UserValidDate) as TextView,

                    DaysText = row.FindViewById(Resource.Id.daysText) as TextView,
                    logoImage = row.FindViewById(Resource.Id.logoImage) as ImageView,
                    frontLayout = row.FindViewById<RelativeLayout>(Resource.Id.userInfoLayout),
                    CallButton = row.FindViewById<Button>(Resource.Id.callButton),
                    EmailButton = row.FindViewById<Button>(Resource.Id.emailButton),
                    CheckView = row.FindViewById<TextView>(Resource.Id.checkView),
                    NotificationTopLayout = row.FindViewById<RelativeLayout>(Resource.Id.notificationTopLayout),
                    RestrictedText = row.FindViewById<ImageView>(Resource.Id.restricteText),

                };

                holder.UserNameTextImage.Typeface = roboto;
                holder.UserEmailTextImage.Typeface = font;
                holder.UserPhoneNumberImageText.Typeface = font;
                holder.UserAddressImageText.Typeface = font;
                holder.CallButton.Typeface = roboto;
                holder.EmailButton.Typeface = roboto;
                holder.CheckView.Typeface = icomoon;
                holder.UserPhoneNumberText.Typeface = nueue;
                holder.UserRegisterText.Typeface = nueue;
                holder.DaysText.Typeface = nueue;
                row.Tag = holder;
            }
            else
            {
                holder = (ViewHolderForNotification)row.Tag;
            }
           
            // Replaces the ImageView's resource id with the row position; later access goes
            // through the holder, not FindViewById.
            holder.logoImage.Id = position;
            
            // With a picture URL, Picasso loads it asynchronously and crops it round through
            // CircleTransform while the initial-letter placeholder is hidden; without one the
            // initial is shown and the ImageView becomes Invisible, still keeping its space in the
            // layout.
            if (!string.IsNullOrEmpty(this[position].ProfilePicture))
            {
                // Exceptions thrown while starting the load are swallowed, so binding carries on
                // and the image view is still made visible.
                try
                {
                    Picasso.With(context).Load(this[position].ProfilePicture).Transform(new CircleTransform()).Into(holder.logoImage);
                }
                catch
                {

                }

                holder.logoImage.Visibility = ViewStates.Visible;
                holder.UserNameTextImage.Visibility = ViewStates.Gone;
            }
            else
            {
                holder.UserNameTextImage.Visibility = ViewStates.Visible;
                holder.logoImage.Visibility = ViewStates.Invisible;
            }

            
            // Any exception from FirstLetterString is swallowed, leaving the placeholder with its
            // previous text, which on a recycled row is the last customer's initial.
            try
            {
                holder.UserNameTextImage.Text = FormatHelper.FirstLetterString(this[position].FullName);
            }
            catch
            {
            }
          


            holder.UserNameText.Text = FormatHelper.ProperCase(this[position].FullName);
            holder.UserEmailText.Text = this[position].UserName;
            // Each customer is expected to carry non-null ContactNumber and Address objects, since
            // they are dereferenced directly here.
            holder.UserPhoneNumberText.Text = this[position].ContactNumber.Cell;
            holder.UserAddressText.Text = this[position].Address.Address1;
            // Whole calendar days from the registration date to today, both truncated to midnight:
            // registered two days ago gives 2, registered tomorrow gives -1.
            int days = (DateTime.Today.Date - this[position].RegistrationDate.Date).Days;
            // 0 shows no date, 1 and -1 append a space, two-digit day and four-digit year, and any
            // other value shows month abbreviation, day and year.
            if (days == 0)
            {
                holder.DaysText.Text = "@: Today";
            }
            else if (days == 1)
            {
                holder.DaysText.Text = "@: Yesterday" + this[position].RegistrationDate.ToString(" dd,yyyy");
            }
            else if (days == -1)
            {
                holder.DaysText.Text = "@: Tommorow" + this[position].RegistrationDate.ToString(" dd,yyyy");
            }
            else
            {
                holder.DaysText.Text = "@: " + this[position].RegistrationDate.ToString("MMM dd,yyyy");
            }

            holder.UserRegisterText.Text = this[position].Source;

            // The check mark appears only in the activity's edit mode, and its color mirrors
            // item.IsSelected, which the tap handler toggles.
            if (!context._isEditMode)
            {
                holder.CheckView.Visibility = ViewStates.Gone;
            }
            else
            {
                holder.CheckView.Visibility = ViewStates.Visible;
                if (item.IsSelected)
                {

                    holder.CheckView.SetTextColor(Color.ParseColor("#17A2C4"));
                }
                else
                {
                    holder.CheckView.SetTextColor(Color.ParseColor("#dfdfdf"));
                }
            }



            // New listeners are created on every bind and capture the current item, so a recycled
            // row's buttons act on the customer now shown in it.
            holder.CallButton.SetOnClickListener(new CallButtonClick(this, item));
            holder.EmailButton.SetOnClickListener(new EmailButtonClick(this, item));

            // Only positions above 3 animate. A position greater than any already animated
            // (scrolling down) starts 200 px lower and slides to 0 over 300 ms, then becomes
            // mLastPosition; any other is reset to 0 in 1 ms. After position 10 has slid in,
            // binding 11 slides, binding 9 does not.
            if (position > 3)
            {
                if (mLastPosition < position)
                {
                    row.TranslationY = 200;
                    row.Animate().SetInterpolator(new DecelerateInterpolator(1.0f))
                        .TranslationY(0)
                        .SetDuration(300);
                    this.mLastPosition = position;
                }
                else
                {
                    row.TranslationY = -1;
                    row.Animate().SetInterpolator(new DecelerateInterpolator(1.0f))
                                           .TranslationY(0)
                                           .SetDuration(1);
                }
            }




            // Snaps the front layout back to x = 0 at once, clearing any horizontal offset a
            // recycled row may carry.
            holder.frontLayout.Animate().X(0).SetDuration(0);
            
            // A fresh touch listener per bind ties gestures on the whole row to this item and to
            // the current row's layouts and buttons.
            row.SetOnTouchListener(new OnTouchListener(holder.frontLayout, holder.NotificationTopLayout, holder.CallButton, holder.EmailButton, true, item, context, this.oldView));

            // Profile may be null; only a non-null profile flagged as restricted shows the
            // restricted marker.
            if (item.Profile!=null && item.Profile.IsRestricted)
            {
                holder.RestrictedText.Visibility = ViewStates.Visible;
            }
            else
            {
                holder.RestrictedText.Visibility = ViewStates.Gone;
            }
            return row;

        }
        class CheckViewClick : Java.Lang.Object, View.IOnClickListener
        {
            CustomAdapterForNotification adapter;
            Customer customer;
            public CheckViewClick(CustomAdapterForNotification adapter, Customer customer)
            {
                this.adapter = adapter;
                this.customer = customer;
            }
            public void OnClick(View v)
            {
                // The clicked view has to be a Button, because as yields null for any other type.
                var t = v as Button;
                t.SetText(Resource.String.check);

            }
        }
        class EmailButtonClick : Java.Lang.Object, View.IOnClickListener
        {
            CustomAdapterForNotification adapter;
            Customer customer;
            public EmailButtonClick(CustomAdapterForNotification adapter, Customer customer)
            {
                this.adapter = adapter;
                this.customer = customer;
            }
            void View.IOnClickListener.OnClick(View v)
            {
                // A UserName without '@' is treated as not an email address and only raises an
                // alert; UserName must be non-null for this check.
                if (!customer.UserName.Contains("@"))
                {
                    // Click callbacks already run on the UI thread, so RunOnUiThread executes the
                    // dialog call immediately.
                    adapter.context.RunOnUiThread(() =>
                    {
                        JsonConvertionHelper.ShowAlertDialog(adapter.context, "Alert", "Invalid Email Address");
                    });
                    return;
                }
                try
                {
                    // ACTION_SEND with the customer as the only recipient, wrapped in a chooser so
                    // the user picks the mail app; any exception while building or starting it
                    // falls through to the generic alert.
                    var email = new Intent(Android.Content.Intent.ActionSend);
                    email.SetType("plain/text");
                    email.PutExtra(Android.Content.Intent.ExtraEmail, new String[] {
                        customer.UserName});
                    email.PutExtra(Android.Content.Intent.ExtraSubject, "Subject");
                    email.PutExtra(Android.Content.Intent.ExtraText, "");
                    adapter.context.StartActivity(Android.Content.Intent.CreateChooser(email, "Send Email"));
                }
                catch
                {
                    adapter.context.RunOnUiThread(() =>
                    {
                        JsonConvertionHelper.ShowAlertDialog(adapter.context, "Alert", "something wnt wrong..");
                    });
                }
            }
        }
        class CallButtonClick : Java.Lang.Object, View.IOnClickListener
        {
            CustomAdapterForNotification adapter;
            Customer customer;
            public CallButtonClick(CustomAdapterForNotification adapter, Customer customer)
            {
                this.adapter = adapter;
                this.customer = customer;
            }
            void View.IOnClickListener.OnClick(View v)
            {
                // Only an exactly empty Cell is rejected here; a null or whitespace number goes on
                // to the permission check and dial attempt.
                if (customer.ContactNumber.Cell == string.Empty)
                {
                    adapter.context.RunOnUiThread(() =>
                    {
                        JsonConvertionHelper.ShowAlertDialog(adapter.context, "Alert", "Invalid Phone Number!");
                    });
                    return;
                }
                try
                {
                    // Asks the package manager whether the app holds CALL_PHONE; when it is denied
                    // the user just sees an alert and no permission request is made.
                    Permission permission = adapter.context.PackageManager.CheckPermission(Android.Manifest.Permission.CallPhone, adapter.context.PackageName);
                    if (permission == Permission.Denied)
                    {
                        JsonConvertionHelper.ShowAlertDialog(adapter.context, "Alert", "Allow Mirevio to make and manage phone calls.");
                    }
                    else
                    {
                        // ACTION_CALL places the call directly instead of opening the dialer,
                        // which is why it needs the CALL_PHONE check above.
                        var uri = Android.Net.Uri.Parse("tel:" + customer.ContactNumber.Cell);
                        var intent = new Intent(Intent.ActionCall);
                        intent.SetData(uri);
                        adapter.context.StartActivity(intent);
                    }
                }
                catch
                {
                    adapter.context.RunOnUiThread(() =>
                    {
                        JsonConvertionHelper.ShowAlertDialog(adapter.context, "Alert", "something wnt wrong..");
                    });
                }
            }
        }
    }


    /// <summary>
    /// Routes every touch on the row into a GestureDetector built around
    /// GestureListenerImplementation; OnTouch returns the detector's result, which decides whether
    /// the row consumes the event.
    /// </summary>
    internal class OnTouchListener : Java.Lang.Object, View.IOnTouchListener
    {
        GestureDetector gestureDetector;

        RelativeLayout _view;
        RelativeLayout _topView;

        Button _callButton;
        Button _emailButton;
        Customer _customer;

        SelectExistingCustomerActivity _context;
        public OnTouchListener(RelativeLayout view, RelativeLayout topView, Button callButton, Button emailButton, bool isAnimated, Customer customer,
             SelectExistingCustomerActivity context, RelativeLayout oldView)
        {
            _callButton = callButton;
            _emailButton = emailButton;
            _customer = customer;
            _topView = topView;
            _context = context;
            _view = view;
            // Starts animating the front layout to x = 0 as soon as the listener is created.
            _view.Animate().X(0);
            var listener = new GestureListenerImplementation(_view, _topView, _callButton, _emailButton, _customer, _context, oldView);
            gestureDetector = new GestureDetector(listener);
        }
        const int MinDistance = 50;
        public bool OnTouch(View v, MotionEvent e)
        {
            return gestureDetector.OnTouchEvent(e);
        }
    }

    internal class GestureListenerImplementation : GestureDetector.SimpleOnGestureListener
    {
        Button _callButton;
        Button _emailButton;
        Customer _customer;
        SelectExistingCustomerActivity _context;
        RelativeLayout view;
        RelativeLayout topView;

        const int SWIPE_THRESHOLD = 70;
        const int SWIPE_VELOCITY_THRESHOLD = 70;

        public GestureListenerImplementation(RelativeLayout view, RelativeLayout topView, Button callButton, Button emailButton, Customer customer,
                                            SelectExistingCustomerActivity context, RelativeLayout oldView)
        {
            _callButton = callButton;
            _emailButton = emailButton;
            this.topView = topView;
            _context = context;
            _customer = customer;
            this.view = view;
        }
        /// <summary>
        /// OnTouch returns this for the down event; true makes the row consume the gesture, so the
        /// later events, and with them OnSingleTapUp, reach the detector.
        /// </summary>
        public override bool OnDown(MotionEvent e)
        {
            return true;
        }
        public override bool OnSingleTapUp(MotionEvent e)
        {
            // Taps do nothing for the STAFF role (compared after trimming, case-sensitive) but are
            // still reported as handled.
            if (!_context._Vm.GetRole().Trim().Equals("STAFF"))
            {
                // In edit mode a tap flips IsSelected, recolors this row's check mark and adds or
                // removes the customer in the activity's filtered list, keeping that list in step
                // with the flags.
                if (_context._isEditMode)
                {
                    // view is the row's front layout, so the lookup succeeds only if the check
                    // mark sits inside userInfoLayout.
                    var checkView = view.FindViewById<TextView>(Resource.Id.checkView);
                    if (_customer.IsSelected)
                    {
                        _customer.IsSelected = false;
                        checkView.SetTextColor(Color.ParseColor("#dfdfdf"));
                        _context._filteredCustomerList.Remove(_customer);
                    }

                    else
                    {
                        _customer.IsSelected = true;
                        checkView.SetTextColor(Color.ParseColor("#17A2C4"));
                        _context._filteredCustomerList.Add(_customer);
                    }

                    // The select-all button takes the selected color only when every customer in
                    // the adapter's list is selected; an empty list counts as all selected.
                    if (_context._customAdapterforNotification.customerList.All(x => x.IsSelected))
                    {
                        _context._selectAllButton.SetTextColor(Color.ParseColor("#17A2C4"));
                    }
                    else
                    {
                        _context._selectAllButton.SetTextColor(Color.ParseColor("#dfdfdf"));
                    }

                }
                else
                {
                    // Outside edit mode the front layout shrinks toward its current scale minus
                    // 0.07 on both axes over 200 ms, and ImplementRunnable runs when that
                    // animation ends.
                    view.Animate().ScaleXBy(view.ScaleX).ScaleX(view.ScaleX - 0.07f).ScaleYBy(view.ScaleY).ScaleY(view.ScaleY - 0.07f).SetDuration(200).WithEndAction(new ImplementRunnable(_context, _customer, view));
                }
            }
            return true;
        }
        /// <summary>
        /// Scrolls and context clicks are reported as not handled by this listener.
        /// </summary>
        public override bool OnScroll(MotionEvent e1, MotionEvent e2, float distanceX, float distanceY)
        {
            return false;
        }
        public override bool OnContextClick(MotionEvent e)
        {
            return false;
        }


    }
    /// <summary>
    /// Runnable that makes both action buttons visible and enabled when run, for example as an
    /// animation end action.
    /// </summary>
    class ShowButtons : Java.Lang.Object, Java.Lang.IRunnable
    {
        Button callButton, emailButton;
        public ShowButtons(Button callButton, Button emailButton)
        {
            this.callButton = callButton;
            this.emailButton = emailButton;
        }

        void Java.Lang.IRunnable.Run()
        {
            callButton.Visibility = ViewStates.Visible;
            emailButton.Visibility = ViewStates.Visible;
            callButton.Enabled = true;
            emailButton.Enabled = true;
        }
    }
    /// <summary>
    /// Clears the top layout's background and hides both buttons as Invisible, so they keep their
    /// layout space; both are left enabled.
    /// </summary>
    class HideButtons : Java.Lang.Object, Java.Lang.IRunnable
    {
        Button callButton;
        Button emailButton;
        RelativeLayout topView;
        public HideButtons(Button callButton, Button emailButton, RelativeLayout topView)
        {
            this.callButton = callButton;
            this.emailButton = emailButton;
            this.topView = topView;
        }

        void Java.Lang.IRunnable.Run()
        {
            topView.SetBackgroundColor(Color.Transparent);
            callButton.Visibility = ViewStates.Invisible;
            emailButton.Visibility = ViewStates.Invisible;
            callButton.Enabled = true;
            emailButton.Enabled = true;
        }
    }

    /// <summary>
    /// Derives from Java.Lang.Object so it can be stored in View.Tag and recovered on recycled
    /// rows.
    /// </summary>
    public class ViewHolderForNotification : Java.Lang.Object
    {
        public TextView UserNameTextImage { get; set; }
        public TextView UserNameText { get; set; }
        public TextView UserEmailTextImage { get; set; }
        public TextView UserEmailText { get; set; }
        public TextView UserPhoneNumberImageText { get; set; }
        public TextView UserPhoneNumberText { get; set; }
        public TextView UserAddressText { get; set; }
        public TextView UserAddressImageText { get; set; }
        public TextView UserRegisterText { get; set; }
        public TextView DaysText;
        public TextView dayLabel { get; set; }
        public ImageView logoImage { get; set; }
        public TextView CheckView;
        public RelativeLayout frontLayout { get; set; }
        public RelativeLayout NotificationTopLayout { get; set; }
        public Button CallButton { get; set; }
        public Button EmailButton;
        public ImageView RestrictedText;
        
    }

    class ImplementRunnable : Java.Lang.Object, Java.Lang.IRunnable
    {
        SelectExistingCustomerActivity _activity;
        Customer _selectedItem;
        RelativeLayout _parentView;
        public ImplementRunnable(SelectExistingCustomerActivity activity, Customer selectedItem, RelativeLayout parentView)
        {
            _activity = activity;
            _selectedItem = selectedItem;
            _parentView = parentView;
        }
        void Java.Lang.IRunnable.Run()
        {
            // With the tabbed screen open, the tap opens CustomerDetailActivity with the
            // customer's id, name and picture, and the row's scale goes back to 1 after a 1000 ms
            // delay.
            if (_activity._isTabbedScreenOpen)
            {
                Intent intent = new Intent(_activity, typeof(CustomerDetailActivity));
                intent.PutExtra("Object", _selectedItem.Id);
                intent.PutExtra("ActivityName", "Notification");
                intent.PutExtra("name", _selectedItem.FullName);
                intent.PutExtra("image", _selectedItem.ProfilePicture);
                _activity.StartActivityForResult(intent, 0);
                _parentView.Animate().ScaleX(1).ScaleY(1).SetStartDelay(1000);
                return;
            }

            // Otherwise the activity acts as a picker: the chosen customer is returned to the
            // caller as the result and the activity finishes.
            string objectStringValue = _activity.Intent.GetStringExtra("ObjectString");
            Intent intent1 = new Intent(_activity, typeof(AddAppointmentActivity));
            // If the caller passed a serialized appointment under ObjectString, the customer is
            // set on it and the whole appointment goes back as object1; otherwise only the
            // customer goes back as JSON under CustomerObject, so the caller must read the key
            // that matches what it sent.
            if (!string.IsNullOrEmpty(objectStringValue))
            {
                AppointmentCreateViewModel appointment = _activity.DeserializeObject(objectStringValue);
                appointment.SelectedCustomer = _selectedItem;
                objectStringValue = _activity.SerializeObject(appointment);
                intent1.PutExtra("object1", objectStringValue);
            }
            else
            {
                string customerObject = SerializeObject(_selectedItem);
                intent1.PutExtra("CustomerObject", customerObject);
            }
            _activity.SetResult(Result.Ok, intent1);
            _activity.Finish();
        }

        public string SerializeObject(Customer customer)
        {
            // Indented JSON; ReferenceLoopHandling.Ignore skips properties that would loop back to
            // an object already being serialized instead of throwing on the cycle.
            string res = Newtonsoft.Json.JsonConvert.SerializeObject(customer, Newtonsoft.Json.Formatting.Indented,
                                  new Newtonsoft.Json.JsonSerializerSettings
                                  {
                                      ReferenceLoopHandling = Newtonsoft.Json.ReferenceLoopHandling.Ignore
                                  });
            return res;
        }
    }
}
