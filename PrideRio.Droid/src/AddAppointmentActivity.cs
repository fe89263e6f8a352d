/*
 * Declares the state shared by the rest of this partial Android activity: view-model objects, a
 * customer, screen and keypad sizes, counters, dates, lists and flags, plus many references to
 * layouts, buttons, text views, check boxes, list views and adapters. The Activity attribute
 * registers the class under a fixed Java name and gives it a no-title theme. The fields are never
 * given values here: reference fields stay null, numbers stay zero, flags stay false and dates
 * stay DateTime.MinValue until other parts of the class assign them. Any code that reads them
 * first has to allow for these defaults.
 */
using Android.App;
using Android.Content;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.OS;
using Android.Support.V4.Content;
using Android.Util;
using Android.Views;
using Android.Views.Animations;
using Android.Widget;
using PrideRio.Core.Data;
using PrideRio.Core.Data.Models;
using PrideRio.Core.Helpers;
using PrideRio.Core.ViewModel;
using Newtonsoft.Json;
using Square.Picasso;
using StickyListHeaders;
using System;
using System.Collections.Generic;
using Xamarin.Auth;

namespace PrideRio.Droid
{
    [Activity(Label = "AddAppointmentActivity", Name = "com.mirevio.android.AddAppointmentActivity", Theme = "@android:style/Theme.NoTitleBar")]
    public partial class AddAppointmentActivity : Activity 
    {
        /// <summary>
        /// Public, unlike most fields here, so code outside this class can read or replace this
        /// layout reference, and it is null until assigned.
        /// </summary>
        public LinearLayout _selectCustomerTypeLinearLayout;
        /// <summary>
        /// Vm and appointmentCreateViewModelObject have the same type and are separate fields, so
        /// assigning one does not update the other.
        /// </summary>
        public AppointmentCreateViewModel Vm;
        public AppointmentCreateViewModel appointmentCreateViewModelObject;
        /// <summary>
        /// A reference to the Core model type; it stays null until assigned, so reading its members
        /// first throws NullReferenceException.
        /// </summary>
        Customer customer;

        /// <summary>
        /// Both sizes are zero until assigned, and integer division by either of them before then
        /// throws DivideByZeroException.
        /// </summary>
        int screenWidth;
        int screenHeight;
        /// <summary>
        /// Ints here start at 0 until assigned, so a zero quantity count is the state before any
        /// count is set.
        /// </summary>
        int quantityCount;
        /// <summary>
        /// Also an int that starts at zero, so it cannot tell a keypad height that was measured as
        /// zero from one never set.
        /// </summary>
        int keypadheight;

        /// <summary>
        /// These layout references and the view fields that follow stay null until assigned, so
        /// each must be set before a handler touches it.
        /// </summary>
        LinearLayout _newCustomerLinearLayout;
        LinearLayout _existingCustomerLinearLayout;
        LinearLayout _unkownCustomerLinearLayout;
        LinearLayout _selectedDateLinearLayout;
        LinearLayout _selectedTimeLinearLayout;

        /// <summary>
        /// Button references with no handlers attached here; each one needs a value and its
        /// listeners set up elsewhere in the class.
        /// </summary>
        Button _addAppointmentButton;
        Button _nextButton;
        Button _backButton;
        Button _reduceQuantityView;
        Button _addQuantityView;
        Button _notificationButton;
        Button _discountCodeDetailCloseButton;
        Button _editCodeButton;

        /// <summary>
        /// The adapter starts null, so a list that needs it has nothing to show until an instance
        /// is created and attached.
        /// </summary>
        CustomAdapterForTimeList customAdapterForTimeList;

        ImageView _imageView;

        TextView _discountCodeDetailText;
        TextView _selectServiceText;
       
        TextView _newCustomerText;
        TextView _existingCustomerText;
        TextView _unkownCustomerText;
        TextView _selectStaffText;
        TextView _selectCustomerText;
        TextView _selectDateText;
        TextView _selectTimeText;
        TextView _selectServiceImage;
        TextView _selectServiceArrowImage;
        TextView _selectStaffImage;
        TextView _selectStaffArrowImage;
        TextView _selectCustomerImage;
        TextView _selectCustomerArrowImage;
        TextView _selectDateImage;
        TextView _selectTimeImage;
        TextView _quantityText;
        TextView _notificationText;
        TextView _redeemedCodeImage;
        TextView _redeemedCodeText;
        TextView _redeemedCodeArrowImage;
        TextView quantityLabel;
   

        /// <summary>
        /// DateTime fields start as DateTime.MinValue until assigned, so that value marks a date or
        /// time not yet set.
        /// </summary>
        DateTime _currentDate;
        DateTime _selectedItemStartTime;

        RelativeLayout _backButtonLayout;
        RelativeLayout _selectCustomerLinearLayout;
        RelativeLayout _selectStaffLinearLayout;
        RelativeLayout _selectServiceLinearLayout;
        RelativeLayout _quantityLayout;
        RelativeLayout _redeemedCodeLayout;
        RelativeLayout _discountCodeDetailLayout;
        RelativeLayout _loadingLayout;
        RelativeLayout DiscountCouponLayout;

        /// <summary>
        /// Animation objects are null until created, so starting either one earlier throws
        /// NullReferenceException.
        /// </summary>
        Animation _bottomToTopAnimation;
        Animation _topToBottomAnimation;
        CheckBox _notificationCheckBox;

        /// <summary>
        /// Both flags start false, so the reminder option and the customer state read as off until
        /// code sets them.
        /// </summary>
        bool IsSetReminder;
        bool IsCustomer;
        /// <summary>
        /// Initialized to false explicitly; the other bool flags get the same default from the
        /// language.
        /// </summary>
        bool IsKeypadVisible = false;
        /// <summary>
        /// Null until assigned, so code has to create it before it is used.
        /// </summary>
        LocalNotification localNotification;

        /// <summary>
        /// A constant identifier rather than a counter, so a dialog keyed by it always gets the
        /// same id.
        /// </summary>
        const int DATE_DIALOG_ID = 1;

        /// <summary>
        /// Lists and view references stay null until assigned, so code reading them before then
        /// must allow for null.
        /// </summary>
        List<int> AppliedServiceIds;
        List<int> AppliedStaffIds;
        /// <summary>
        /// These strings start null, not empty, so a check for an empty value alone will not catch
        /// the unset case.
        /// </summary>
        string SelectedRecurringTime;
        string StaffAlias;
        /// <summary>
        /// Stays DateTime.MinValue until a recurring date is chosen, like the other DateTime
        /// fields.
        /// </summary>
        DateTime SelectedRecurringDate;
        /// <summary>
        /// Both dates start at DateTime.MinValue, so comparing against that value is the way to
        /// tell whether a date has been chosen.
        /// </summary>
        DateTime SelectedDate;
        /// <summary>
        /// Six TextView references for notes, service, staff, date, time and customer; all are null
        /// until assigned.
        /// </summary>
        TextView NotePointerView;
        TextView ServicePointerView;
        TextView StaffPointerView;
        TextView DatePointerView;
        TextView TimePointerView;
        TextView CustomerPointerView;


      
        /// <summary>
        /// Time and day text views for the daily, weekday and monthly groups; only some slots in
        /// each group are TextViews, and the rest are Buttons declared further down.
        /// </summary>
        TextView FirstDayTimeValueText;
        TextView ThirdDayTimeValueText;
    
        TextView FirstWeekdayTimeValueText;
        TextView FirstWeekdayDayText;
        TextView SecondWeekdayDayText;
        TextView ThirdWeekdayDayText;
        TextView ThirdWeekdayTimeValueText;

        TextView FirstMonthTimeValueText;
        TextView FirstMonthDayText;
        TextView SecondMonthDayText;

        TextView GrandTotalLabel;
        TextView GrandTotalValue;
        TextView ScissorIcon;
        TextView DiscountCodeIcon;
        TextView DialogTotalText;
        TextView DiscountText;
        TextView AppliedDiscountAmountText;
        TextView OrderAddOnArrow;
        TextView ServiceAddOnArrow;
        TextView ServiceAddOnAmountText;
        TextView OrderAddOnAmountText;
        TextView CustomText;
        TextView CustomRepeatDateIcon;
        TextView CustomMonthlyDateCheckText;
        TextView CustomMonthlyDateText;
        TextView CustomMonthlyWeekDayCheckText;
        TextView CustomMonthlyWeekDayText;
        TextView RepeatOnLabel;

        /// <summary>
        /// Editable inputs, so unlike the TextViews their text can be changed by the user and has
        /// to be read back from them.
        /// </summary>
        EditText DiscountOfferCodeText;
        EditText CustomRepeatText;

        Button RecurringButton;
        Button AdditionInformationButton;
        Button DialogCloseButton;
       
        /// <summary>
        /// The second and third daily slots use Button pairs (a button and an icon button), so they
        /// can take click listeners.
        /// </summary>
        Button SecondDayTimeButton;
        Button SecondDayTimeIcon;
        Button ThirdDayDateButton;
        Button ThirdDayDateIcon;

        Button SecondWeekdayTimeButton;
        Button SecondWeekdayTimeIcon;
        Button ThirdWeekdayDateButton;
        Button ThirdWeekdayDateIcon;

        Button SecondMonthTimeButton;
        Button SecondMonthTimeIcon;

        Button SelectButton;
        Button CancelButton;
        Button FirstDayCloseButton;
        Button SecondDayCloseButton;
        Button ThirdDayCloseButton;
        Button FirstWeekDayCloseButton;
        Button SecondWeekDayCloseButton;
        Button ThirdWeekDayCloseButton;
        Button FirstMonthCloseButton;
        Button SecondMonthCloseButton;
        Button DiscountApplyButton;
        Button DiscountCancelButton;
        Button DiscountDialogCloseButton;
        Button ChangeDiscountCodeButton;
        Button ServiceAddOnButton;
        Button OrderAddOnButton;
        Button CustomRepeatDay;
        Button CustomRepeatDate;
        Button CustomLayoutCloseButton;
        /// <summary>
        /// One button for each day of the week, seven in all, each null until assigned.
        /// </summary>
        Button MondayButton;
        Button TuesdayButton;
        Button WednesdayButton;
        Button ThursdayButton;
        Button FridayButton;
        Button SaturdayButton;
        Button SundayButton;

        LinearLayout GrandTotalLayout;
        LinearLayout CustomRepeatLayout;
        LinearLayout CustomWeekLayout;
        LinearLayout CustomMonthLayout;

        /// <summary>
        /// The recurring, day, week and month layouts below are null until assigned, so code that
        /// toggles their visibility must run after that.
        /// </summary>
        RelativeLayout SelectedLayout;
        RelativeLayout RecurringListLayout;

        RelativeLayout FirstMonthLayout;
        RelativeLayout SecondMonthLayout;

        RelativeLayout FirstDayLayout;
        RelativeLayout SecondDayLayout;
        RelativeLayout ThirdDayLayout;

        RelativeLayout FirstWeekDayLayout;
        RelativeLayout SecondWeekDayLayout;
        RelativeLayout ThirdWeekDayLayout;

        RelativeLayout RecurringDialogLayout;
        RelativeLayout AdditionalInfoLayout;
        RelativeLayout CustomDialogForDiscountLayout;
        RelativeLayout EnterDiscountCodeLayout;
        RelativeLayout DiscountAppliedLayout;
        RelativeLayout OrderAddOnLayout;
        RelativeLayout ServiceAddOnLayout;
        RelativeLayout CustomLayout;
        RelativeLayout CustomWeekMonthRepeatLayout;
        RelativeLayout CustomMonthlyDateLayout;
        RelativeLayout CustomMonthlyWeekDayLayout;

        RelativeLayout RecurringLayout;
        RelativeLayout TopParentLayout;

        /// <summary>
        /// Dialog and state flags all start false, so each dialog reads as closed and each option
        /// as off until code sets it.
        /// </summary>
        bool IsRecurringDialogOpen;
        bool IsDiscountDialogOpen;
        bool IsClearRecurringOption;
        bool IsCustomFromUpdated;
        bool IsShortcut;
        ListView RecurringListView;
        ListView TaxListView;
        /// <summary>
        /// The tax list and its adapter start null, so the list view has no data until both are
        /// created and the adapter is attached.
        /// </summary>
        List<Tax> TaxList;
        CustomAdapterForTaxList CustomAdapterForTaxList;
        /// <summary>
        /// A float, so a layout position can hold fractional pixel offsets; it starts at 0.
        /// </summary>
        float LayoutPosition;
        /// <summary>
        /// Zero until assigned, like the other int fields.
        /// </summary>
        int LayoutId;
        CustomAdapterForRecurringAppointment customAdapterForRecurringAppointment;

        /// <summary>
        /// A check box reference, null until assigned, separate from the notification check box
        /// above.
        /// </summary>
        CheckBox EmailCheckBox;
        /// <summary>
        /// The partial namespace path resolves through the enclosing PrideRio namespace to the same
        /// Models namespace imported at the top.
        /// </summary>
        Core.Data.Models.Staff PreSelectedStaff;
        /// <summary>
        /// Null until assigned, like PreSelectedStaff above it, so a null value means nothing was
        /// preselected.
        /// </summary>
        string PreSelectedTime;
        /// <summary>
        /// Defaults to false, so quick-view mode is off unless code turns it on.
        /// </summary>
        bool IsQuickView;
    }
}
