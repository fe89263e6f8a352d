/*
 * Partial HomeActivity code that holds the dialog helpers and the Java listener and runnable
 * classes that drive the appointment list. A calendar pick goes through
 * MaterialCalendarDateChangeListener. It clears the filters, checks whether the date still falls
 * in the loaded window (three days before to eleven days after the date that set it), then on a
 * worker thread refreshes or reads bookings through Vm and posts view changes back with
 * RunOnUiThread. RunnableImplementationForReloadData repeats that refresh for a date given as
 * text. A list tap goes through ListViewItemClickListener, whose shrink animation ends in
 * HomeActivityImplementRunnable, which opens a details screen for the tapped booking; all these
 * classes share state by writing straight into the activity's fields.
 */
using Android.App;
using Android.OS;
using System.Threading;
using Android.Views;
using Android.Widget;
using System;
using Android.Graphics;
using Android.Views.Animations;
using MaterialCalendarLibrary;
using Android.Text;
using Android.Content;
using Android.Util;
using Java.Util;
using System.Collections.Generic;
using System.Linq;
using Plugin.Connectivity;
using Android.Runtime;
using Android.Content.PM;
using Java.Lang;
using PrideRio.Core.Data.Models;
using System.Globalization;
using Microsoft.AppCenter.Analytics;


namespace PrideRio.Droid
{
	public partial class HomeActivity : Activity
	{
		/// <summary>
		/// Shows the message dialog for update.
		/// </summary>
		/// <param name="message">Message.</param>
		private void ShowMessageDialogForUpdate(string message)
		{
			// The dialog uses the transparent theme and is made non-cancelable, so Back and
			// outside touches do not close it and the user has to choose one of its two buttons.
			Dialog versionAlertDialog = new Dialog(this, Resource.Style.Theme_Transparent);
			versionAlertDialog.SetContentView(Resource.Layout.VersionAlertMessage);
			versionAlertDialog.SetCancelable(false);
			DisplayMetrics displayMetrics = new DisplayMetrics();
			WindowManager.DefaultDisplay.GetMetrics(displayMetrics); 
			// Window.SetLayout takes width first and height second, so the width here is half the
			// screen height and the height is half the screen width; a 1080 by 1920 portrait
			// screen gives 960 by 540.
			versionAlertDialog.Window.SetLayout(displayMetrics.HeightPixels / 2, displayMetrics.WidthPixels / 2);
			// Show is skipped while the activity is finishing, and any exception it throws is
			// swallowed; the views below are still looked up and wired because the content view
			// was set before this point.
			if(!IsFinishing){
				try
				{
					versionAlertDialog.Show();
				}
				catch
				{		
				}
			}
			TextView versionText = (TextView)versionAlertDialog.FindViewById(Resource.Id.tvMessage);
			versionText.Text = message;
			Button updateButton = (Button)versionAlertDialog.FindViewById(Resource.Id.yes);
			// The update button hides and dismisses the dialog, then opens the store listing
			// address through an ACTION_VIEW intent.
			updateButton.Click += delegate
			{
				versionAlertDialog.Hide();
				versionAlertDialog.Dismiss();
				StartActivity(new Intent(Intent.ActionView, Android.Net.Uri.Parse("https://play.google.com/store/apps/details?id=com.mirevio.android")));;
			};
			Button cancelButton = (Button)versionAlertDialog.FindViewById(Resource.Id.no);
			// Cancel only hides and dismisses the dialog, with no other action.
			cancelButton.Click += delegate
			{
				versionAlertDialog.Hide();
				versionAlertDialog.Dismiss();
			};
		}


		/// <summary>
		/// Built with the application context when the activity instance is created; OnDateSelected
		/// queries it once per date pick before starting its worker thread.
		/// </summary>
		InternetConnectionDetector internetConnectionDetector = new InternetConnectionDetector(Android.App.Application.Context);	

		/// <summary>
		/// Passes the exceptionMessage field and true to
		/// ShowIntrenetConnectionDialogForRefreshData, which decides what the flag does.
		/// </summary>
		private void ShowInternetConnectionDialogForError()
		{
			ShowIntrenetConnectionDialogForRefreshData(exceptionMessage, true);
		}
		/// <summary>
		/// Class implement Key Listiner Implementation
		/// </summary>
		private class KeyListenerImplementation : Java.Lang.Object, IDialogInterfaceOnKeyListener
		{
			/// <summary>
			/// Returning true marks every key event as handled, so a dialog using this listener
			/// ignores Back and every other key.
			/// </summary>
			bool IDialogInterfaceOnKeyListener.OnKey(IDialogInterface dialog, Keycode keyCode, KeyEvent e)
			{
				return true;
			}
		}

		/// <summary>
		/// Reload Data
		/// </summary>
		private class RunnableImplementationForReloadData : Java.Lang.Object, IRunnable
		{
			private HomeActivity _activity;
			/// <summary>
			/// Holds the date text that Run parses with Convert.ToDateTime under the current
			/// culture.
			/// </summary>
			private string _updatedValue;
			private string SqlConnectionString;
			public RunnableImplementationForReloadData(HomeActivity activity,string updatedValue,string SqlConnectionString)
			{
				_activity = activity;
				this.SqlConnectionString = SqlConnectionString;
				_updatedValue = updatedValue;
			}

			/// <summary>
			/// Run starts a new thread at once, so the parsing, the refresh call and the list work
			/// happen off the calling thread, and every view change is posted back with
			/// RunOnUiThread.
			/// </summary>
			void Java.Lang.IRunnable.Run()
			{
				new System.Threading.Thread(new ThreadStart(() =>
				{
					try
					{
						// Text that cannot be parsed throws here, and the outer catch then only
						// hides the loading layout.
						DateTime SelectedDateTime = Convert.ToDateTime(_updatedValue);

						var newDateSelected = SelectedDateTime.ToString();
						bool isDateChange = false;
						// The previous selection is kept in _unselectedDate before _selectedDate
						// is replaced further down.
						_activity._unselectedDate = _activity._selectedDate;

						Java.Util.Date selectedDate = new Java.Util.Date();

						// The branch depends on the current culture's default DateTime text. If it
						// contains a dash, it is read as dd-MM-yyyy, written out as MM/dd/yyyy and
						// parsed back into a Java Date. The trailing time text is ignored, because
						// Java's DateFormat.parse stops once the pattern is matched.
						if (newDateSelected.Contains("-"))
						{
							Java.Text.DateFormat output_date_format = new Java.Text.SimpleDateFormat("dd-MM-yyyy");
							Java.Text.DateFormat input_date_format = new Java.Text.SimpleDateFormat("MM/dd/yyyy");
							Java.Util.Date _date = output_date_format.Parse(newDateSelected);
							var _op = input_date_format.Format(_date);
							Java.Text.SimpleDateFormat simpleDateFormat = new Java.Text.SimpleDateFormat("MM/dd/yyyy");

							selectedDate = simpleDateFormat.Parse(_op);
						}
						else
						{

							// Java Calendar months are zero-based, hence Month - 1.
							// Calendar.Instance starts from the current moment, so the current
							// hour, minute and second stay in the result.
							Java.Util.Calendar _calendar = Java.Util.Calendar.Instance;
							_calendar.Set(SelectedDateTime.Year, SelectedDateTime.Month - 1, SelectedDateTime.Day);

							selectedDate = _calendar.Time;
						}

						// Java Date.Equals compares the full millisecond value, so isDateChange
						// becomes true whenever the two instants differ, not only when the day
						// does.
						if (_activity._selectedDate.Equals(selectedDate))
						{
							isDateChange = false;
						}
						else
						{
							isDateChange = true;
						}

						_activity._selectedDate = selectedDate;

						// The loaded window runs from three days before to eleven days after the
						// chosen date, 15 days in all; choosing day 10 loads day 7 through day 21.
						_activity.startDate = SelectedDateTime.AddDays(-3);
						_activity.endDate = SelectedDateTime.AddDays(11);


						try
						{
								// If this call throws, an alert is shown on the UI thread, but the
								// code below still reads Vm.BookingList in whatever state it is
								// in.
								_activity.Vm.GetBatchToRefreshHome(SQLiteConnection.ConnectionString(), _activity.startDate, _activity.endDate, true, true, true);
						}
						catch
						{
							_activity.RunOnUiThread(() => {
							
							JsonConvertionHelper.ShowAlertDialog(_activity, "Alert", "Something Went Wrong...\n Try After Sometime");
							});
						}

						_activity.RunOnUiThread(() =>
						{
							/*Assign returned appointment list according to specific days and remove duplications*/
							_activity.appointmentFeedList = _activity.Vm.BookingList;

							// The day list is emptied first, so an empty feed leaves an empty day
							// list rather than the days from an earlier load.
							_activity.appointmentDayList.Clear();

							if (_activity.appointmentFeedList.Count > 0)
							{
								// Gives one entry per distinct calendar day with the time
								// stripped, which CalendarDotDecorator receives below.
								_activity.appointmentDayList = _activity.appointmentFeedList.Select(p => p.AppointmentStartTime.Date).Distinct().ToList();
							}

							/*Filter appointment list according to selected date*/
							if (_activity.appointmentFeedList != null && _activity.appointmentFeedList.Count > 0)
							{
								// Bookings are matched by comparing short-date text in the current
								// culture, which is equal exactly when year, month and day agree.
								_activity._appointmentList = _activity.appointmentFeedList.Where(p => p.AppointmentStartTime.ToString("d") == SelectedDateTime.ToString("d")).ToList();
								if (_activity._appointmentList != null && _activity._appointmentList.Count > 0)
								{
									// The weekday is taken from the first appointment of the first
									// matching booking, so that booking needs at least one
									// appointment, or the outer catch takes over; the day label
									// changes only when isDateChange is true.
									var weekDayName = _activity._appointmentList[0].Appointments[0].AppointmentStartTime.DayOfWeek.ToString();

									var monthName = SelectedDateTime.ToString("MMMM");
									var yearPart = SelectedDateTime.ToString("yyyy");
									var calendarDatePart = SelectedDateTime.ToString("dd");

									_activity._monthTextSwitcher.SetText(monthName.ToUpper() + " " + calendarDatePart.ToUpper());													
									if (isDateChange)
									{
										_activity._dayTextSwitcher.SetText(weekDayName.ToUpper());
									}
								}

								// The back button is shown for any chosen date other than today
								// and hidden for today.
								if (SelectedDateTime.Date != DateTime.Now.Date)
								{
									_activity._dateBackButton.Visibility = ViewStates.Visible;
								}
								else
								{
									_activity._dateBackButton.Visibility = ViewStates.Gone;
								}
							}


							// SetAdapter rebinds the list after _appointmentList has been replaced
							// above.
							_activity.SetAdapter();

							_activity.progressBar.ScaleX = 1;
							_activity.progressBar.ScaleY = 1;

							_activity.listHeaderView.Visibility = ViewStates.Gone;

							//Animation on loader
							_activity._loadingLinearLayout.Animate().ScaleX(1.5f).ScaleY(1.5f).Alpha(0).SetDuration(500).WithEndAction(new RunnableImplementation(_activity, _activity._loadingLayout));

							_activity._appointmentListView.Visibility = ViewStates.Visible;
							_activity.filterButton.Visibility = ViewStates.Visible;

							// Decorators are rebuilt only when isInWeekDate is false; this class
							// reads that field as the last date pick left it and never sets it.
							if (!_activity.isInWeekDate)
							{
								_activity.materialCalendar.RemoveDecorators();
								_activity.materialCalendar.AddDecorator(new CalendarDayDecorator());
								_activity.materialCalendar.AddDecorator(new CalendarDotDecorator(_activity.appointmentDayList, _activity));
								_activity.materialCalendar.AddDecorator(new RangeDecorator(_activity.startDate, _activity.endDate));

							}
						});
					}
					catch
					{
						// Any failure above only hides the loading layout; the list and header
						// labels keep their previous content.
						_activity.RunOnUiThread(() =>
						{
							_activity._loadingLayout.Visibility = ViewStates.Gone;
						});
					}

				})).Start();

			}
		}


		/// <summary>
		/// Handler class to exit from app
		/// </summary>
		private class ExitAppHandler : Java.Lang.Object, IRunnable
		{
			/// <summary>
			/// Run does nothing but clear IsExitFromApp on this activity.
			/// </summary>
			HomeActivity activity;
			public ExitAppHandler(HomeActivity activity)
			{
				this.activity = activity;
			}
			public void Run()
			{
				activity.IsExitFromApp = false;
			}
		}

		/// <summary>
		/// Class implement list view item click listener
		/// </summary>
		private class ListViewItemClickListener : Java.Lang.Object, AdapterView.IOnItemClickListener
		{
			HomeActivity _activity;
			View parentView;
			public ListViewItemClickListener(HomeActivity activity)
			{
				_activity = activity;
			}

			/// <summary>
			/// Set on item click listener
			/// </summary>
			/// <param name="parent">Parent.</param>
			/// <param name="view">View.</param>
			/// <param name="position">Position.</param>
			/// <param name="id">Identifier.</param>
			void AdapterView.IOnItemClickListener.OnItemClick(AdapterView parent, View view, int position, long id)
			{
				try
				{
					// The row view has to be a LinearLayout; any other type makes the cast throw,
					// and the empty catch then ignores the click.
					parentView = (LinearLayout)view;

					// List positions are one higher than data indexes, so position 1 selects index
					// 0. FilterList is used while a filter is active, and _sortedList otherwise.
					if (_activity.isFilterList)
					{
						_activity.SelectedBookingItem = _activity.FilterList[position - 1];
					}
					else
					{
						_activity.SelectedBookingItem = _activity._sortedList[position - 1];
					}

					// The list is disabled so that a second tap cannot start another open while
					// the row animates; HomeActivityImplementRunnable enables it again after
					// launching the details screen.
					_activity._appointmentListView.Enabled = false;
					// From scale 1 the row shrinks to 0.93 wide and 0.9 high over 200 ms, and
					// HomeActivityImplementRunnable runs when the animation ends.
					parentView.Animate().ScaleXBy(parentView.ScaleX).ScaleX(parentView.ScaleX - 0.07f).ScaleYBy(parentView.ScaleY).ScaleY(parentView.ScaleY - 0.1f).SetDuration(200).WithEndAction(new HomeActivityImplementRunnable(_activity, _activity.SelectedBookingItem, parentView));
				}
				catch
				{ }
			}
		}

		/// <summary>
		/// Runs when the tapped row's shrink animation ends: it opens the right details screen for
		/// the booking, then restores the row and the list.
		/// </summary>
		public class HomeActivityImplementRunnable : Java.Lang.Object, IRunnable
		{
			private HomeActivity _activity;
			private Booking _selectedBookingItem;
			private Intent intent;
			private View _parentView;
			public HomeActivityImplementRunnable(HomeActivity activity, Booking selectedBookingItem, View parentView)
			{
				_activity = activity;
				_selectedBookingItem = selectedBookingItem;
				_parentView = parentView;
			}

			void Java.Lang.IRunnable.Run()
			{
				try
				{
					// The booking is serialized to text and sent to the details screen as the
					// "object" extra.
					var object_Booking = JsonConvertionHelper.SerializeObjectOfBooking(_selectedBookingItem);

					// Select followed by Count counts every appointment in the booking, repeated
					// OrderId values included. More than one opens
					// GroupAppointmentDetailsActivity; one or none opens
					// AppointmentDetailsActivity.
					var indiviCount = _selectedBookingItem.Appointments.Select(p => p.OrderId).Count();

					if (indiviCount > 1)
					{
						intent = new Intent(Android.App.Application.Context, typeof(GroupAppointmentDetailsActivity));
					}
					else
					{
						intent = new Intent(Android.App.Application.Context, typeof(AppointmentDetailsActivity));
					}

					intent.PutExtra("object", object_Booking);
					// Request code 1 marks this launch when the details screen returns a result to
					// the activity.
					_activity.StartActivityForResult(intent, 1);

					// The row grows back to full size over 500 ms after a 500 ms delay, and the
					// list accepts taps again right away.
					_parentView.Animate().ScaleX(1).ScaleY(1).SetDuration(500).SetStartDelay(500);
					_activity._appointmentListView.Enabled = true;
				}
				catch
				{ }
			}
		}

		/// <summary>
		/// Class listens for date selection on the calendar
		/// </summary>
		private class MaterialCalendarDateChangeListener : Java.Lang.Object, IOnDateSelectedListener
		{
			public HomeActivity _activity;
			/// <summary>
			/// Taken once when the listener is built; picks are compared against this day to decide
			/// whether the back button can be hidden.
			/// </summary>
			private Java.Util.Date currentDate;
			private string SqlConnectionString;
			public MaterialCalendarDateChangeListener(HomeActivity activity, string SqlConnectionString)
			{
				_activity = activity;
				this.SqlConnectionString = SqlConnectionString;
				currentDate = new Java.Util.Date();
			}

			public void OnDateSelected(MaterialCalendarView p0, CalendarDay p1, bool p2)
			{
				try
				{
					// A new pick resets the filter button colour and clears every filter list and
					// filter value, both on the activity and on viewModelObject.
					_activity.filterButton.SetTextColor(Android.Graphics.Color.White);
					_activity._clearFilterButton.Visibility = ViewStates.Gone;

					//Clear model object
					_activity.FilterList.Clear();
					_activity.StaffFilterList.Clear();
					_activity.ServiceFilterList.Clear();
					_activity.filterArrivalStatus = 0;
					_activity.StatusType = null;
					_activity.filterReminderOption = null;
					_activity.isFilterList = false;
					_activity.viewModelObject.AppointmentStatus = null;
					_activity.viewModelObject.StaffList = null;
					_activity.viewModelObject.ReminderOption = null;
					_activity.viewModelObject.ServiceList = null;
					_activity.viewModelObject.ArrivalStatusList = null;

				//Animation state
					_activity._monthTextSwitcher.Enabled = false;
					// These header controls, along with the month switcher above, are disabled
					// here; nothing in this method enables them again.
					_activity._dateBackButton.Enabled = false;
					_activity._addAppointmentButton.Enabled = false;
					_activity._addAppointmentImageButton.Enabled = false;
					_activity._dayTextSwitcher.Enabled = false;
					_activity._menuButton.Enabled = false;
					_activity._parentContainerRelativeLayout.Enabled = false;

					// The list is cleared and the adapter notified, so the old day's rows
					// disappear before the new data arrives.
					_activity._appointmentList.Clear();
					_activity._customAdapter.NotifyDataSetChanged();

					// The old selection is moved into _unselectedDate, and the slide direction
					// further down compares it with the pick.
					Java.Util.Date oldDate = _activity._selectedDate;
					_activity._unselectedDate = oldDate;

					// An open calendar is closed: the mask is hidden, the header labels are shown
					// again and the calendar container moves to Y -2000 over 400 ms.
					if (_activity.IsCalendarShow)
					{
						//Animation to hide calendar
						_activity.calendarBackgroundMask.Visibility = ViewStates.Gone;
						_activity.IsCalendarShow = false;
						//To show title and day
						_activity._monthTextSwitcher.Visibility = ViewStates.Visible;
						_activity._dayTextSwitcher.Visibility = ViewStates.Visible;
						_activity._calendarText.SetTextColor(Android.Graphics.Color.White);
						//calendar hide instantly
						_activity._containerRelativeLayout.Animate().Y(-2000).SetDuration(400);
						_activity._imageView.Alpha = 0.5f;

						//calendar slide down animation
						if (_activity.IsListviewBottomSwipeAnimation)
						{
							// If the list had been swiped to the bottom, it returns to Y 0 and the
							// flag is cleared.
							_activity._appointmentListView.Animate().Y(0);

							_activity.IsListviewBottomSwipeAnimation = false;
						}
						else
						{
							// Otherwise the list and the button view animator move up by
							// screenHeight from the list's current Y.
							_activity._appointmentListView.Animate().YBy(_activity._appointmentListView.GetY()).Y(_activity._appointmentListView.GetY() - _activity.screenHeight);
							_activity._buttonViewAnimator.Animate().YBy(_activity._appointmentListView.GetY()).Y(_activity._appointmentListView.GetY() - _activity.screenHeight);

						}

					}
					// The DATE_FORMAT text is parsed with the invariant "d" pattern, MM/dd/yyyy.
					// If DATE_FORMAT produces any other shape, ParseExact throws and the outer
					// catch drops the whole date change.
					_activity.newSelectedDateString = _activity.DATE_FORMAT.Format(p1.Date);
					_activity._selectedDate = p1.Date;

					_activity.selectedDateTime = DateTime.ParseExact(_activity.newSelectedDateString, "d", CultureInfo.InvariantCulture);

					//Filter appointment list
					if (_activity.appointmentFeedList != null && _activity.appointmentFeedList.Count > 0)
					{
						// Filters the already loaded feed at once, so rows can show before the
						// refresh finishes.
						_activity._appointmentList = _activity.appointmentFeedList.Where(p => p.AppointmentStartTime.ToString("d") == _activity.selectedDateTime.ToString("d")).ToList();
					}

					//Check selected date
					_activity.newSelectedDateString = _activity.DATE_FORMAT.Format(p1.Date);
					_activity.selectedDateTime = DateTime.ParseExact(_activity.newSelectedDateString, "d", CultureInfo.InvariantCulture);


					// The range check includes both ends. If a pick of day 4 set the window to day
					// 1 through day 15, a pick of day 15 keeps it. A pick of day 16 moves it to
					// day 13 through day 27 and marks a reload.
					if (_activity.selectedDateTime >= _activity.startDate && _activity.selectedDateTime <= _activity.endDate)
					{
						_activity.isInWeekDate = true;
					}
					else
					{
						_activity.isInWeekDate = false;
						_activity.startDate = _activity.selectedDateTime.AddDays(-3);
						_activity.endDate = _activity.selectedDateTime.AddDays(11);
					}

					try
					{
						if (!_activity.isInWeekDate)
						{
							// Outside the window the loader covers the hidden list while data
							// loads; inside it, the loader is hidden and the progress bar scale is
							// reset.
							_activity._loadingLayout.Visibility = ViewStates.Visible;
							_activity._loadingLayout.BringToFront();
							_activity._appointmentListView.Visibility = ViewStates.Gone;
						}
						else
						{
							_activity.progressBar.ScaleX = 1;
							_activity.progressBar.ScaleY = 1;
							_activity._loadingLayout.Visibility = ViewStates.Gone;
						}

						// Connectivity is read once on the UI thread, and the worker thread uses
						// this captured value to choose its branch.
						var isInternetPresent = _activity.internetConnectionDetector.isConnectingToInternet();
						if (isInternetPresent)
						{
							_activity.HideInternetConnectionTemplate();

						}

						// The ThreadStart delegate is an async lambda, so the thread returns at
						// the first await and the rest runs wherever that await resumes; the try
						// inside still catches its exceptions.
						new System.Threading.Thread(new ThreadStart(async () =>
						{
							try
							{

								// Label code below uses this copy of the date taken when the
								// thread starts.
								DateTime SelectedDateTime = _activity.selectedDateTime;


								//Filter appointment list
								if (isInternetPresent)
								{
									_activity.RunOnUiThread(() =>
									{
										_activity.HideInternetConnectionTemplate();
									});

									try
                                    {
										// On failure an alert is shown, but the code below still
										// reads Vm.BookingList.
										await _activity.Vm.GetBatchToRefreshHome(SQLiteConnection.ConnectionString(), _activity.startDate, _activity.endDate,true,true,true);
                                    }
									catch
									{
										_activity.RunOnUiThread(() => {

											JsonConvertionHelper.ShowAlertDialog(_activity, "Alert", "Something Went Wrong...\n Try After Sometime");
										});
									}

									// This repeats the reload path, except that the day label is
									// not set here; the slide animation code further down sets it.
									_activity.RunOnUiThread(() =>
									{
										/*Assign returned appointment list according to specific days and remove duplications*/
										_activity.appointmentFeedList = _activity.Vm.BookingList;

										_activity.appointmentDayList.Clear();

										if (_activity.appointmentFeedList.Count > 0)
										{
											_activity.appointmentDayList = _activity.appointmentFeedList.
												 Select(p => p.AppointmentStartTime.Date).Distinct().ToList();
										}

										/*Filter appointment list according to selected date*/
										if (_activity.appointmentFeedList != null && _activity.appointmentFeedList.Count > 0)
										{
											_activity._appointmentList = _activity.appointmentFeedList.Where(p => p.AppointmentStartTime.ToString("d") == SelectedDateTime.ToString("d")).ToList();
											if (_activity._appointmentList != null && _activity._appointmentList.Count > 0)
											{
												var weekDayName = _activity._appointmentList[0].Appointments[0].AppointmentStartTime.DayOfWeek.ToString();

												var monthName = SelectedDateTime.ToString("MMMM");
												var yearPart = SelectedDateTime.ToString("yyyy");
												var calendarDatePart = SelectedDateTime.ToString("dd");

												_activity._monthTextSwitcher.SetText(monthName.ToUpper() + " " + calendarDatePart.ToUpper());

											}

											if (SelectedDateTime.Date != DateTime.Now.Date)
											{
												_activity._dateBackButton.Visibility = ViewStates.Visible;
											}
											else
											{
												_activity._dateBackButton.Visibility = ViewStates.Gone;
											}
										}
									});
								}
								else
								{
									// Offline, the user sees a toast, the no-connection template
									// replaces the add-appointment header button, and bookings for
									// the same window are read with GetBookingList.
									_activity.RunOnUiThread(() =>
									{
										Toast.MakeText(_activity, "No Internet Connection!", ToastLength.Short).Show();
										_activity.ShowNoInternetConnectionTemplate();
										_activity.HideAddAppointmentHeaderButton();
									});

									_activity.appointmentDayList.Clear();

										_activity.Vm.GetBookingList(SQLiteConnection.ConnectionString(), _activity.startDate, _activity.endDate, true);
										
									
									// The feed is replaced only when that read returns bookings,
									// so an empty result keeps the feed from the previous load.
									if (_activity.Vm.BookingList.Count > 0)
                                        {
                                            if (_activity.Vm.BookingList.Count > 0)
                                            {
                                                _activity.appointmentFeedList = _activity.Vm.BookingList;

                                                if (_activity.appointmentFeedList.Count > 0)
                                                {
                                                    _activity.appointmentDayList = _activity.appointmentFeedList.
                                                         Select(p => p.AppointmentStartTime.Date).Distinct().ToList();
                                                }
                                            }
                                        }

                                        // _appointmentList starts empty, so if there is no feed
                                        // the count checks below see zero rows.
                                        _activity._appointmentList = new List<Booking>();

                                        /*Filter appointment list according to selected date*/
                                        if (_activity.appointmentFeedList != null && _activity.appointmentFeedList.Count > 0)
                                        {
                                            _activity._appointmentList = _activity.appointmentFeedList.Where(p => p.AppointmentStartTime.ToString("d") == _activity.selectedDateTime.ToString("d")).ToList();

                                            _activity.RunOnUiThread(() =>
                                            {
                                                if (SelectedDateTime.Date != DateTime.Now.Date)
                                                {
                                                    _activity._dateBackButton.Visibility = ViewStates.Visible;
                                                }
                                                else
                                                {
                                                    _activity._dateBackButton.Visibility = ViewStates.Gone;
                                                }
                                            });
                                        }



                                        var weekDayName = SelectedDateTime.ToString("dddd");

										var monthName = SelectedDateTime.ToString("MMMM");
										var yearPart = SelectedDateTime.ToString("yyyy");
										var calendarDatePart = SelectedDateTime.ToString("dd");

										// Only the month label is set here in the offline path.
										_activity.RunOnUiThread(() =>
										{
											_activity._monthTextSwitcher.SetText(monthName.ToUpper() + " " + calendarDatePart.ToUpper());
										});

									

								}

								var dateTime = "";
								if (_activity._appointmentList.Count > 0)
								{
									dateTime = _activity._appointmentList[0].Appointments[0].AppointmentStartTime.ToString("dddd");
								}

								_activity.RunOnUiThread(() =>
								{
									// An empty day makes the filter button invisible, which keeps
									// its space, shows the header view and enables its add button;
									// a day with rows shows the filter button and hides the add
									// button and the button view animator.
									if (_activity._appointmentList.Count == 0)
									{

										_activity.filterButton.Visibility = ViewStates.Invisible;
										_activity.listHeaderView.Visibility = ViewStates.Visible;
										_activity._addAppointmentHeaderButton.Enabled = true;

									}
									else
									{
										_activity.filterButton.Visibility = ViewStates.Visible;
										_activity._addAppointmentButton.Visibility = ViewStates.Gone;
										_activity.listHeaderView.Visibility = ViewStates.Gone;
										_activity._buttonViewAnimator.Visibility = ViewStates.Gone;
									}

									//Animation on loader
									_activity._loadingLinearLayout.Animate().ScaleX(1.5f).ScaleY(1.5f).Alpha(0).SetDuration(500).WithEndAction(new RunnableImplementationOnDateChange(_activity, _activity._loadingLayout));

									// The loader animation above matches the reload path but ends
									// in RunnableImplementationOnDateChange; SetAdapter then
									// rebinds the list.
									_activity.SetAdapter();

									string dayName = _activity.dayNameFormat.Format(p1.Date);



									// The full day name, the month name and the two-digit day come
									// from the picked Java date, formatted with the device's
									// default locale.
									Java.Text.SimpleDateFormat outDateFormat = new Java.Text.SimpleDateFormat("EEEE");
									var NewdayName = outDateFormat.Format(p1.Date);

									Java.Text.SimpleDateFormat outDateFormat1 = new Java.Text.SimpleDateFormat("MMMM");
									var calendarMonthPart = outDateFormat1.Format(p1.Date);

									Java.Text.SimpleDateFormat outDateFormat2 = new Java.Text.SimpleDateFormat("dd");
									var calendarDatePart = outDateFormat2.Format(p1.Date);
									try
									{
										// If the old date is later than the pick, the list slides
										// in from the left and the labels use the left-to-right
										// animations. If it is earlier, everything comes from the
										// right. Equal dates skip both branches and leave the
										// labels as they were.
										if (_activity._unselectedDate.CompareTo(p1.Date) > 0)
										{

											_activity._appointmentListView.Visibility = ViewStates.Visible;
											_activity._dateBackButton.Visibility = ViewStates.Visible;


											_activity.CalendarDateChangedLeftAnimation(dayName);

											//AppointmentList animation
											_activity._appointmentListView.SetX(-_activity.screenWidth);
											_activity._appointmentListView.Animate().X(0).SetDuration(200);



											//Day textswitcher animation
											_activity._dayTextSwitcher.SetInAnimation(Android.App.Application.Context, Resource.Animation.in_from_left);
											_activity._dayTextSwitcher.SetOutAnimation(Android.App.Application.Context, Resource.Animation.out_to_right);

											//Month textswitcher animation
											_activity._monthTextSwitcher.SetInAnimation(Android.App.Application.Context, Resource.Animation.in_from_left);
											_activity._monthTextSwitcher.SetOutAnimation(Android.App.Application.Context, Resource.Animation.out_to_right);

											// When the month text equals lastMonthName, the month
											// switcher's animations are cleared so only the day
											// label moves; lastMonthName is updated in both cases.
											if (_activity.lastMonthName == calendarMonthPart)
											{
												_activity._monthTextSwitcher.InAnimation = null;//Animate only day switcher animation
												_activity._monthTextSwitcher.OutAnimation = null;
												_activity.lastMonthName = calendarMonthPart;
											}
											else
											{
												_activity._monthTextSwitcher.SetInAnimation(Android.App.Application.Context, Resource.Animation.in_from_left);
												_activity._monthTextSwitcher.SetOutAnimation(Android.App.Application.Context, Resource.Animation.out_to_right);
												_activity.lastMonthName = calendarMonthPart;
											}

											//Set value on textswitcher
											_activity._dayTextSwitcher.SetText(NewdayName.ToUpper());
											_activity._monthTextSwitcher.SetText(calendarMonthPart.ToUpper() + " " + calendarDatePart.ToUpper());

											//when new date is selected  - select specific date from calendar.
											_activity._calendar.TimeInMillis = p1.Date.Time;

											// The back button is hidden when the pick formats to
											// the same DATE_FORMAT text as currentDate.
											if (_activity.DATE_FORMAT.Format(currentDate) == _activity.DATE_FORMAT.Format(p1.Date))
											{
												_activity._dateBackButton.Visibility = ViewStates.Gone;
											}
										}

										else if (_activity._unselectedDate.CompareTo(p1.Date) < 0)
										{


											_activity._appointmentListView.Visibility = ViewStates.Visible;
											_activity._dateBackButton.Visibility = ViewStates.Visible;

											// Mirrors the branch above with right-side animations:
											// the list starts one screen width to the right and
											// slides to X 0 over 200 ms.
											_activity.CalendarDateChangedRightAnimation(dayName);

											//AppointmentList animation
											_activity._appointmentListView.SetX(_activity.screenWidth);
											_activity._appointmentListView.Animate().X(0).SetDuration(200);

											//Day textswitcher animation
											_activity._dayTextSwitcher.SetInAnimation(Android.App.Application.Context, Resource.Animation.in_from_right);
											_activity._dayTextSwitcher.SetOutAnimation(Android.App.Application.Context, Resource.Animation.out_to_left);

											if (_activity.lastMonthName == calendarMonthPart)
											{
												_activity._monthTextSwitcher.InAnimation = null;//Animate only day switcher animation
												_activity._monthTextSwitcher.OutAnimation = null;
												_activity.lastMonthName = calendarMonthPart;
											}
											else
											{
												_activity._monthTextSwitcher.SetInAnimation(Android.App.Application.Context, Resource.Animation.in_from_right);
												_activity._monthTextSwitcher.SetOutAnimation(Android.App.Application.Context, Resource.Animation.out_to_left);
												_activity.lastMonthName = calendarMonthPart;
											}

											_activity._dayTextSwitcher.SetText(NewdayName.ToUpper());
											_activity._monthTextSwitcher.SetText(calendarMonthPart.ToUpper() + " " + calendarDatePart.ToUpper());

											//when new date is selected  - select specific date from calendar.
											_activity._calendar.TimeInMillis = p1.Date.Time;

											if (_activity.DATE_FORMAT.Format(currentDate) == _activity.DATE_FORMAT.Format(p1.Date))
											{
												_activity._dateBackButton.Visibility = ViewStates.Gone;
											}

										}
									}
									catch
									{}

									// The refresh button is shown, and its animation started, only
									// when bookingDateList holds an entry on the same day as the
									// pick.
									if (_activity.bookingDateList.Count > 0)
									{
										var isPresent = _activity.bookingDateList.Where(x =>
										{

											var bookingDate = x;
											return bookingDate.Date == _activity.selectedDateTime.Date;
										}).ToList();

										if (isPresent.Count > 0)
										{
											_activity.refreshListButton.Visibility = ViewStates.Visible;
											_activity.LoadAnimationOnRefresh();
										}
									}

									// After the window has moved, the calendar decorators are
									// rebuilt with the new day list and the new start and end
									// dates.
									if (!_activity.isInWeekDate)
									{
										_activity.materialCalendar.RemoveDecorators();
										_activity.materialCalendar.AddDecorator(new CalendarDayDecorator());
										_activity.materialCalendar.AddDecorator(new CalendarDotDecorator(_activity.appointmentDayList, _activity));
										_activity.materialCalendar.AddDecorator(new RangeDecorator(_activity.startDate, _activity.endDate));
									}
								});

							}
							catch
							{ }

						})).Start();
					}
					catch
					{ }
				}
				catch
				{ }
			}
		}
	}
}
