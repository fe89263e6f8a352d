/*
 * Collects a weekly work schedule for one schedule group: for each checked weekday the user picks
 * one or more start and end time pairs, chooses services and staff in separate selection
 * activities, and submits everything together. OnCreate first builds state in
 * InitializeComponents, then applies the launching Intent's extras in FillData, then wires every
 * control. All time fields share the CurrentView field: a click stores the target TextView and
 * opens a TimePickerDialog, and the picker callback writes a 12-hour string into that view.
 * SaveSchedule later parses those strings back with ConvertStringToTime and fills
 * Vm.WorkScheduleTemp day by day. It then hands the group, staff and service ids to the view model
 * on a worker thread and closes with Result.Ok on success.
 */
namespace PrideRio.Droid
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Threading;
    using PrideRio.Core;
    using PrideRio.Core.Data.Models;
    using PrideRio.Core.ViewModel;
    using Android.App;
    using Android.Content;
    using Android.Graphics;
    using Android.OS;
    using Android.Runtime;
    using Android.Views;
    using Android.Widget;
    using Service = PrideRio.Core.Data.Models.Service;

    /// <summary>
    /// The no-title theme removes the system title bar, so the header row from the layout is the
    /// only title; InitializeComponents sets its text to "Schedule".
    /// </summary>
    [Activity(Label = "AddRegularScheduleActivity", Theme = "@android:style/Theme.NoTitleBar")]
    public class AddRegularScheduleActivity : Activity
    {
        /// <summary>
        /// Receives the validated time slots in WorkScheduleTemp and performs the submit; a new
        /// instance is created in each InitializeComponents call.
        /// </summary>
        public WorkScheduleViewModel Vm;
        public ScheduleGroupViewModel ScheduleGroupViewModel;
        /// <summary>
        /// SaveSchedule treats child 0 of each day container as the day's fixed row, read through
        /// that day's StartTimeText and EndTimeText fields, and reads rows added by
        /// AddDynamicLayout from index 1 upward.
        /// </summary>
        public LinearLayout SundayLayout;
        public LinearLayout MondayLayout;
        public LinearLayout TuesdayLayout;
        public LinearLayout WednesdayLayout;
        public LinearLayout ThursdayLayout;
        public LinearLayout FridayLayout;
        public LinearLayout SaturdayLayout;
        /// <summary>
        /// SaveSchedule reads a day only when its box is checked. Tapping either of the day's fixed
        /// time fields checks it, and FillData may check one from the "Day" extra.
        /// </summary>
        public CheckBox SundayCheckBox;
        public CheckBox MondayCheckBox;
        public CheckBox TuesdayCheckBox;
        public CheckBox WednesdayCheckBox;
        public CheckBox ThursdayCheckBox;
        public CheckBox FridayCheckBox;
        public CheckBox SaturdayCheckBox;
        /// <summary>
        /// Each add button appends one blank extra time row to its own day container.
        /// </summary>
        public Button SundayAddButton;
        public Button MondayAddButton;
        public Button TuesdayAddButton;
        public Button WednesdayAddButton;
        public Button ThursdayAddButton;
        public Button FridayAddButton;
        public Button SaturdayAddButton;
        public Button BackButton;
        public Button SaveButton;
        public RelativeLayout ScheduleLayout;
        public RelativeLayout ServiceLayout;
        public RelativeLayout LoadingLayout;
        public TextView SundayStartTimeText;
        public TextView SundayEndTimeText;
        public TextView MondayStartTimeText;
        public TextView MondayEndTimeText;
        public TextView TuesdayStartTimeText;
        public TextView TuesdayEndTimeText;
        public TextView WednesdayStartTimeText;
        public TextView WednesdayEndTimeText;
        public TextView ThursdayStartTimeText;
        public TextView ThursdayEndTimeText;
        public TextView FridayStartTimeText;
        public TextView FridayEndTimeText;
        public TextView SaturdayStartTimeText;
        public TextView SaturdayEndTimeText;
        /// <summary>
        /// Shared target for the time picker callbacks. It must be assigned before a dialog is
        /// shown, because OnStartTimeSet and OnEndTimeSet write into whatever view it holds when
        /// the user confirms.
        /// </summary>
        public TextView CurrentView;
        public TextView ScheduleText;
        public TextView ServiceArrowIcon;
        public TextView ServiceLabel;
        public TextView StaffLabel;
        /// <summary>
        /// In the shown code only SelectedServiceId is read, by FillData, where its default of 0
        /// makes the service label start as "All " plus the service alias.
        /// </summary>
        public int SelectedServiceId, SelectedStaffId;
        /// <summary>
        /// Taken from the "ScheduleGroupId" extra, or 0 when absent, and passed unchanged to
        /// CreateRegularScheduleSubmitModel.
        /// </summary>
        public int ScheduleGroupId;
        /// <summary>
        /// A field initializer, so the asset is loaded when the activity object is constructed,
        /// before OnCreate. It is applied to the back button and the service arrow icon.
        /// </summary>
        private Typeface font = Typeface.CreateFromAsset(Application.Context.Assets, "fonts/fontawesome-webfont.ttf");
        private List<WorkSchedule> SundayList;
        private List<WorkSchedule> MondayList;
        private List<WorkSchedule> TuesdayList;
        private List<WorkSchedule> WednesdayList;
        private List<WorkSchedule> ThursdayList;
        private List<WorkSchedule> FridayList;
        private List<WorkSchedule> SaturdayList;
        private List<string> ScheduleTypeList;
        private ListPopupWindow listPopupWindow;
        /// <summary>
        /// Ids sent to the selection activities as JSON and to the view model on submit. They may
        /// be replaced from the Intent in FillData and are rebuilt in OnActivityResult.
        /// SaveSchedule reads Count directly, so these lists are expected to be non-null.
        /// </summary>
        private List<int> SelectedServiceIdList;
        private List<int> SelectedStaffIdList;
        private List<string> SelectedWorkDayList;
        /// <summary>
        /// The picker callbacks set SelectedStartTime and SelectedEndTime to today's date plus the
        /// picked time. SaveSchedule does not read them and parses the TextView text instead.
        /// </summary>
        private DateTime SelectedDate, SelectedStartTime, SelectedEndTime;
        /// <summary>
        /// Plural aliases from MainApp.BusinessSetting. They stay null when no alias is configured,
        /// and are concatenated into label texts and alert messages.
        /// </summary>
        private string StaffAlias;
        private string ServiceAlias;

        /// <summary>
        /// Sets up the page and attaches one handler per control. Everything here runs once per
        /// activity instance, so handlers are not attached twice.
        /// </summary>
        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            this.SetContentView(Resource.Layout.AddRegularSchedulePage);
            RequestedOrientation = Android.Content.PM.ScreenOrientation.Portrait;
            // Clearing the translucent status flag and adding DrawsSystemBarBackgrounds lets the
            // later SetStatusBarColor call in InitializeComponents take effect on API 21 and
            // above.
            this.Window.ClearFlags(WindowManagerFlags.TranslucentStatus); 
            this.Window.AddFlags(WindowManagerFlags.DrawsSystemBarBackgrounds);

            // InitializeComponents must run first. FillData writes into the checkboxes, labels and
            // id lists that it looks up and creates; in the reverse order those references would
            // still be null.
            this.InitializeComponents();
            this.FillData();

            // Passing null as the WorkSchedule adds an empty row; the user then fills both times
            // through the picker.
            SundayAddButton.Click += delegate
            {
                AddDynamicLayout(SundayLayout, null);
            };
            MondayAddButton.Click += delegate
            {
                AddDynamicLayout(MondayLayout, null);
            };
            TuesdayAddButton.Click += delegate
            {
                AddDynamicLayout(TuesdayLayout, null);
            };
            WednesdayAddButton.Click += delegate
            {
                AddDynamicLayout(WednesdayLayout, null);
            };
            ThursdayAddButton.Click += delegate
            {
                AddDynamicLayout(ThursdayLayout, null);
            };
            FridayAddButton.Click += delegate
            {
                AddDynamicLayout(FridayLayout, null);
            };
            SaturdayAddButton.Click += delegate
            {
                AddDynamicLayout(SaturdayLayout, null);
            };

            // Finishing without SetResult returns the Android default Canceled result, so the
            // caller can tell a back press from a save.
            BackButton.Click += (a, b) =>
            {
                this.Finish();
            };

            // Each fixed time field follows the same pattern. It checks its day so SaveSchedule
            // will read it, stores itself in CurrentView, then opens dialog 0 for a start time or
            // dialog 1 for an end time. The order matters because the callback writes into
            // CurrentView.
            SundayStartTimeText.Click += (a, b) =>
            {
                SundayCheckBox.Checked = true;
                this.CurrentView = SundayStartTimeText;
                this.onCreateDialog(0).Show();
            };
            // The end-time fields use dialog id 1, which routes the picked time to OnEndTimeSet
            // instead of OnStartTimeSet.
            SundayEndTimeText.Click += (a, b) =>
            {
                SundayCheckBox.Checked = true;
                this.CurrentView = SundayEndTimeText;
                this.onCreateDialog(1).Show();
            };
            MondayStartTimeText.Click += (a, b) =>
            {
                MondayCheckBox.Checked = true;
                this.CurrentView = MondayStartTimeText;
                this.onCreateDialog(0).Show();
            };
            MondayEndTimeText.Click += (a, b) =>
            {
                MondayCheckBox.Checked = true;
                this.CurrentView = MondayEndTimeText;
                this.onCreateDialog(1).Show();
            };
            TuesdayStartTimeText.Click += (a, b) =>
            {
                TuesdayCheckBox.Checked = true;
                this.CurrentView = TuesdayStartTimeText;
                this.onCreateDialog(0).Show();
            };
            TuesdayEndTimeText.Click += (a, b) =>
            {
                TuesdayCheckBox.Checked = true;
                this.CurrentView = TuesdayEndTimeText;
                this.onCreateDialog(1).Show();
            };
            WednesdayStartTimeText.Click += (a, b) =>
            {
                WednesdayCheckBox.Checked = true;
                this.CurrentView = WednesdayStartTimeText;
                this.onCreateDialog(0).Show();
            };
            WednesdayEndTimeText.Click += (a, b) =>
            {
                WednesdayCheckBox.Checked = true;
                this.CurrentView = WednesdayEndTimeText;
                this.onCreateDialog(1).Show();
            };
            ThursdayStartTimeText.Click += (a, b) =>
            {
                ThursdayCheckBox.Checked = true;
                this.CurrentView = ThursdayStartTimeText;
                this.onCreateDialog(0).Show();
            };
            ThursdayEndTimeText.Click += (a, b) =>
            {
                ThursdayCheckBox.Checked = true;
                this.CurrentView = ThursdayEndTimeText;
                this.onCreateDialog(1).Show();
            };
            FridayStartTimeText.Click += (a, b) =>
            {
                FridayCheckBox.Checked = true;
                this.CurrentView = FridayStartTimeText;
                this.onCreateDialog(0).Show();
            };
            FridayEndTimeText.Click += (a, b) =>
            {
                FridayCheckBox.Checked = true;
                this.CurrentView = FridayEndTimeText;
                this.onCreateDialog(1).Show();
            };
            SaturdayStartTimeText.Click += (a, b) =>
            {
                SaturdayCheckBox.Checked = true;
                this.CurrentView = SaturdayStartTimeText;
                this.onCreateDialog(0).Show();
            };
            SaturdayEndTimeText.Click += (a, b) =>
            {
                SaturdayCheckBox.Checked = true;
                this.CurrentView = SaturdayEndTimeText;
                this.onCreateDialog(1).Show();
            };
            // All validation and submission happen in SaveSchedule. This handler only forwards the
            // click.
            SaveButton.Click += (a, b) =>
            {
                this.SaveSchedule();
            };
            // Opens the service picker in work-schedule mode with request code 0, which
            // OnActivityResult uses to route the returned JSON to the service branch.
            ServiceLabel.Click += (a, b) =>
            {
                var activity2 = new Intent(this, typeof(ServiceMultiSelectionActivity));
                activity2.PutExtra("IsWorkSchedule", true);

                // The current ids are sent only when there are some, so the picker can show them
                // as preselected. An empty selection sends no "ObjectString" extra at all.
                if (this.SelectedServiceIdList != null && this.SelectedServiceIdList.Count > 0)
                {
                    activity2.PutExtra("ObjectString", JsonConvertionHelper.SerializeObjectOfListOfInt(this.SelectedServiceIdList));
                }

                this.StartActivityForResult(activity2, 0);
            };
            // Same flow for staff, using request code 1 so OnActivityResult updates the staff list
            // and label instead of the service ones.
            StaffLabel.Click += (a, b) =>
            {
                var activity2 = new Intent(this, typeof(StaffMultiSelectionActivity));
                activity2.PutExtra("IsWorkSchedule", true);

                if (this.SelectedStaffIdList != null && this.SelectedStaffIdList.Count > 0)
                {
                    activity2.PutExtra("ObjectString", JsonConvertionHelper.SerializeObjectOfListOfInt(this.SelectedStaffIdList));
                }

                this.StartActivityForResult(activity2, 1);
            };
        }

        /// <summary>
        /// Validates every checked day and then submits. Days are processed Monday through Saturday
        /// and then Sunday, so WorkScheduleTemp entries are ordered that way whatever the screen
        /// order. Any row with a missing time, or an end not strictly after its start, shows an
        /// alert and stops the whole save. Then service and staff selections are checked,
        /// connectivity is tested, and the submit runs on a worker thread.
        /// </summary>
        private void SaveSchedule()
        {
            // An earlier attempt may have stopped partway after adding some slots. Clearing first
            // keeps a retry from sending duplicates.
            Vm.WorkScheduleTemp.Clear();
            if (this.MondayCheckBox.Checked)
            {
                // More than one child means the user added extra rows. The fixed row is validated
                // first, then the added rows in screen order.
                if (this.MondayLayout.ChildCount > 1)
                {
                    // An empty text means that time was never picked. Both ends are required
                    // before parsing, because ConvertStringToTime cannot handle empty text.
                    if (!String.IsNullOrEmpty(this.MondayStartTimeText.Text) && !String.IsNullOrEmpty(this.MondayEndTimeText.Text))
                    {
                        var startTime = this.ConvertStringToTime(this.MondayStartTimeText);
                        var endTime = this.ConvertStringToTime(this.MondayEndTimeText);

                        // Compare returns 0 or more when the start is equal to or later than the
                        // end, so equal times are rejected too. For example, "05:00 PM" to "09:00
                        // AM" parses to 17:00 and 09:00 on the same date, gives a positive value
                        // and is refused. A slot therefore cannot run past midnight.
                        var value = DateTime.Compare(startTime, endTime);
                        if (value >= 0)
                        {
                            JsonConvertionHelper.ShowAlertDialog(this, "Alert", "End Time should be greater than Start Time.");
                            return;
                        }

                        // The weekday is stored as an upper-case English day name, and each slot
                        // becomes its own WorkScheduleTemp entry.
                        Vm.WorkScheduleTemp.Add(new WorkScheduleTemp
                        {
                            Weekday = "MONDAY"
                            ,
                            StartTime = startTime
                            ,
                            EndTime = endTime
                        });
                    }
                    else
                    {
                        JsonConvertionHelper.ShowAlertDialog(this, "Alert", "Please select a valid start and end time");
                        return;
                    }

                    // Index 0 is skipped because the fixed row was already handled through the
                    // day's own text fields above.
                    for (int i = 1; i < this.MondayLayout.ChildCount; i++)
                    {
                        var view = this.MondayLayout.GetChildAt(i);
                        // Every added row reuses the same two view ids. The lookup is made on the
                        // row view, not the activity, so each iteration reads that row's own
                        // fields.
                        var startTimeText = view.FindViewById<TextView>(Resource.Id.calendarAppointments);
                        var endTimeText = view.FindViewById<TextView>(Resource.Id.calendarAppointments1);

                        // Added rows follow the same rules as the fixed row. A single blank added
                        // row blocks the save, even when the fixed row is valid, until the user
                        // fills it or removes it.
                        if (!String.IsNullOrEmpty(startTimeText.Text) && !String.IsNullOrEmpty(endTimeText.Text))
                        {
                            var startTime = this.ConvertStringToTime(startTimeText);
                            var endTime = this.ConvertStringToTime(endTimeText);

                            var value = DateTime.Compare(startTime, endTime);
                            if (value >= 0)
                            {
                                JsonConvertionHelper.ShowAlertDialog(this, "Alert", "End Time should be greater than Start Time.");
                                return;
                            }

                            Vm.WorkScheduleTemp.Add(new WorkScheduleTemp
                            {
                                Weekday = "MONDAY"
                                ,
                                StartTime = startTime
                                ,
                                EndTime = endTime
                            });
                        }
                        else
                        {
                            JsonConvertionHelper.ShowAlertDialog(this, "Alert", "Please select a valid start and end time");
                            return;
                        }
                    }
                }
                else
                {
                    // With no added rows, only the fixed row is checked and stored. This is the
                    // same check as the first half of the branch above.
                    if (!String.IsNullOrEmpty(this.MondayStartTimeText.Text) && !String.IsNullOrEmpty(this.MondayEndTimeText.Text))
                    {
                        var startTime = this.ConvertStringToTime(this.MondayStartTimeText);
                        var endTime = this.ConvertStringToTime(this.MondayEndTimeText);

                        var value = DateTime.Compare(startTime, endTime);
                        if (value >= 0)
                        {
                            JsonConvertionHelper.ShowAlertDialog(this, "Alert", "End Time should be greater than Start Time.");
                            return;
                        }

                        Vm.WorkScheduleTemp.Add(new WorkScheduleTemp
                        {
                            Weekday = "MONDAY"
                            ,
                            StartTime = startTime
                            ,
                            EndTime = endTime
                        });
                    }
                    else
                    {
                        JsonConvertionHelper.ShowAlertDialog(this, "Alert", "Please select a valid start and end time");
                        return;
                    }
                }               
            }

            // Tuesday repeats Monday's structure. A day with times filled in but its box unchecked
            // is skipped entirely, and its times are not sent.
            if (this.TuesdayCheckBox.Checked)
            {
                if (this.TuesdayLayout.ChildCount > 1)
                {
                    if (!String.IsNullOrEmpty(this.TuesdayStartTimeText.Text) && !String.IsNullOrEmpty(this.TuesdayEndTimeText.Text))
                    {
                        var startTime = this.ConvertStringToTime(this.TuesdayStartTimeText);
                        var endTime = this.ConvertStringToTime(this.TuesdayEndTimeText);

                        var value = DateTime.Compare(startTime, endTime);
                        if (value >= 0)
                        {
                            JsonConvertionHelper.ShowAlertDialog(this, "Alert", "End Time should be greater than Start Time.");
                            return;
                        }

                        Vm.WorkScheduleTemp.Add(new WorkScheduleTemp
                        {
                            Weekday = "TUESDAY"
                            ,
                            StartTime = startTime
                            ,
                            EndTime = endTime
                        });
                    }
                    else
                    {
                        JsonConvertionHelper.ShowAlertDialog(this, "Alert", "Please select a valid start and end time");
                        return;
                    }

                    // Tuesday's added rows, read from index 1 onward like Monday's.
                    for (int i = 1; i < this.TuesdayLayout.ChildCount; i++)
                    {
                        var view = this.TuesdayLayout.GetChildAt(i);
                        var startTimeText = view.FindViewById<TextView>(Resource.Id.calendarAppointments);
                        var endTimeText = view.FindViewById<TextView>(Resource.Id.calendarAppointments1);

                        if (!String.IsNullOrEmpty(startTimeText.Text) && !String.IsNullOrEmpty(endTimeText.Text))
                        {
                            var startTime = this.ConvertStringToTime(startTimeText);
                            var endTime = this.ConvertStringToTime(endTimeText);

                            var value = DateTime.Compare(startTime, endTime);
                            if (value >= 0)
                            {
                                JsonConvertionHelper.ShowAlertDialog(this, "Alert", "End Time should be greater than Start Time.");
                                return;
                            }

                            Vm.WorkScheduleTemp.Add(new WorkScheduleTemp
                            {
                                Weekday = "TUESDAY"
                                ,
                                StartTime = startTime
                                ,
                                EndTime = endTime
                            });
                        }
                        else
                        {
                            JsonConvertionHelper.ShowAlertDialog(this, "Alert", "Please select a valid start and end time");
                            return;
                        }
                    }
                }
                else
                {
                    // Tuesday with only its fixed row.
                    if (!String.IsNullOrEmpty(this.TuesdayStartTimeText.Text) && !String.IsNullOrEmpty(this.TuesdayEndTimeText.Text))
                    {
                        var startTime = this.ConvertStringToTime(this.TuesdayStartTimeText);
                        var endTime = this.ConvertStringToTime(this.TuesdayEndTimeText);

                        var value = DateTime.Compare(startTime, endTime);
                        if (value >= 0)
                        {
                            JsonConvertionHelper.ShowAlertDialog(this, "Alert", "End Time should be greater than Start Time.");
                            return;
                        }

                        Vm.WorkScheduleTemp.Add(new WorkScheduleTemp
                        {
                            Weekday = "TUESDAY"
                            ,
                            StartTime = startTime
                            ,
                            EndTime = endTime
                        });
                    }
                    else
                    {
                        JsonConvertionHelper.ShowAlertDialog(this, "Alert", "Please select a valid start and end time");
                        return;
                    }
                }
            }

            // Wednesday, handled identically. By this point Monday's and Tuesday's slots may
            // already be in WorkScheduleTemp; an error here returns with them still in the list
            // until the next save clears it.
            if (this.WednesdayCheckBox.Checked)
            {
                if (this.WednesdayLayout.ChildCount > 1)
                {
                    if (!String.IsNullOrEmpty(this.WednesdayStartTimeText.Text) && !String.IsNullOrEmpty(this.WednesdayEndTimeText.Text))
                    {
                        var startTime = this.ConvertStringToTime(this.WednesdayStartTimeText);
                        var endTime = this.ConvertStringToTime(this.WednesdayEndTimeText);

                        var value = DateTime.Compare(startTime, endTime);
                        if (value >= 0)
                        {
                            JsonConvertionHelper.ShowAlertDialog(this, "Alert", "End Time should be greater than Start Time.");
                            return;
                        }

                        Vm.WorkScheduleTemp.Add(new WorkScheduleTemp
                        {
                            Weekday = "WEDNESDAY"
                            ,
                            StartTime = startTime
                            ,
                            EndTime = endTime
                        });
                    }
                    else
                    {
                        JsonConvertionHelper.ShowAlertDialog(this, "Alert", "Please select a valid start and end time");
                        return;
                    }

                    // Wednesday's added rows; any invalid row stops the save here.
                    for (int i = 1; i < this.WednesdayLayout.ChildCount; i++)
                    {
                        var view = this.WednesdayLayout.GetChildAt(i);
                        var startTimeText = view.FindViewById<TextView>(Resource.Id.calendarAppointments);
                        var endTimeText = view.FindViewById<TextView>(Resource.Id.calendarAppointments1);

                        if (!String.IsNullOrEmpty(startTimeText.Text) && !String.IsNullOrEmpty(endTimeText.Text))
                        {
                            var startTime = this.ConvertStringToTime(startTimeText);
                            var endTime = this.ConvertStringToTime(endTimeText);

                            var value = DateTime.Compare(startTime, endTime);
                            if (value >= 0)
                            {
                                JsonConvertionHelper.ShowAlertDialog(this, "Alert", "End Time should be greater than Start Time.");
                                return;
                            }

                            Vm.WorkScheduleTemp.Add(new WorkScheduleTemp
                            {
                                Weekday = "WEDNESDAY"
                                ,
                                StartTime = startTime
                                ,
                                EndTime = endTime
                            });
                        }
                        else
                        {
                            JsonConvertionHelper.ShowAlertDialog(this, "Alert", "Please select a valid start and end time");
                            return;
                        }
                    }
                }
                else
                {
                    if (!String.IsNullOrEmpty(this.WednesdayStartTimeText.Text) && !String.IsNullOrEmpty(this.WednesdayEndTimeText.Text))
                    {
                        var startTime = this.ConvertStringToTime(this.WednesdayStartTimeText);
                        var endTime = this.ConvertStringToTime(this.WednesdayEndTimeText);

                        var value = DateTime.Compare(startTime, endTime);
                        if (value >= 0)
                        {
                            JsonConvertionHelper.ShowAlertDialog(this, "Alert", "End Time should be greater than Start Time.");
                            return;
                        }

                        Vm.WorkScheduleTemp.Add(new WorkScheduleTemp
                        {
                            Weekday = "WEDNESDAY"
                            ,
                            StartTime = startTime
                            ,
                            EndTime = endTime
                        });
                    }
                    else
                    {
                        JsonConvertionHelper.ShowAlertDialog(this, "Alert", "Please select a valid start and end time");
                        return;
                    }
                }
            }

            // Thursday, same checks and same upper-case weekday naming.
            if (this.ThursdayCheckBox.Checked)
            {
                if (this.ThursdayLayout.ChildCount > 1)
                {
                    if (!String.IsNullOrEmpty(this.ThursdayStartTimeText.Text) && !String.IsNullOrEmpty(this.ThursdayEndTimeText.Text))
                    {
                        var startTime = this.ConvertStringToTime(this.ThursdayStartTimeText);
                        var endTime = this.ConvertStringToTime(this.ThursdayEndTimeText);

                        var value = DateTime.Compare(startTime, endTime);
                        if (value >= 0)
                        {
                            JsonConvertionHelper.ShowAlertDialog(this, "Alert", "End Time should be greater than Start Time.");
                            return;
                        }

                        Vm.WorkScheduleTemp.Add(new WorkScheduleTemp
                        {
                            Weekday = "THURSDAY"
                            ,
                            StartTime = startTime
                            ,
                            EndTime = endTime
                        });
                    }
                    else
                    {
                        JsonConvertionHelper.ShowAlertDialog(this, "Alert", "Please select a valid start and end time");
                        return;
                    }

                    // Thursday's added rows.
                    for (int i = 1; i < this.ThursdayLayout.ChildCount; i++)
                    {
                        var view = this.ThursdayLayout.GetChildAt(i);
                        var startTimeText = view.FindViewById<TextView>(Resource.Id.calendarAppointments);
                        var endTimeText = view.FindViewById<TextView>(Resource.Id.calendarAppointments1);
                        
                        if (!String.IsNullOrEmpty(startTimeText.Text) && !String.IsNullOrEmpty(endTimeText.Text))
                        {
                            var startTime = this.ConvertStringToTime(startTimeText);
                            var endTime = this.ConvertStringToTime(endTimeText);

                            var value = DateTime.Compare(startTime, endTime);
                            if (value >= 0)
                            {
                                JsonConvertionHelper.ShowAlertDialog(this, "Alert", "End Time should be greater than Start Time.");
                                return;
                            }

                            Vm.WorkScheduleTemp.Add(new WorkScheduleTemp
                            {
                                Weekday = "THURSDAY"
                                ,
                                StartTime = startTime
                                ,
                                EndTime = endTime
                            });
                        }
                        else
                        {
                            JsonConvertionHelper.ShowAlertDialog(this, "Alert", "Please select a valid start and end time");
                            return;
                        }
                    }
                }
                else
                {
                    if (!String.IsNullOrEmpty(this.ThursdayStartTimeText.Text) && !String.IsNullOrEmpty(this.ThursdayEndTimeText.Text))
                    {
                        var startTime = this.ConvertStringToTime(this.ThursdayStartTimeText);
                        var endTime = this.ConvertStringToTime(this.ThursdayEndTimeText);

                        var value = DateTime.Compare(startTime, endTime);
                        if (value >= 0)
                        {
                            JsonConvertionHelper.ShowAlertDialog(this, "Alert", "End Time should be greater than Start Time.");
                            return;
                        }

                        Vm.WorkScheduleTemp.Add(new WorkScheduleTemp
                        {
                            Weekday = "THURSDAY"
                            ,
                            StartTime = startTime
                            ,
                            EndTime = endTime
                        });
                    }
                    else
                    {
                        JsonConvertionHelper.ShowAlertDialog(this, "Alert", "Please select a valid start and end time");
                        return;
                    }
                }
            }

            // Friday, same checks.
            if (this.FridayCheckBox.Checked)
            {
                if (this.FridayLayout.ChildCount > 1)
                {
                    if (!String.IsNullOrEmpty(this.FridayStartTimeText.Text) && !String.IsNullOrEmpty(this.FridayEndTimeText.Text))
                    {
                        var startTime = this.ConvertStringToTime(this.FridayStartTimeText);
                        var endTime = this.ConvertStringToTime(this.FridayEndTimeText);

                        var value = DateTime.Compare(startTime, endTime);
                        if (value >= 0)
                        {
                            JsonConvertionHelper.ShowAlertDialog(this, "Alert", "End Time should be greater than Start Time.");
                            return;
                        }

                        Vm.WorkScheduleTemp.Add(new WorkScheduleTemp
                        {
                            Weekday = "FRIDAY"
                            ,
                            StartTime = startTime
                            ,
                            EndTime = endTime
                        });
                    }
                    else
                    {
                        JsonConvertionHelper.ShowAlertDialog(this, "Alert", "Please select a valid start and end time");
                        return;
                    }

                    // Friday's added rows.
                    for (int i = 1; i < this.FridayLayout.ChildCount; i++)
                    {
                        var view = this.FridayLayout.GetChildAt(i);
                        var startTimeText = view.FindViewById<TextView>(Resource.Id.calendarAppointments);
                        var endTimeText = view.FindViewById<TextView>(Resource.Id.calendarAppointments1);
                        
                        if (!String.IsNullOrEmpty(startTimeText.Text) && !String.IsNullOrEmpty(endTimeText.Text))
                        {
                            var startTime = this.ConvertStringToTime(startTimeText);
                            var endTime = this.ConvertStringToTime(endTimeText);

                            var value = DateTime.Compare(startTime, endTime);
                            if (value >= 0)
                            {
                                JsonConvertionHelper.ShowAlertDialog(this, "Alert", "End Time should be greater than Start Time.");
                                return;
                            }

                            Vm.WorkScheduleTemp.Add(new WorkScheduleTemp
                            {
                                Weekday = "FRIDAY"
                                ,
                                StartTime = startTime
                                ,
                                EndTime = endTime
                            });
                        }
                        else
                        {
                            JsonConvertionHelper.ShowAlertDialog(this, "Alert", "Please select a valid start and end time");
                            return;
                        }
                    }
                }
                else
                {
                    if (!String.IsNullOrEmpty(this.FridayStartTimeText.Text) && !String.IsNullOrEmpty(this.FridayEndTimeText.Text))
                    {
                        var startTime = this.ConvertStringToTime(this.FridayStartTimeText);
                        var endTime = this.ConvertStringToTime(this.FridayEndTimeText);

                        var value = DateTime.Compare(startTime, endTime);
                        if (value >= 0)
                        {
                            JsonConvertionHelper.ShowAlertDialog(this, "Alert", "End Time should be greater than Start Time.");
                            return;
                        }

                        Vm.WorkScheduleTemp.Add(new WorkScheduleTemp
                        {
                            Weekday = "FRIDAY"
                            ,
                            StartTime = startTime
                            ,
                            EndTime = endTime
                        });
                    }
                    else
                    {
                        JsonConvertionHelper.ShowAlertDialog(this, "Alert", "Please select a valid start and end time");
                        return;
                    }
                }
            }

            // Saturday, same checks.
            if (this.SaturdayCheckBox.Checked)
            {
                if (this.SaturdayLayout.ChildCount > 1)
                {
                    if (!String.IsNullOrEmpty(this.SaturdayStartTimeText.Text) && !String.IsNullOrEmpty(this.SaturdayEndTimeText.Text))
                    {
                        var startTime = this.ConvertStringToTime(this.SaturdayStartTimeText);
                        var endTime = this.ConvertStringToTime(this.SaturdayEndTimeText);

                        var value = DateTime.Compare(startTime, endTime);
                        if (value >= 0)
                        {
                            JsonConvertionHelper.ShowAlertDialog(this, "Alert", "End Time should be greater than Start Time.");
                            return;
                        }

                        Vm.WorkScheduleTemp.Add(new WorkScheduleTemp
                        {
                            Weekday = "SATURDAY"
                            ,
                            StartTime = startTime
                            ,
                            EndTime = endTime
                        });
                    }
                    else
                    {
                        JsonConvertionHelper.ShowAlertDialog(this, "Alert", "Please select a valid start and end time");
                        return;
                    }

                    // Saturday's added rows.
                    for (int i = 1; i < this.SaturdayLayout.ChildCount; i++)
                    {
                        var view = this.SaturdayLayout.GetChildAt(i);
                        var startTimeText = view.FindViewById<TextView>(Resource.Id.calendarAppointments);
                        var endTimeText = view.FindViewById<TextView>(Resource.Id.calendarAppointments1);
                        
                        if (!String.IsNullOrEmpty(startTimeText.Text) && !String.IsNullOrEmpty(endTimeText.Text))
                        {
                            var startTime = this.ConvertStringToTime(startTimeText);
                            var endTime = this.ConvertStringToTime(endTimeText);

                            var value = DateTime.Compare(startTime, endTime);
                            if (value >= 0)
                            {
                                JsonConvertionHelper.ShowAlertDialog(this, "Alert", "End Time should be greater than Start Time.");
                                return;
                            }

                            Vm.WorkScheduleTemp.Add(new WorkScheduleTemp
                            {
                                Weekday = "SATURDAY"
                                ,
                                StartTime = startTime
                                ,
                                EndTime = endTime
                            });
                        }
                        else
                        {
                            JsonConvertionHelper.ShowAlertDialog(this, "Alert", "Please select a valid start and end time");
                            return;
                        }
                    }
                }
                else
                {
                    if (!String.IsNullOrEmpty(this.SaturdayStartTimeText.Text) && !String.IsNullOrEmpty(this.SaturdayEndTimeText.Text))
                    {
                        var startTime = this.ConvertStringToTime(this.SaturdayStartTimeText);
                        var endTime = this.ConvertStringToTime(this.SaturdayEndTimeText);

                        var value = DateTime.Compare(startTime, endTime);
                        if (value >= 0)
                        {
                            JsonConvertionHelper.ShowAlertDialog(this, "Alert", "End Time should be greater than Start Time.");
                            return;
                        }

                        Vm.WorkScheduleTemp.Add(new WorkScheduleTemp
                        {
                            Weekday = "SATURDAY"
                            ,
                            StartTime = startTime
                            ,
                            EndTime = endTime
                        });
                    }
                    else
                    {
                        JsonConvertionHelper.ShowAlertDialog(this, "Alert", "Please select a valid start and end time");
                        return;
                    }
                }
            }

            // Sunday is checked last, so its slots come after Saturday's in WorkScheduleTemp. This
            // matches FillData, where "Day" 6 selects Sunday.
            if (this.SundayCheckBox.Checked)
            {
                if (this.SundayLayout.ChildCount > 1)
                {
                    if (!String.IsNullOrEmpty(this.SundayStartTimeText.Text) && !String.IsNullOrEmpty(this.SundayEndTimeText.Text))
                    {
                        var startTime = this.ConvertStringToTime(this.SundayStartTimeText);
                        var endTime = this.ConvertStringToTime(this.SundayEndTimeText);

                        var value = DateTime.Compare(startTime, endTime);
                        if (value >= 0)
                        {
                            JsonConvertionHelper.ShowAlertDialog(this, "Alert", "End Time should be greater than Start Time.");
                            return;
                        }

                        Vm.WorkScheduleTemp.Add(new WorkScheduleTemp
                        {
                            Weekday = "SUNDAY"
                            ,
                            StartTime = startTime
                            ,
                            EndTime = endTime
                        });
                    }
                    else
                    {
                        JsonConvertionHelper.ShowAlertDialog(this, "Alert", "Please select a valid start and end time");
                        return;
                    }

                    // Sunday's added rows, the last time rows read before the selection checks.
                    for (int i = 1; i < this.SundayLayout.ChildCount; i++)
                    {
                        var view = this.SundayLayout.GetChildAt(i);
                        var startTimeText = view.FindViewById<TextView>(Resource.Id.calendarAppointments);
                        var endTimeText = view.FindViewById<TextView>(Resource.Id.calendarAppointments1);
                        
                        if (!String.IsNullOrEmpty(startTimeText.Text) && !String.IsNullOrEmpty(endTimeText.Text))
                        {
                            var startTime = this.ConvertStringToTime(startTimeText);
                            var endTime = this.ConvertStringToTime(endTimeText);

                            var value = DateTime.Compare(startTime, endTime);
                            if (value >= 0)
                            {
                                JsonConvertionHelper.ShowAlertDialog(this, "Alert", "End Time should be greater than Start Time.");
                                return;
                            }

                            Vm.WorkScheduleTemp.Add(new WorkScheduleTemp
                            {
                                Weekday = "SUNDAY"
                                ,
                                StartTime = startTime
                                ,
                                EndTime = endTime
                            });
                        }
                        else
                        {
                            JsonConvertionHelper.ShowAlertDialog(this, "Alert", "Please select a valid start and end time");
                            return;
                        }
                    }
                }
                else
                {
                    if (!String.IsNullOrEmpty(this.SundayStartTimeText.Text) && !String.IsNullOrEmpty(this.SundayEndTimeText.Text))
                    {
                        var startTime = this.ConvertStringToTime(this.SundayStartTimeText);
                        var endTime = this.ConvertStringToTime(this.SundayEndTimeText);

                        var value = DateTime.Compare(startTime, endTime);
                        if (value >= 0)
                        {
                            JsonConvertionHelper.ShowAlertDialog(this, "Alert", "End Time should be greater than Start Time.");
                            return;
                        }

                        Vm.WorkScheduleTemp.Add(new WorkScheduleTemp
                        {
                            Weekday = "SUNDAY"
                            ,
                            StartTime = startTime
                            ,
                            EndTime = endTime
                        });
                    }
                    else
                    {
                        JsonConvertionHelper.ShowAlertDialog(this, "Alert", "Please select a valid start and end time");
                        return;
                    }
                }
            }

            // Either condition blocks the save. The label shows "Select " plus the alias after the
            // service picker returned an empty selection, and the list is empty when nothing was
            // chosen or passed in.
            if (ServiceLabel.Text == "Select " + ServiceAlias || SelectedServiceIdList.Count == 0)
            {
                JsonConvertionHelper.ShowAlertDialog(this, "Alert", "Select " + ServiceAlias);
                return;
            }
            // At least one staff id is required. It can come from the "StaffId" extra or from the
            // staff picker.
            if (SelectedStaffIdList.Count == 0)
            {
                JsonConvertionHelper.ShowAlertDialog(this, "Alert", "Select " + StaffAlias);
                return;
            }

            // When the detector reports no connection, nothing is submitted and no message is
            // shown. The filled WorkScheduleTemp stays until the next save clears it.
            var detector = new InternetConnectionDetector(this.ApplicationContext);
            var test = detector.isConnectingToInternet();
            if (test)
            {
                // Both counts were already checked above, so this condition holds whenever
                // execution gets here.
                if (SelectedStaffIdList.Count > 0 && SelectedServiceIdList.Count > 0)
                {
                    // The loading overlay is shown on the UI thread before the worker starts, and
                    // each exit path of the worker hides it again.
                    this.LoadingLayout.Visibility = ViewStates.Visible;
                    // The submit runs off the UI thread so the screen stays responsive. Every view
                    // change afterwards is posted back through RunOnUiThread, because Android
                    // views may only be touched from the UI thread.
                    new Thread(() =>
                    {
                        try
                        {
                            // Builds and sends the request from WorkScheduleTemp filled above plus
                            // the group, staff and service ids. Its outcome is read from
                            // Vm.RegularResult.
                            this.Vm.CreateRegularScheduleSubmitModel(this.ScheduleGroupId, this.SelectedStaffIdList, this.SelectedServiceIdList);
                        }
                        catch
                        {
                            // Any exception from the submit hides the overlay and shows a generic
                            // alert. The activity stays open, so the user can press save again.
                            this.RunOnUiThread(() =>
                            {
                                this.LoadingLayout.Visibility = ViewStates.Gone;
                                JsonConvertionHelper.ShowAlertDialog(this, "Alert", "Something went wrong..");
                                return;
                            });
                            // Leaves the thread body so the success block below does not also run
                            // after a failure.
                            return;
                        }
                        this.RunOnUiThread(() =>
                        {
                            this.LoadingLayout.Visibility = ViewStates.Gone;
                            // Only the first result entry is inspected. A failed first entry shows
                            // its Message and keeps the page open, while a null or empty result
                            // falls through to success.
                            if (Vm.RegularResult != null && Vm.RegularResult.Count > 0 && !Vm.RegularResult[0].IsSuccess)
                            {
                                JsonConvertionHelper.ShowAlertDialog(this, "Alert", Vm.RegularResult[0].Message);
                                return;
                            }
                            // Result.Ok tells the calling activity the schedule was saved. Finish
                            // then closes this page.
                            SetResult(Result.Ok);
                            this.Finish();
                        });
                    }).Start();
                }
            }
        }

        /// <summary>
        /// Parses text in the "hh:mm AM" or "hh:mm PM" form written by the picker callbacks, and
        /// returns today's date plus that time. Splitting on ':' and then on ' ' gives the hour,
        /// minutes and meridian. For example, "02:05 PM" becomes ["02","05 PM"], then ["05","PM"],
        /// giving 14:05. Text in any other shape leads to an index or format exception. Because
        /// every value shares today's date, comparisons only order times within one day.
        /// </summary>
        private DateTime ConvertStringToTime(TextView view)
        {
            var time = view.Text.Split(new Char[] { ':' });
            var minutesAndAMPM = time[1].Split(new Char[] { ' ' });

            // For PM, hour % 12 + 12 maps "12:15 PM" to 12 and "02:05 PM" to 14, so noon and
            // afternoon both land correctly.
            if (minutesAndAMPM[1] == "PM")
            {
                var pmTime = DateTime.Now;
                var ts = new TimeSpan(Convert.ToInt16(time[0]) % 12 + 12, Convert.ToInt16(minutesAndAMPM[0]), 0);
                pmTime = pmTime.Date + ts;
                // SpecifyKind drops the Local kind that DateTime.Now carried, leaving a plain
                // wall-clock time for the view model.
                DateTime time1 = DateTime.SpecifyKind(pmTime, DateTimeKind.Unspecified);

                return time1;
            }
            else
            {
                // For AM, the hour is used as written. The callbacks write midnight as "00", so
                // "00:30 AM" becomes 0:30.
                var pmTime = DateTime.Now;
                var ts = new TimeSpan(Convert.ToInt16(time[0]), Convert.ToInt16(minutesAndAMPM[0]), 0);
                pmTime = pmTime.Date + ts;
                DateTime time1 = DateTime.SpecifyKind(pmTime, DateTimeKind.Unspecified);

                return time1;
            }
        }

        /// <summary>
        /// Builds a popup list with one label per schedule group, in ScheduleGroupList order. An
        /// empty group list yields an empty popup. Tapping an item only dismisses the popup and
        /// records no selection.
        /// </summary>
        private void LoadListDropDown()
        {
            this.ScheduleTypeList = new List<string>();
            foreach (ScheduleGroup model in this.ScheduleGroupViewModel.ScheduleGroupList)
            {
                // The "dd MMMM yyyy" format spells the month in full using the current culture,
                // giving labels of the form "Name (dd MMMM yyyy To dd MMMM yyyy)".
                this.ScheduleTypeList.Add(model.Name + " (" + model.StartDate.ToString("dd MMMM yyyy") + " To " + model.EndDate.ToString("dd MMMM yyyy") + ")");
            }

            var adapter = new ArrayAdapter<string>(this, Resource.Layout.ListPopupWindowItem, Resource.Id.rowTextView, this.ScheduleTypeList);

            this.listPopupWindow = new ListPopupWindow(this);
            this.listPopupWindow.SetAdapter(adapter);
            this.listPopupWindow.VerticalOffset = 4;
            // Modal makes the popup take all touches, so a touch outside it dismisses the popup
            // instead of reaching the page.
            this.listPopupWindow.Modal = true;

            this.listPopupWindow.ItemClick += (sender, e) =>
            {
                this.listPopupWindow.Dismiss();
            };
        }

        /// <summary>
        /// Applies the launching Intent's extras to the page. Everything sits in one try with an
        /// empty catch, so an exception in any step silently skips the remaining steps. Fields not
        /// yet reached keep the values set by InitializeComponents.
        /// </summary>
        private void FillData()
        {
            try
            {
                // "FirstName" becomes the service label text and "SecondName" the schedule title,
                // each only when non-empty.
                var plan = Intent.GetStringExtra("FirstName");
                var name = Intent.GetStringExtra("SecondName");
                this.ScheduleGroupId = Intent.GetIntExtra("ScheduleGroupId", 0);
                // -1 means no day was requested, so no checkbox is changed.
                var day = Intent.GetIntExtra("Day", -1);
                // "ServiceId" and "StaffId" carry JSON lists of ints. When an extra is missing or
                // empty, the list stays the empty one from InitializeComponents.
                var serviceIds = Intent.GetStringExtra("ServiceId");
                if (!string.IsNullOrEmpty(serviceIds))
                {
                    this.SelectedServiceIdList = JsonConvertionHelper.DeserializeObjectOfListOfInt(serviceIds);
                }
                var staffIds = Intent.GetStringExtra("StaffId");
                if (!string.IsNullOrEmpty(staffIds))
                {
                    this.SelectedStaffIdList = JsonConvertionHelper.DeserializeObjectOfListOfInt(staffIds);
                }

                // With SelectedServiceId at its default of 0, the label starts as "All " plus the
                // alias. A non-empty "FirstName" extra then overwrites it.
                if (SelectedServiceId == 0)
                {
                    ServiceLabel.Text = "All " + ServiceAlias;
                }
                if (!String.IsNullOrEmpty(plan))
                {
                    this.ServiceLabel.Text = plan;
                }
                if (!String.IsNullOrEmpty(name))
                {
                    this.ScheduleText.Text = name;
                }

                // Day numbers start at Monday: 0 is Monday and 6 is Sunday, so 3 checks Thursday.
                // Values outside 0 to 6 check nothing.
                if (day != -1)
                {
                    if (day == 0)
                    {
                        MondayCheckBox.Checked = true;
                    }
                    if (day == 1)
                    {
                        TuesdayCheckBox.Checked = true;
                    }
                    if (day == 2)
                    {
                        WednesdayCheckBox.Checked = true;
                    }
                    if (day == 3)
                    {
                        ThursdayCheckBox.Checked = true;
                    }
                    if (day == 4)
                    {
                        FridayCheckBox.Checked = true;
                    }
                    if (day == 5)
                    {
                        SaturdayCheckBox.Checked = true;
                    }
                    if (day == 6)
                    {
                        SundayCheckBox.Checked = true;
                    }
                }
            }
            catch
            {

            }
        }

        /// <summary>
        /// Creates a TimePickerDialog whose callback depends on the id: 0 routes to OnStartTimeSet,
        /// 1 to OnEndTimeSet, and any other id returns null.
        /// </summary>
        protected Dialog onCreateDialog(int id)
        {
            if (id == 0)
            {
                // The last argument, false, selects the 12-hour clock. The picker opens at the
                // current time of day.
                var thirty = new TimePickerDialog(this, Android.Resource.Style.ThemeDeviceDefaultLightDialog, this.OnStartTimeSet, DateTime.Now.Hour, DateTime.Now.Minute, false);
                thirty.Window.SetBackgroundDrawableResource(Android.Resource.Color.Transparent);
                // A non-cancelable dialog cannot be dismissed with the back key or an outside
                // touch, so it closes only through its own buttons.
                thirty.SetCancelable(false);
                thirty.SetTitle("");
                return thirty;
            }
            else if (id == 1)
            {
                var thirty = new TimePickerDialog(this, Android.Resource.Style.ThemeDeviceDefaultLightDialog, this.OnEndTimeSet, DateTime.Now.Hour, DateTime.Now.Minute, false);
                thirty.Window.SetBackgroundDrawableResource(Android.Resource.Color.Transparent);
                thirty.SetCancelable(false);
                thirty.SetTitle("");
                return thirty;
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// Formats the picked 24-hour time as "hh:mm AM/PM". For example, HourOfDay 14 and Minute 5
        /// give "02:05 PM". Hour 12 stays 12 and is marked PM. Hour 0 stays 0 and becomes "00:…
        /// AM", which ConvertStringToTime reads back as midnight.
        /// </summary>
        private void OnStartTimeSet(object sender, TimePickerDialog.TimeSetEventArgs e)
        {
            var ampm = e.HourOfDay < 12 ? "AM" : "PM";
            var hourMeridian = e.HourOfDay > 12 ? e.HourOfDay - 12 : e.HourOfDay;
            var amPmTime = hourMeridian.ToString("00") + ":" + e.Minute.ToString("00") + " " + ampm;

            // Writes into whichever field opened the dialog. That field's text is the value
            // SaveSchedule reads later.
            this.CurrentView.Text = amPmTime;

            // Records today's date plus the picked time in SelectedStartTime. The save path
            // re-parses the text instead of using this field.
            this.SelectedStartTime = DateTime.Now;
            var t = new TimeSpan(e.HourOfDay, e.Minute, 0);
            this.SelectedStartTime = this.SelectedStartTime.Date + t;
        }

        /// <summary>
        /// Same formatting as OnStartTimeSet; the only difference is that the time is recorded in
        /// SelectedEndTime.
        /// </summary>
        private void OnEndTimeSet(object sender, TimePickerDialog.TimeSetEventArgs e)
        {
            var ampm = e.HourOfDay < 12 ? "AM" : "PM";
            var hourMeridian = e.HourOfDay > 12 ? e.HourOfDay - 12 : e.HourOfDay;
            var amPmTime = hourMeridian.ToString("00") + ":" + e.Minute.ToString("00") + " " + ampm;

            this.CurrentView.Text = amPmTime;

            this.SelectedEndTime = DateTime.Now;
            var t = new TimeSpan(e.HourOfDay, e.Minute, 0);
            this.SelectedEndTime = this.SelectedEndTime.Date + t;
        }

        /// <summary>
        /// Inflates one extra time row and appends it to the given day container. Both time fields
        /// get a TimeTextClickListener, which opens dialog 0. The remove button gets a listener
        /// bound to the same container so it can detach the row.
        /// </summary>
        private void AddDynamicLayout(LinearLayout layout, WorkSchedule workSchedule)
        {
            // Inflating with a null parent returns the row's own root view, which is the view
            // later added to the container and removed by RemoveButtonClickListener.
            var view = this.LayoutInflater.Inflate(Resource.Layout.DynamicLayoutWorkSchedule, null);
            var button = view.FindViewById<Button>(Resource.Id.removebutton);
            var text1 = view.FindViewById<TextView>(Resource.Id.calendarAppointments);
            var text2 = view.FindViewById<TextView>(Resource.Id.calendarAppointments1);

            text1.SetOnClickListener(new TimeTextClickListener(this));
            text2.SetOnClickListener(new TimeTextClickListener(this));
            button.SetOnClickListener(new RemoveButtonClickListener(layout));

            // When a WorkSchedule is given, the row is prefilled with its times. The "t" pattern
            // produces the current culture's short time format.
            if (workSchedule != null)
            {
                text1.Text = workSchedule.StartDateTime.ToString("t");
                text2.Text = workSchedule.EndDateTime.ToString("t");
            }

            // The row is appended at the end, so added rows follow the fixed row in child order,
            // which is what SaveSchedule's loop from index 1 expects.
            layout.AddView(view);
        }

        /// <summary>
        /// Creates all mutable state and looks up every view before any handler or FillData can use
        /// them. It also applies fonts, header text, status bar colour and the business aliases.
        /// </summary>
        private void InitializeComponents()
        {
            this.Vm = new WorkScheduleViewModel();
            Vm.ServiceList = new List<Service>();
            Vm.StaffList = new List<Staff>();
            // WorkScheduleTemp must exist before the first save, because SaveSchedule calls Clear
            // on it immediately.
            Vm.WorkScheduleTemp = new List<WorkScheduleTemp>();
            this.ScheduleGroupViewModel = new ScheduleGroupViewModel();
            this.ScheduleGroupViewModel.ScheduleGroupList = new List<ScheduleGroup>();
            // Empty lists rather than null, so the Count checks in the click handlers and in
            // SaveSchedule work before anything is selected.
            this.SelectedServiceIdList = new List<int>();
            this.SelectedStaffIdList = new List<int>();
            this.SelectedWorkDayList = new List<string>();
            this.SelectedDate = DateTime.Today;
            // MinValue marks that no start or end time has been picked yet.
            this.SelectedStartTime = DateTime.MinValue;
            this.SelectedEndTime = DateTime.MinValue;

            this.SundayList = new List<WorkSchedule>();
            this.MondayList = new List<WorkSchedule>();
            this.TuesdayList = new List<WorkSchedule>();
            this.WednesdayList = new List<WorkSchedule>();
            this.ThursdayList = new List<WorkSchedule>();
            this.FridayList = new List<WorkSchedule>();
            this.SaturdayList = new List<WorkSchedule>();
            
            this.SundayLayout = this.FindViewById<LinearLayout>(Resource.Id.Sunday);
            this.MondayLayout = this.FindViewById<LinearLayout>(Resource.Id.Monday);
            this.TuesdayLayout = this.FindViewById<LinearLayout>(Resource.Id.Tuesday);
            this.WednesdayLayout = this.FindViewById<LinearLayout>(Resource.Id.Wednesday);
            this.ThursdayLayout = this.FindViewById<LinearLayout>(Resource.Id.Thursday);
            this.FridayLayout = this.FindViewById<LinearLayout>(Resource.Id.Friday);
            this.SaturdayLayout = this.FindViewById<LinearLayout>(Resource.Id.Saturday);
            
            this.SundayCheckBox = this.FindViewById<CheckBox>(Resource.Id.SundayCheckBox);
            this.MondayCheckBox = this.FindViewById<CheckBox>(Resource.Id.MondayCheckBox);
            this.TuesdayCheckBox = this.FindViewById<CheckBox>(Resource.Id.TuesdayCheckBox);
            this.WednesdayCheckBox = this.FindViewById<CheckBox>(Resource.Id.WednesdayCheckBox);
            this.ThursdayCheckBox = this.FindViewById<CheckBox>(Resource.Id.ThursdayCheckBox);
            this.FridayCheckBox = this.FindViewById<CheckBox>(Resource.Id.FridayCheckBox);
            this.SaturdayCheckBox = this.FindViewById<CheckBox>(Resource.Id.SaturdayCheckBox);
            this.SundayAddButton = this.FindViewById<Button>(Resource.Id.SundayAddButton);
            this.MondayAddButton = this.FindViewById<Button>(Resource.Id.MondayAddButton);
            this.TuesdayAddButton = this.FindViewById<Button>(Resource.Id.TuesdayAddButton);
            this.WednesdayAddButton = this.FindViewById<Button>(Resource.Id.WednesdayAddButton);
            this.ThursdayAddButton = this.FindViewById<Button>(Resource.Id.ThursdayAddButton);
            this.FridayAddButton = this.FindViewById<Button>(Resource.Id.FridayAddButton);
            this.SaturdayAddButton = this.FindViewById<Button>(Resource.Id.SaturdayAddButton);
            this.BackButton = this.FindViewById<Button>(Resource.Id.headerBackButton);
            this.SaveButton = this.FindViewById<Button>(Resource.Id.FooterSaveButton);
            // The shared font field is applied to the back button here.
            this.BackButton.Typeface = this.font;
            
            this.SundayStartTimeText = this.FindViewById<TextView>(Resource.Id.SundayStartTime);
            this.SundayEndTimeText = this.FindViewById<TextView>(Resource.Id.SundayEndTime);
            this.TuesdayEndTimeText = this.FindViewById<TextView>(Resource.Id.TuesdayEndTime);
            this.TuesdayStartTimeText = this.FindViewById<TextView>(Resource.Id.TuesdayStartTime);
            this.MondayStartTimeText = this.FindViewById<TextView>(Resource.Id.MondayStartTime);
            this.MondayEndTimeText = this.FindViewById<TextView>(Resource.Id.MondayEndTime);
            this.WednesdayStartTimeText = this.FindViewById<TextView>(Resource.Id.WednesdayStartTime);
            this.WednesdayEndTimeText = this.FindViewById<TextView>(Resource.Id.WednesdayEndTime);
            this.ThursdayStartTimeText = this.FindViewById<TextView>(Resource.Id.ThursdayStartTime);
            this.ThursdayEndTimeText = this.FindViewById<TextView>(Resource.Id.ThursdayEndTime);
            this.FridayStartTimeText = this.FindViewById<TextView>(Resource.Id.FridayStartTime);
            this.FridayEndTimeText = this.FindViewById<TextView>(Resource.Id.FridayEndTime);
            this.SaturdayStartTimeText = this.FindViewById<TextView>(Resource.Id.SaturdayStartTime);
            this.SaturdayEndTimeText = this.FindViewById<TextView>(Resource.Id.SaturdayEndTime);

            this.ScheduleText = this.FindViewById<TextView>(Resource.Id.ScheduleText);
            this.ServiceArrowIcon = this.FindViewById<TextView>(Resource.Id.serviceArrowIcon);
            this.ServiceLabel = this.FindViewById<TextView>(Resource.Id.serviceArrowName);
            this.StaffLabel = this.FindViewById<TextView>(Resource.Id.staffSectionName);
            this.ServiceArrowIcon.Typeface = this.font;
            this.ServiceLayout = this.FindViewById<RelativeLayout>(Resource.Id.ServiceLayout);
            this.LoadingLayout = this.FindViewById<RelativeLayout>(Resource.Id.loadingLayout);

            var headerLayout = this.FindViewById<RelativeLayout>(Resource.Id.headerLayout);
            headerLayout.SetBackgroundColor(Color.White);
            var headerText = this.FindViewById<TextView>(Resource.Id.headerTextView);
            headerText.Text = "Schedule";
            // headerBackButton is the same view as BackButton, so this icomoon typeface replaces
            // the one set a few lines above.
            var headerButton = this.FindViewById<Button>(Resource.Id.headerBackButton);
            headerButton.Typeface = Typeface.CreateFromAsset(Application.Context.Assets, "fonts/icomoon.ttf");

            // SetStatusBarColor exists only from API 21, so the call is guarded by the platform
            // check.
            if (MainApp.IsLollipop)
            {
                this.Window.SetStatusBarColor(Color.ParseColor("#bfbfbf"));
            }

            // Each link of the settings chain is null-checked. When any link is missing or the
            // plural is empty, the alias stays null.
            if (MainApp.BusinessSetting != null && MainApp.BusinessSetting.ServiceAlias != null && !string.IsNullOrEmpty(MainApp.BusinessSetting.ServiceAlias.plural))
            {
                this.ServiceAlias = MainApp.BusinessSetting.ServiceAlias.plural;
            }

            if (MainApp.BusinessSetting != null && MainApp.BusinessSetting.StaffAlias != null && !string.IsNullOrEmpty(MainApp.BusinessSetting.StaffAlias.plural))
            {
                this.StaffAlias = MainApp.BusinessSetting.StaffAlias.plural;
            }

            // Concatenating a null alias adds nothing, so without a configured staff alias the
            // label ends with "other ".
            this.StaffLabel.Text = "+ Repeat for other " + StaffAlias;
        }

        /// <summary>
        /// Request code 0 returns services and 1 returns staff. A null Intent, as after a back
        /// press, is ignored, and so is an empty "ObjectString", which keeps the previous
        /// selection.
        /// </summary>
        protected override void OnActivityResult(int requestCode, [GeneratedEnum] Result resultCode, Intent data)
        {
            if (requestCode == 0 && data != null)
            {
                var filterStr = data.GetStringExtra("ObjectString");
                if (!String.IsNullOrEmpty(filterStr))
                {
                    ServiceSearchViewModel sM = JsonConvertionHelper.DeserializeObjectOfServiceSearchViewModel(filterStr);
                    // The id list is cleared and rebuilt from the returned selection, so ids the
                    // user deselected do not remain.
                    this.Vm.ServiceList = sM.ServiceSelectedList;
                    SelectedServiceIdList.Clear();

                    if (this.Vm.ServiceList != null && this.Vm.ServiceList.Count > 0)
                    {
                        SelectedServiceIdList.AddRange(this.Vm.ServiceList.Select(x => x.Id));
                        // One service shows its title and several show a count. For example, three
                        // selections give "3 " followed by the service alias.
                        if (this.Vm.ServiceList.Count == 1)
                        {
                            ServiceLabel.Text = this.Vm.ServiceList[0].Title;
                        }
                        else
                        {
                            ServiceLabel.Text = this.Vm.ServiceList.Count + " " + ServiceAlias;
                        }
                    }
                    else
                    {
                        // An empty selection restores the placeholder text, which SaveSchedule's
                        // service check rejects.
                        ServiceLabel.Text = "Select " + ServiceAlias;
                    }
                }
            }

            if (requestCode == 1 && data != null)
            {
                var filterStr = data.GetStringExtra("ObjectString");
                if (!String.IsNullOrEmpty(filterStr))
                {
                    StaffSearchViewModel staff = JsonConvertionHelper.DeserializeObjectOfStaffSearchViewModel(filterStr);
                    // Vm.StaffList takes the returned list, and the id list is rebuilt from it the
                    // same way as for services.
                    this.Vm.StaffList = staff.StaffSelectedList;

                    SelectedStaffIdList.Clear();
                    if (staff.StaffSelectedList != null && staff.StaffSelectedList.Count > 0)
                    {
                        SelectedStaffIdList.AddRange(staff.StaffSelectedList.Select(x => x.Id));
                        // For example, two selected staff give "+ Repeating for 2 more " followed
                        // by the staff alias.
                        StaffLabel.Text = "+ Repeating for " + staff.StaffSelectedList.Count + " more " + this.StaffAlias;
                    }
                    else
                    {
                        // An empty staff selection leaves SelectedStaffIdList empty, so
                        // SaveSchedule stops with a "Select " alert.
                        StaffLabel.Text = "+ Select " + StaffAlias;
                    }
                }
            }
        }

        /// <summary>
        /// Click listener for the time fields of added rows. It derives from Java.Lang.Object so it
        /// can implement the Android listener interface. It stores the clicked field in CurrentView
        /// and opens dialog 0. Unlike the fixed fields, it does not check the day's box.
        /// </summary>
        private class TimeTextClickListener : Java.Lang.Object, View.IOnClickListener
        {
            private AddRegularScheduleActivity activity;
            public TimeTextClickListener(AddRegularScheduleActivity activity)
            {
                this.activity = activity;
            }

            public void OnClick(View v)
            {
                this.activity.CurrentView = (TextView)v;
                this.activity.onCreateDialog(0).Show();
            }
        }

        /// <summary>
        /// Click listener for an added row's remove button. It holds the day container the row was
        /// added to, and detaches the button's parent from it. The cast requires the button's
        /// direct parent to be a LinearLayout, and removal works only when that parent is the row
        /// root added by AddDynamicLayout.
        /// </summary>
        private class RemoveButtonClickListener : Java.Lang.Object, View.IOnClickListener
        {
            private LinearLayout layout;

            public RemoveButtonClickListener(LinearLayout layout)
            {
                this.layout = layout;
            }

            public void OnClick(View v)
            {
                var parent = (LinearLayout)v.Parent;
                layout.RemoveView(parent);
            }
        }
    }
}
