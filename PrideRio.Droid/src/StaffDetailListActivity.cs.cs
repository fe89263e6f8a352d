/*
 * Shows a searchable, filterable list of staff members and lets an admin pick several of them for
 * bulk status changes. Staff are fetched through StaffSearchViewModel on background threads
 * (FillData, ReloadData, ResetData) and then handed, on the UI thread, to
 * CustomAdapterForStaffDetailList, while FilterListData narrows the adapter's list by a filter row
 * index. In edit mode a tap toggles each Staff's IsSelected flag; the menu button gathers the
 * selected items, offers only the actions that fit them, and BulkOperations sends the chosen
 * action before ResetData reloads with the current filter. Outside edit mode a tap opens the
 * detail screen, or, when started with the BusinessHour extra, returns the tapped staff to the
 * caller.
 */
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.OS;
using Android.Runtime;
using Android.Text;
using Android.Widget;
using PrideRio.Core;
using PrideRio.Core.Data.Models;
using PrideRio.Core.Helpers;
using PrideRio.Core.Model;
using PrideRio.Core.ViewModel;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Threading;
using System.Linq;

namespace PrideRio.Droid
{
    [Activity(Label = "StaffDetailListActivity", Theme = "@android:style/Theme.NoTitleBar")]
    public class StaffDetailListActivity : Activity
    {
		/// <summary>
		/// Fetches staff and runs the bulk actions; its StaffList is the full unfiltered list that
		/// every filter is taken from, and IntResult carries the outcome read after a bulk call.
		/// </summary>
		public StaffSearchViewModel Vm;
		/// <summary>
		/// Created anew on each load and null until the first load finishes; its StaffList is the
		/// current filtered view, and FilterList is what the search box narrows from it.
		/// </summary>
		private CustomAdapterForStaffDetailList _customAdapterForStaffDetailList;
		public ListView StaffDetailListView, FilterListView;
		private Button _backButton, _searchButton;
		public Button FilterButton, FilterCancelButton, AddButton, MenuButton,EditButton,SelectAllButton, DeleteButton;
		private RelativeLayout _loadingLayout;
		private RelativeLayout FilterPopupLayout;
		public TextView FilterLabel,EmptyView,FilterText,SelectAllIcon;
		private LinearLayout _searchLayout, _syncLayout;
		private EditText _searchText;
		private Staff staff;
		private List<string> StatusList;
		private List<Staff> StaffList;
		/// <summary>
		/// Staff passed to bulk actions. The menu button rebuilds it from the adapter's IsSelected
		/// flags before showing the action list, so those flags decide the selection.
		/// </summary>
		private List<Staff> SelectedStaffList;
		/// <summary>
		/// FilterListCount holds the counts the view model returns for the filter rows; IdsList
		/// holds the ids sent with the last bulk action.
		/// </summary>
		private List<int> FilterListCount, IdsList;
		private List<BasicFilterOption> FilerOptionList;
		private ListPopupWindow listPopupWindow;
		private ArrayAdapter<string> PopupAdapter;
		private CustomAdapterForFilterStatusList FilterListAdapter;
		/// <summary>
		/// IsEditMode switches item taps from opening details to toggling selection.
		/// IsFilterDialogOpen is set by the two animation factories, not by showing the popup
		/// itself.
		/// </summary>
		public bool IsEditMode,IsAllSelected,IsFilterDialogOpen;
		public RelativeLayout SelectAllLayout;
		/// <summary>
		/// Index of the last chosen filter row; ResetData(true) reapplies it after a reload, and 0
		/// means All.
		/// </summary>
		public int SelectedFilterPosition;
		/// <summary>
		/// Plural staff label from the business settings. It stays null when none is set, so texts
		/// built from it end with just their prefix, e.g. "No Active ".
		/// </summary>
		private string StaffAlias;

		
		/// <summary>
		/// InitializeComponents must run before FillData and before the handlers below, since they
		/// all read the views and lists it creates.
		/// </summary>
		protected override void OnCreate(Bundle savedInstanceState)
		{
			base.OnCreate(savedInstanceState);
			SetContentView(Resource.Layout.StaffListLayout);
			RequestedOrientation = ScreenOrientation.Portrait;
			Window.ClearFlags(Android.Views.WindowManagerFlags.TranslucentStatus);
			Window.AddFlags(Android.Views.WindowManagerFlags.DrawsSystemBarBackgrounds);

			InitializeComponents();
			FillData();

			// Each keystroke narrows the adapter by the search text. The select-all bar is hidden
			// while a search is active, since select all works on the adapter's whole StaffList
			// and resets FilterList; once the text is cleared in edit mode the bar returns and its
			// state is recomputed.
			_searchText.TextChanged += (sender, e) =>
			{
				_searchButton.Visibility = Android.Views.ViewStates.Visible;
				if (Vm.StaffList != null)
				{
						_customAdapterForStaffDetailList.GetFilter(_searchText.Text);
				}
				if (_searchText.Text.Length > 0)
				{
						SelectAllLayout.Visibility = Android.Views.ViewStates.Gone;
				}
				else
						if (IsEditMode)
				{
						CheckItemsSelected();
						SelectAllLayout.Visibility = Android.Views.ViewStates.Visible;
				}
			};

			// Touching the box shows the keyboard and switches from the light-gray placeholder
			// look set in InitializeComponents to black, left-aligned text.
			_searchText.Touch += (sender, e) =>
			{
				Android.Views.InputMethods.InputMethodManager inputManager = (Android.Views.InputMethods.InputMethodManager)GetSystemService(Android.Content.Context.InputMethodService);
				inputManager.ShowSoftInput(_searchText, 0);
				_searchText.RequestFocus();
				_searchText.SetTextColor(Android.Graphics.Color.Black);
				_searchText.Gravity = Android.Views.GravityFlags.Left;
				_searchText.SetCursorVisible(true);
			};

			// Clearing the text fires TextChanged above, which restores the unsearched list; the
			// keyboard is then hidden.
			_searchButton.Click += (sender, e) =>
			{
				_searchText.Text = "";
				_searchButton.Visibility = Android.Views.ViewStates.Gone;
				Android.Views.InputMethods.InputMethodManager inputMethodManager = (Android.Views.InputMethods.InputMethodManager)GetSystemService(Activity.InputMethodService);
						inputMethodManager.HideSoftInputFromWindow(_searchText.WindowToken, 0);
			};

			StaffDetailListView.ItemClick += (sender, e) =>
			{
				// With one header row, list positions are shifted by one: a tap at position 3 maps
				// to StaffList[2].
				if (StaffDetailListView.HeaderViewsCount == 1)
				{
						staff = _customAdapterForStaffDetailList.StaffList[e.Position - 1];
				}
				else
				{
						staff = _customAdapterForStaffDetailList.StaffList[e.Position];
				}
				// When the caller passed BusinessHour=true the list acts as a picker: the tapped
				// staff is serialized into the result intent and this screen closes with Ok.
				var isbusinesshours = Intent.GetBooleanExtra("BusinessHour", false);

				if (isbusinesshours)
				{
					var businessIntent = new Intent(this, typeof(BusinessHourActivity));
					businessIntent.PutExtra("StaffObject", JsonConvertionHelper.SerializeObjectOfStaff(staff));

					base.SetResult(Result.Ok, businessIntent);
					Finish();
				} else 
				if (!IsEditMode)
				{
						var transitionIntent = new Intent(this, typeof(StaffDetailActivity));
						
						transitionIntent.PutExtra("StaffObject", JsonConvertionHelper.SerializeObjectOfStaff(staff));

						StartActivityForResult(transitionIntent, 1);
				}
				else
				{
						// In edit mode a tap flips the staff's IsSelected flag, recolors the name
						// (blue when selected, gray when not) and refreshes the toolbar through
						// CheckItemsSelected.
						TextView staffName = e.View.FindViewById<TextView>(Resource.Id.staffName);
						if (staff.IsSelected)
						{
								staff.IsSelected = false;
								staffName.SetTextColor(Android.Graphics.Color.ParseColor("#b0b0b0"));
								SelectedStaffList.Remove(staff);
						}
						else
						{
								staff.IsSelected = true;
								staffName.SetTextColor(Android.Graphics.Color.ParseColor("#17a2c4"));
								SelectedStaffList.Add(staff);
						}
						CheckItemsSelected();
				}
			};

			_backButton.Click += (a, b) =>
			{
				Finish();
			};

			EditButton.Click += (a, b) =>
			{
				EditButtonClick();
			};

			// The chosen row only filters while FilterLabel reads "Filter", which both
			// FilterButton and FilterText set when they open the popup; the index is stored either
			// way so later reloads can reapply it.
			FilterListView.ItemClick += (sender, e) =>
			{
				SelectedFilterPosition = e.Position;
				if (FilterLabel.Text == "Filter")
				{
					FilterListData(e.Position);
				}
			};

			FilterCancelButton.Click += (a, b) =>
			{
				// Creating this animation also clears IsFilterDialogOpen.
				FilterPopupLayout.StartAnimation(outToTopAnimation());
				FilterPopupLayout.Visibility = Android.Views.ViewStates.Gone;
			};

			FilterButton.Click += (a, b) =>
			{
				// The filter adapter is built by LoadData or ResetData; creating the slide-in
				// animation marks the popup open.
				FilterListView.Adapter = FilterListAdapter;
				FilterPopupLayout.Visibility = Android.Views.ViewStates.Visible;
				FilterPopupLayout.StartAnimation(inFromBottomAnimation());
				FilterLabel.Text = "Filter";
			};

			FilterText.Click += (a, b) =>
			{
				FilterListView.Adapter = FilterListAdapter;
				FilterPopupLayout.Visibility = Android.Views.ViewStates.Visible;
				FilterPopupLayout.StartAnimation(inFromBottomAnimation());
				FilterLabel.Text = "Filter";
			};

			AddButton.Click += (a, b) =>
			{
					// Request code 0: an Ok result makes OnActivityResult reload and reset the
					// filter to All.
					StartActivityForResult(typeof(StaffActivity), 0);
			};

			SelectAllButton.Click += (a, b) =>
			{
					// If every item in the adapter list is already selected the tap clears all,
					// otherwise it selects all. Either way FilterList is reset to the full adapter
					// list, so an active search result is replaced, and the toolbar colors are set
					// here directly instead of through CheckItemsSelected.
					IsAllSelected = _customAdapterForStaffDetailList.StaffList.All(x => x.IsSelected);
					if (IsAllSelected)
					{
							IsAllSelected = false;
							_customAdapterForStaffDetailList.StaffList = _customAdapterForStaffDetailList.StaffList.Select(x =>
							{
									x.IsSelected = false;
									return x;
							}).ToList();
							_customAdapterForStaffDetailList.FilterList = _customAdapterForStaffDetailList.StaffList;
							_customAdapterForStaffDetailList.NotifyDataSetChanged();
							SelectedStaffList.Clear();
							MenuButton.SetTextColor(Android.Graphics.Color.LightGray);
							MenuButton.Enabled = false;
							SelectAllIcon.SetTextColor(Android.Graphics.Color.ParseColor("#dfdfdf"));
							SelectAllButton.SetTextColor(Android.Graphics.Color.ParseColor("#dfdfdf"));
							DeleteButton.SetTextColor(Android.Graphics.Color.ParseColor("#dfdfdf"));
					}
					else
					{
							IsAllSelected = true;
							_customAdapterForStaffDetailList.StaffList = _customAdapterForStaffDetailList.StaffList.Select(x =>
							{
									x.IsSelected = true;
									return x;
							}).ToList();
							_customAdapterForStaffDetailList.FilterList = _customAdapterForStaffDetailList.StaffList;
							_customAdapterForStaffDetailList.NotifyDataSetChanged();
							SelectedStaffList.AddRange(_customAdapterForStaffDetailList.StaffList);
							MenuButton.SetTextColor(Android.Graphics.Color.ParseColor("#17a2c4"));
							MenuButton.Enabled = true;
							SelectAllIcon.SetTextColor(Android.Graphics.Color.ParseColor("#17a2c4"));
							SelectAllButton.SetTextColor(Android.Graphics.Color.ParseColor("#17a2c4"));
							DeleteButton.SetTextColor(Android.Graphics.Color.ParseColor("#17a2c4"));
					}
			};

			_syncLayout.Click += (a, b) =>
			{
					// Sync reloads from the server and keeps the current filter.
					ResetData(true);
			};
		}

		/// <summary>
		/// Runs one bulk action, named by a label from the menu popup, on the selected staff. The
		/// labels compared below must match the strings the menu click handler adds to
		/// PopupAdapter.
		/// </summary>
		private void BulkOperations(string status)
		{
			InternetConnectionDetector cd = new InternetConnectionDetector(Android.App.Application.Context);
			bool IsInternet = cd.isConnectingToInternet();

			if (IsInternet)
			{
				if (status == "ENABLE LOGIN")
				{
					// Enabling login is capped by the StaffLogin add-on count. With a cap of 5 the
					// request stops when 5 staff already have login enabled, or when more than 5
					// are selected (6 selected is stopped, 5 passes).
					var smsList = Vm.StaffList.Where(staff => staff.IsLoginEnable).ToList();
					IdsList = SelectedStaffList.Select(x => x.Id).ToList();
					if (smsList.Count == MainApp.Businessprofile.BusinessAddOn.StaffLogin || IdsList.Count > MainApp.Businessprofile.BusinessAddOn.StaffLogin)
					{
						JsonConvertionHelper.ShowAlertDialog(this, "Alert", "Please Upgrade your Membership to continue.");
						return;
					}
				}

				_loadingLayout.Visibility = Android.Views.ViewStates.Visible;

				// View model calls run off the UI thread; every view change is posted back through
				// RunOnUiThread.
				Thread thread = new Thread(delegate () {
					try
					{
						IdsList = SelectedStaffList.Select(x => x.Id).ToList();
						// Paired labels lead to the same call: ACTIVE and RESTORE both activate,
						// ANYONE CAN BOOK and PUBLIC make staff public, ONLY ADMIN CAN BOOK and
						// PRIVATE make them private.
						if (status == "ACTIVE" || status == "RESTORE")
						{
								Vm.ActiveStaff(IdsList);
						}
						if (status == "SUSPEND")
						{
								Vm.InActiveStaff(IdsList);
						}
						if (status == "DISABLE LOGIN")
						{
								Vm.DisableStaffLogin(IdsList);
						}
						if (status == "ENABLE LOGIN")
						{
								Vm.EnableStaffLogin(IdsList);
						}
						if (status == "MAKE STAFF")
						{
								Vm.DisallowManagerLogin(IdsList);
						}
						if (status == "MAKE MANAGER")
						{
								Vm.AllowManagerLogin(IdsList);
						}
						if (status == "ANYONE CAN BOOK" || status == "PUBLIC")
						{
								Vm.PublicStaff(IdsList);
						}
						if (status == "ONLY ADMIN CAN BOOK" || status == "PRIVATE")
						{
								Vm.PrivateStaff(IdsList);
						}
					}
					catch (Exception e)
					{
						// On failure the overlay is hidden and the mapped message shown; returning
						// here skips the success block below.
						string message = ExceptionHandlerClass.CheckExceptionHandle(e);
						RunOnUiThread(() =>
						{
							_loadingLayout.Visibility = Android.Views.ViewStates.Gone;
							JsonConvertionHelper.ShowAlertDialog(this, "Alert", message);
						});
						return;
					}
					// This runs only when no call above threw. The outcome is read from
					// Vm.IntResult.
					RunOnUiThread(() =>
					{
						_loadingLayout.Visibility = Android.Views.ViewStates.Gone;
						// On success the menu is disabled and the list is reloaded with the
						// current filter, so changed staff stay in view or drop out according to
						// that filter.
						if (Vm.IntResult.IsSuccess)
						{
							MenuButton.Enabled = false;
							MenuButton.SetTextColor(Android.Graphics.Color.LightGray);
							ResetData(true);
						}
						else
						{
							JsonConvertionHelper.ShowAlertDialog(this, "Alert", Vm.IntResult.Message);
						}

					});
				});
				thread.Start();
			}
			else
			{
				ShowIntrenetConnectionDialog("Unable to Connect\n are you connected to internet?\n\n Please Try Again.");
			}
		}

		/// <summary>
		/// Recomputes IsAllSelected and the toolbar colors from the adapter's IsSelected flags: all
		/// selected lights everything, some selected lights the menu and delete buttons, none greys
		/// them and disables the menu. An empty list counts as all selected, since All returns true
		/// for no items.
		/// </summary>
		private void CheckItemsSelected()
		{
			if (_customAdapterForStaffDetailList.StaffList.All(arg => arg.IsSelected))
			{
				IsAllSelected = true;
				MenuButton.SetTextColor(Android.Graphics.Color.ParseColor("#17a2c4"));
				MenuButton.Enabled = true;
				SelectAllIcon.SetTextColor(Android.Graphics.Color.ParseColor("#17a2c4"));
				SelectAllButton.SetTextColor(Android.Graphics.Color.ParseColor("#17a2c4"));
				DeleteButton.SetTextColor(Android.Graphics.Color.ParseColor("#17a2c4"));
			}
			else
			{
				IsAllSelected = false;
				SelectAllIcon.SetTextColor(Android.Graphics.Color.ParseColor("#dfdfdf"));
				SelectAllButton.SetTextColor(Android.Graphics.Color.ParseColor("#dfdfdf"));
				if (_customAdapterForStaffDetailList.StaffList.Any(x => x.IsSelected))
				{
						MenuButton.SetTextColor(Android.Graphics.Color.ParseColor("#17a2c4"));
						DeleteButton.SetTextColor(Android.Graphics.Color.ParseColor("#17a2c4"));
						MenuButton.Enabled = true;
				}
				else
				{
						MenuButton.SetTextColor(Android.Graphics.Color.LightGray);
						MenuButton.Enabled = false;
						DeleteButton.SetTextColor(Android.Graphics.Color.ParseColor("#dfdfdf"));
				}
			}
		}

		/// <summary>
		/// Toggles edit mode. Entering it enables the menu, but CheckItemsSelected at the end then
		/// sets the real state from the current flags.
		/// </summary>
		private void EditButtonClick()
		{
			if (IsEditMode)
			{
				// Leaving edit mode clears every item's IsSelected; the ToList call is what forces
				// the Select lambda to run, and its result is discarded.
				_customAdapterForStaffDetailList.StaffList.Select(c =>
				{
					c.IsSelected = false;
					return c;
				}).ToList();
				EditButton.SetText(Resource.String.IconEdit);
				MenuButton.SetTextColor(Android.Graphics.Color.LightGray);
				MenuButton.Enabled = false;
				IsEditMode = false;
				SelectAllLayout.Visibility = Android.Views.ViewStates.Gone;
			}
			else
			{
				EditButton.SetText(Resource.String.IconAdd);
				MenuButton.Enabled = true;
				IsEditMode = true;
				SelectAllLayout.Visibility = Android.Views.ViewStates.Visible;
			}
			_customAdapterForStaffDetailList.NotifyDataSetChanged();
			CheckItemsSelected();
		}
		/// <summary>
		/// Slide in from bottom
		/// </summary>
		/// <returns></returns>
		public Android.Views.Animations.Animation inFromBottomAnimation()
		{
				// Starts shifted down by 90% of the parent height and slides into place over 300
				// ms. Creating it marks the filter popup open, so it should only be used when
				// showing the popup.
				Android.Views.Animations.Animation inFromBottom;
				inFromBottom = new Android.Views.Animations.TranslateAnimation(
						Android.Views.Animations.Dimension.RelativeToParent, 0.0f,
						Android.Views.Animations.Dimension.RelativeToParent, 0.0f,
						Android.Views.Animations.Dimension.RelativeToParent, 0.9f,
						Android.Views.Animations.Dimension.RelativeToParent, 0.0f);
				IsFilterDialogOpen = true;
				inFromBottom.Duration = 300;
				return inFromBottom;
		}
		/// <summary>
		/// Slide out from Top
		/// </summary>
		/// <returns></returns>
		public Android.Views.Animations.Animation outToTopAnimation()
		{
				// Shifts by the full parent height over 300 ms at constant speed. Creating it
				// marks the popup closed, which FilterListData checks before animating the popup
				// away.
				Android.Views.Animations.Animation outtoTop;
				outtoTop = new Android.Views.Animations.TranslateAnimation(
						Android.Views.Animations.Dimension.RelativeToParent, 0.0f,
						Android.Views.Animations.Dimension.RelativeToParent, 0.0f,
						Android.Views.Animations.Dimension.RelativeToParent, 0.0f,
						Android.Views.Animations.Dimension.RelativeToParent, 1.0f);
				IsFilterDialogOpen = false;
				outtoTop.Duration = 300;
				outtoTop.Interpolator = new Android.Views.Animations.LinearInterpolator();
				return outtoTop;
		}
		/// <summary>
		/// First load. With a connection the overlay appears and a runnable is posted to this
		/// thread's handler after 100 ms; it starts the background fetch that ends in LoadData.
		/// Without a connection the retry dialog opens instead.
		/// </summary>
		private void FillData()
		{
			InternetConnectionDetector cd = new InternetConnectionDetector(this.ApplicationContext);
			bool IsInternet = cd.isConnectingToInternet();
			if (IsInternet)
			{
				_loadingLayout.Visibility = Android.Views.ViewStates.Visible;
				new Handler().PostDelayed(new RunnableImplementationForStaff(this), 100);
			}
			else
			{
				ShowIntrenetConnectionDialog("Unable to Connect\n are you connected to internet?\n\n Please Try Again.");
			}
		}
		/// <summary>
		/// Used by the retry dialog. It fetches on a background thread and runs LoadData afterwards
		/// even after an error, so the list shows whatever Vm.StaffList then holds.
		/// </summary>
		private void ReloadData()
		{
			InternetConnectionDetector cd = new InternetConnectionDetector(this.ApplicationContext);
			bool IsInternet = cd.isConnectingToInternet();
			if (IsInternet)
			{
				_loadingLayout.Visibility = Android.Views.ViewStates.Visible;
				Thread thread = new Thread(delegate () {
					try
					{
						Vm.GetAllStaff(SQLiteConnection.ConnectionString(), false, false);
					}
					catch (Exception e)
					{
						string message = ExceptionHandlerClass.CheckExceptionHandle(e);
						RunOnUiThread(() =>
						{
							ShowIntrenetConnectionDialog(message);
						});

					}
					RunOnUiThread(() =>
					{
						LoadData();
					});
				});
				thread.Start();
			}
			else
			{
				ShowIntrenetConnectionDialog("Unable to Connect\n are you connected to internet?\n\n Please Try Again.");
			}
		}

		/// <summary>
		/// Fetches again and builds a new adapter and new filter options. With IsFilter true the
		/// stored SelectedFilterPosition is reapplied through FilterListData; with false the view
		/// returns to All and position 0.
		/// </summary>
		private void ResetData(bool IsFilter)
		{
			InternetConnectionDetector cd = new InternetConnectionDetector(this.ApplicationContext);
			bool IsInternet = cd.isConnectingToInternet();
			if (IsInternet)
			{
				_loadingLayout.Visibility = Android.Views.ViewStates.Visible;
				Thread thread = new Thread(delegate () {
					try
					{
						Vm.GetAllStaff(SQLiteConnection.ConnectionString(), false, false);
					}
					catch (Exception e)
					{
						string message = ExceptionHandlerClass.CheckExceptionHandle(e);
						RunOnUiThread(() =>
						{
							ShowIntrenetConnectionDialog(message);
						});
					}
					RunOnUiThread(() =>
					{
						StaffList = Vm.StaffList;
						if (StaffList != null)
						{
							if (StaffList.Count == 0)
							{
									StaffDetailListView.Visibility = Android.Views.ViewStates.Gone;
							}
							_customAdapterForStaffDetailList = new CustomAdapterForStaffDetailList(this, 0, StaffList);
						}

						StaffDetailListView.Adapter = _customAdapterForStaffDetailList;
						_loadingLayout.Visibility = Android.Views.ViewStates.Gone;
						StaffDetailListView.EmptyView = EmptyView;
						// Counts from the full list are turned by FilterHelper into the filter
						// rows; the row indexes are what FilterListData switches on.
						if (Vm.StaffList != null)
						{
							FilterListCount = Vm.FilterCount(Vm.StaffList);
							FilerOptionList = FilterHelper.GetStaffFilter(FilterListCount);
							FilterListAdapter = new CustomAdapterForFilterStatusList(this, 0, FilerOptionList);
						}
						if (IsFilter)
						{
							FilterListData(SelectedFilterPosition);
						}
						else
						{
							FilterText.Text = "All";
							EmptyView.Text = "No " + StaffAlias;
							SelectedFilterPosition = 0;
							CheckItemsSelected();
						}
					});
				});
				thread.Start();
			}
			else
			{
				ShowIntrenetConnectionDialog("Unable to Connect\n are you connected to internet?\n\n Please Try Again.");
			}
		}

		/// <summary>
		/// Runs on the UI thread after a fetch. When Vm.StaffList is null the previous adapter, or
		/// none, is kept; an empty list hides the list view, and EmptyView is attached for the
		/// no-data text.
		/// </summary>
		private void LoadData()
		{
			StaffList = Vm.StaffList;
			if (StaffList != null)
			{
				if (StaffList.Count == 0)
				{
					StaffDetailListView.Visibility = Android.Views.ViewStates.Gone;
				}

				_customAdapterForStaffDetailList = new CustomAdapterForStaffDetailList(this, 0, StaffList);

			}
			StaffDetailListView.Adapter = _customAdapterForStaffDetailList;
			_loadingLayout.Visibility = Android.Views.ViewStates.Gone;
			StaffDetailListView.EmptyView = EmptyView;
			if (Vm.StaffList != null)
			{
				FilterListCount = Vm.FilterCount(Vm.StaffList);
				FilerOptionList = FilterHelper.GetStaffFilter(FilterListCount);
				FilterListAdapter = new CustomAdapterForFilterStatusList(this, 0, FilerOptionList);
			}
		}

		/// <summary>
		/// Builds a dialog sized to the display's full pixel width and height;
		/// KeyListenerImplementation makes Back close this whole activity.
		/// </summary>
		public void ShowIntrenetConnectionDialog(string message)
		{
			Dialog dialog = new Dialog(this, Resource.Style.AlertDialogTopCloseTheme);
			dialog.SetContentView(Resource.Layout.IntrenetConnectionDialog);
			dialog.SetOnKeyListener(new KeyListenerImplementation(this));
			TextView dialogMessage = (TextView)dialog.FindViewById(Resource.Id.dialogMessage);
			dialogMessage.Text = message;
			Android.Util.DisplayMetrics metrics = new Android.Util.DisplayMetrics();

			WindowManager.DefaultDisplay.GetMetrics(metrics);
			int width = metrics.WidthPixels;
			int height = metrics.HeightPixels;
			dialog.Window.SetLayout(width, height);

			// The dialog is shown only while the activity is not finishing; the button wiring
			// below runs either way.
			if (!IsFinishing)
			{
					dialog.Show();
			}

			Android.Graphics.Typeface face = Android.Graphics.Typeface.CreateFromAsset(Android.App.Application.Context.Assets, "fonts/fontawesome-webfont.ttf");
			Button tryAgainBtn = (Button)dialog.FindViewById(Resource.Id.tryAgain);
			tryAgainBtn.Typeface = face;
			tryAgainBtn.Click += (a, b) =>
			{
					InternetConnectionDetector cd = new InternetConnectionDetector(this.ApplicationContext);
					bool IsInternet = cd.isConnectingToInternet();
					if (IsInternet)
					{
							// Try Again fetches the list again. The dialog closes only when a
							// connection is detected.
							ReloadData();
							dialog.Hide();
							dialog.Dismiss();
					}
			};
		}

		/// <summary>
		/// Creates the view model and empty lists first, so handlers and filters find non-null
		/// lists before the first fetch, then looks up views and sets their icon fonts. It needs
		/// SetContentView to have run.
		/// </summary>
		private void InitializeComponents()
		{
			Vm = new StaffSearchViewModel();
			Vm.StaffList = new List<Staff>();
			StaffList = new List<Staff>();
			SelectedStaffList = new List<Staff>();
			FilterListCount = new List<int>();
			IdsList = new List<int>();
			FilerOptionList = new List<BasicFilterOption>();
			// This font is used only for the menu button; the other views load their own.
			Android.Graphics.Typeface face = Android.Graphics.Typeface.CreateFromAsset(Android.App.Application.Context.Assets, "fonts/fontawesome-webfont.ttf");

			FilterLabel = FindViewById<TextView>(Resource.Id.FilterLabel);
			EmptyView = FindViewById<TextView>(Resource.Id.Emptyview);
			FilterText = FindViewById<TextView>(Resource.Id.FilterText);
			FilterPopupLayout = FindViewById<RelativeLayout>(Resource.Id.FilterPopupLayout);
			FilterListView = FindViewById<ListView>(Resource.Id.FilterList);
			StaffDetailListView = FindViewById<ListView>(Resource.Id.staffDetailsList);
			StaffDetailListView.SetHeaderDividersEnabled(false);
			_syncLayout = FindViewById<LinearLayout>(Resource.Id.syncLayout);
			_searchLayout = FindViewById<LinearLayout>(Resource.Id.searchLayout);
			_searchButton = (Button)_searchLayout.FindViewById(Resource.Id.searchButton);
			FilterButton = FindViewById<Button>(Resource.Id.FilterButton);
			FilterButton.Typeface = Android.Graphics.Typeface.CreateFromAsset(Android.App.Application.Context.Assets, "fonts/icomoon.ttf");
			FilterCancelButton = FindViewById<Button>(Resource.Id.FilterCancel);
			FilterCancelButton.Typeface = Android.Graphics.Typeface.CreateFromAsset(Android.App.Application.Context.Assets, "fonts/GillSansLight.ttf");
			AddButton = FindViewById<Button>(Resource.Id.addStaff);
			TextView syncButton = FindViewById<TextView>(Resource.Id.syncButton);
			syncButton.Typeface = Android.Graphics.Typeface.CreateFromAsset(Android.App.Application.Context.Assets, "fonts/icomoon.ttf");
			_searchText = (EditText)_searchLayout.FindViewById(Resource.Id.searchText);
			_searchText.Typeface = Android.Graphics.Typeface.CreateFromAsset(Android.App.Application.Context.Assets, "fonts/Roboto-Regular.ttf");
			_searchButton.Typeface = Android.Graphics.Typeface.CreateFromAsset(Android.App.Application.Context.Assets, "fonts/Roboto-Regular.ttf");
			_searchText.SetTextColor(Android.Graphics.Color.LightGray);
			_searchText.SetHintTextColor(Android.Graphics.Color.LightGray);
			_searchText.Hint = "Search Staff";
			// AdjustNothing keeps the layout fixed when the keyboard opens.
			Window.SetSoftInputMode(Android.Views.SoftInput.AdjustNothing);
			SelectAllLayout = FindViewById<RelativeLayout>(Resource.Id.SelectAllLayout);
			SelectAllIcon = (TextView)SelectAllLayout.FindViewById(Resource.Id.selectAll);
			SelectAllIcon.Typeface = Android.Graphics.Typeface.CreateFromAsset(Android.App.Application.Context.Assets, "fonts/icomoon.ttf");
			SelectAllButton = (Button)SelectAllLayout.FindViewById(Resource.Id.selectAllButton);
			DeleteButton = (Button)SelectAllLayout.FindViewById(Resource.Id.DeleteButton);
			DeleteButton.Typeface = Android.Graphics.Typeface.CreateFromAsset(Android.App.Application.Context.Assets, "fonts/icomoon.ttf");
			DeleteButton.Visibility = Android.Views.ViewStates.Gone; // to be diable this button
			MenuButton = SelectAllLayout.FindViewById<Button>(Resource.Id.MenuButton);
			MenuButton.Typeface = face;
			EditButton = FindViewById<Button>(Resource.Id.EditButton);
			EditButton.Typeface = Android.Graphics.Typeface.CreateFromAsset(Android.App.Application.Context.Assets, "fonts/icomoon.ttf");
			MenuButton.Enabled = false;
			MenuButton.SetTextColor(Android.Graphics.Color.LightGray);
			// StatusList only seeds the popup adapter; the menu click clears and refills it before
			// each showing.
			StatusList = new List<string>();
			StatusList.Add("ACTIVE");
			StatusList.Add("SUSPEND");
			PopupAdapter = new ArrayAdapter<string>(this, Resource.Layout.ListCustomDisplayLayout, Resource.Id.listCustomText, StatusList);
			// The popup sits under MenuButton with a 6-pixel offset and a 280-pixel width, and is
			// modal, so it takes touches until dismissed.
			listPopupWindow = new ListPopupWindow(this);
			listPopupWindow.SetAdapter(PopupAdapter);
			listPopupWindow.VerticalOffset = 6;
			listPopupWindow.AnchorView = MenuButton;
			listPopupWindow.Modal = true;
			listPopupWindow.Width = 280;
			MenuButton.Click += (a, b) =>
			{
					// Builds the action list from the selection. Example: two visible staff, one
					// with login enabled, both managers, one private (IsDisable) give ENABLE
					// LOGIN, DISABLE LOGIN, MAKE STAFF, PUBLIC, PRIVATE, SUSPEND. A mix of
					// suspended (IsHiddenFromAdmin) and visible staff gives only SUSPEND and
					// RESTORE. Nothing is shown when nothing is selected.
					SelectedStaffList = _customAdapterForStaffDetailList.StaffList.Where(x => x.IsSelected).ToList();
					if (SelectedStaffList != null && SelectedStaffList.Count > 0)
					{
							PopupAdapter.Clear();
							if (SelectedStaffList.All(x => x.IsHiddenFromAdmin))
							{
									PopupAdapter.Add("RESTORE");
							}
							else if (SelectedStaffList.All(x => !x.IsHiddenFromAdmin))
							{
									if (SelectedStaffList.All(x => x.IsLoginEnable))
									{
											PopupAdapter.Add("DISABLE LOGIN");
									}
									else if (SelectedStaffList.All(x => !x.IsLoginEnable))
									{
											PopupAdapter.Add("ENABLE LOGIN");
									}
									else
									{
											PopupAdapter.Add("ENABLE LOGIN");
											PopupAdapter.Add("DISABLE LOGIN");
									}

									if (SelectedStaffList.All(x => x.IsManager))
									{
											PopupAdapter.Add("MAKE STAFF");
									}
									else if (SelectedStaffList.All(x => !x.IsManager))
									{
											PopupAdapter.Add("MAKE MANAGER");
									}
									else
									{
											PopupAdapter.Add("MAKE STAFF");
											PopupAdapter.Add("MAKE MANAGER");
									}
									// IsDisable marks private staff (filter row 4), so an
									// all-public selection offers ONLY ADMIN CAN BOOK, an
									// all-private one ANYONE CAN BOOK, and a mix offers PUBLIC and
									// PRIVATE.
									if (SelectedStaffList.All(x => !x.IsDisable))
									{
											PopupAdapter.Add("ONLY ADMIN CAN BOOK");
									}
									else if (SelectedStaffList.All(x => x.IsDisable))
									{
											PopupAdapter.Add("ANYONE CAN BOOK");
									}
									else
									{
											PopupAdapter.Add("PUBLIC");
											PopupAdapter.Add("PRIVATE");
									}
									PopupAdapter.Add("SUSPEND");
							}
							else
							{
									PopupAdapter.Clear();
									PopupAdapter.Add("SUSPEND");
									PopupAdapter.Add("RESTORE");
							}
							listPopupWindow.Show();
					}
			};
			listPopupWindow.ItemClick += (sender, e) =>
			{
					// The tapped label goes straight to BulkOperations; the popup is dismissed
					// either way.
					if (PopupAdapter.Count > 0)
					{
							BulkOperations(PopupAdapter.GetItem(e.Position));
					}
					listPopupWindow.Dismiss();
			};
			_backButton = FindViewById<Button>(Resource.Id.backButton);
			_backButton.Typeface = Android.Graphics.Typeface.CreateFromAsset(Android.App.Application.Context.Assets, "fonts/icomoon.ttf");
			FilterText.Text = "All";
			if (MainApp.IsLollipop)
			{
					// SetStatusBarColor needs API 21, so the status bar is only colored when
					// MainApp.IsLollipop is set.
					Window.SetStatusBarColor(Android.Graphics.Color.ParseColor("#bfbfbf"));
					_backButton.SetBackgroundResource(Resource.Drawable.backarrow);
			}
			_loadingLayout = FindViewById<RelativeLayout>(Resource.Id.loadingLayout);
			RelativeLayout headerLayout = FindViewById<RelativeLayout>(Resource.Id.headerView);
			headerLayout.SetBackgroundColor(Android.Graphics.Color.Transparent);
			TextView headerLabel = FindViewById<TextView>(Resource.Id.headerLabel);
			// The alias needs the settings, the alias object and a non-empty plural; otherwise the
			// fixed "Staff" texts are used.
			if (MainApp.BusinessSetting != null && MainApp.BusinessSetting.StaffAlias != null && !string.IsNullOrEmpty(MainApp.BusinessSetting.StaffAlias.plural))
			{
					headerLabel.Text = MainApp.BusinessSetting.StaffAlias.plural;
					_searchText.Hint = "Search " + MainApp.BusinessSetting.StaffAlias.plural;
					SelectAllButton.Text = "Select All " + MainApp.BusinessSetting.StaffAlias.plural;
					EmptyView.Text = "No " + MainApp.BusinessSetting.StaffAlias.plural;
					StaffAlias = MainApp.BusinessSetting.StaffAlias.plural;
			}
			else
			{
					headerLabel.Text = "Staff";
					EmptyView.Text = "No Staff";
					_searchText.Hint = "Search Staff";
			}

			//Managers can not add, edit, select all staff
			if (Vm.GetRole() == "MANAGER")
			{
					AddButton.Visibility = Android.Views.ViewStates.Gone;
					// Invisible rather than Gone keeps the edit button's space in the header.
					EditButton.Visibility = Android.Views.ViewStates.Invisible;
			}
		}

		/// <summary>
		/// Narrows the adapter to one subset of Vm.StaffList by row index: 0 All, 1 Active (not
		/// hidden), 2 Suspended, 3 Public (neither private nor suspended), 4 Private (suspended
		/// ones included), 5 can log in, 6 cannot. Each case also sets the label and the empty
		/// text; any other index leaves the list as is but still runs the steps below.
		/// </summary>
		private void FilterListData(int position)
		{
			if (position == 0)
			{
					_customAdapterForStaffDetailList.StaffList = Vm.StaffList;
					FilterText.Text = "All";
					EmptyView.Text = "No " + StaffAlias;
			}
			if (position == 1)
			{
					_customAdapterForStaffDetailList.StaffList = Vm.StaffList.Where(staff => !staff.IsHiddenFromAdmin).ToList();
					FilterText.Text = "Active";
					EmptyView.Text = "No Active " + StaffAlias;
			}
			if (position == 2)
			{
					_customAdapterForStaffDetailList.StaffList = Vm.StaffList.Where(staff => staff.IsHiddenFromAdmin).ToList();
					FilterText.Text = "Suspended";
					EmptyView.Text = "No Suspended " + StaffAlias;
			}
			if (position == 3)
			{
					_customAdapterForStaffDetailList.StaffList = Vm.StaffList.Where(staff => !staff.IsDisable && !staff.IsHiddenFromAdmin).ToList();
					FilterText.Text = "Public";
					EmptyView.Text = "No Public " + StaffAlias;
			}
			if (position == 4)
			{
					_customAdapterForStaffDetailList.StaffList = Vm.StaffList.Where(staff => staff.IsDisable).ToList();
					FilterText.Text = "Private";
					EmptyView.Text = "No Private " + StaffAlias;
			}
			if(position == 5)
			{
				_customAdapterForStaffDetailList.StaffList = Vm.StaffList.Where(staff => staff.IsLoginEnable ).ToList();
				FilterText.Text = "Who Can Login";
				EmptyView.Text = "No Who Can Login " + StaffAlias;
			}
			if(position == 6)
			{
				_customAdapterForStaffDetailList.StaffList = Vm.StaffList.Where(staff => !staff.IsLoginEnable ).ToList();
				FilterText.Text = "Who Can't Login";
				EmptyView.Text = "No Who Can't Login " + StaffAlias;
			}

			// Resetting FilterList to the new list drops any search narrowing before the redraw.
			_customAdapterForStaffDetailList.FilterList = _customAdapterForStaffDetailList.StaffList;
			_customAdapterForStaffDetailList.NotifyDataSetChanged();
			// The popup is only animated away when it is marked open, so calls from ResetData
			// leave a closed popup alone.
			if (IsFilterDialogOpen)
			{
				FilterPopupLayout.StartAnimation(outToTopAnimation());
				FilterPopupLayout.Visibility = Android.Views.ViewStates.Gone;
			}
			CheckItemsSelected();
		}

		protected override void OnActivityResult(int requestCode, Result resultCode, Intent data)
        {
            // Code 0 comes from AddButton and resets to All; code 1 comes from the detail screen
            // and keeps the current filter. Results other than Ok change nothing.
            if (requestCode == 0)
            {
                if (resultCode == Result.Ok)
                {
					ResetData(false);
				}
            }
			if (requestCode == 1)
			{
				if(resultCode == Result.Ok)
				{
					ResetData(true);
				}
			}
		}

		/// <summary>
		/// Handler payload posted by FillData. Run is invoked on the main thread, so it starts a
		/// background thread for the fetch and posts LoadData back; as in ReloadData, LoadData runs
		/// even after a failure.
		/// </summary>
		private class RunnableImplementationForStaff : Java.Lang.Object, Java.Lang.IRunnable
        {
            private StaffDetailListActivity _activity;
            public RunnableImplementationForStaff(StaffDetailListActivity activity)
            {
                _activity = activity;
            }

            public void Run()
            {
                Thread thread = new Thread(delegate () {
                    try
                    {
                        _activity.Vm.GetAllStaff(SQLiteConnection.ConnectionString(), false, false);
                    }
                    catch (Exception e)
                    {
                        string message = ExceptionHandlerClass.CheckExceptionHandle(e);
                        _activity.RunOnUiThread(() =>
                            {
                                _activity.ShowIntrenetConnectionDialog(message);
                            });

                    }
                    _activity.RunOnUiThread(() =>
                    {
                        _activity.LoadData();
                    });
                });
                thread.Start();
            }
        }

        /// <summary>
        /// Runnable that hides the given loading overlay; since it touches a view, it has to run on
        /// the UI thread.
        /// </summary>
        private class HideLoading : Java.Lang.Object, Java.Lang.IRunnable
        {
            private RelativeLayout _loadingLayout;
            public HideLoading(RelativeLayout loadingLayout)
            {
                _loadingLayout = loadingLayout;
            }

            public void Run()
            {
                _loadingLayout.Visibility = Android.Views.ViewStates.Gone;
            }
        }
        public class KeyListenerImplementation : Java.Lang.Object, IDialogInterfaceOnKeyListener
        {
            StaffDetailListActivity activity;

            public KeyListenerImplementation(StaffDetailListActivity activity)
            {
                this.activity = activity;
            }
            /// <summary>
            /// Back finishes the activity. Returning true for every key consumes all keys, so the
            /// dialog's own Back handling never runs and other keys do nothing.
            /// </summary>
            public bool OnKey(IDialogInterface dialog, [GeneratedEnum] Android.Views.Keycode keyCode, Android.Views.KeyEvent e)
            {
                if (keyCode == Android.Views.Keycode.Back)
                {
                    activity.Finish();
                }
                return true;
            }
        }
    }
}
