/*
 * Drives the staff screens on a device: adding and editing staff, their switches and login,
 * assigned services and postal codes, regular and date-specific hours, and blocked dates and
 * times. Made inserts a category, a service and a staff member through the Core data services, and
 * each test then opens that member through the settings or home screens with text commands sent to
 * Device.Run or Phone.Do. Row finds a row inside one named list of a screen dump, so a test can
 * pick that row or check its text, and Record reads the stored row back from the backend tables to
 * compare. Phone.Unreachable runs steps with the server out of reach, to check what a screen keeps
 * when a save fails.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Android.App;
using Newtonsoft.Json.Linq;
using PrideRio.Core;
using PrideRio.Core.Data.Models;
using PrideRio.Core.Data.Services;
using PrideRio.Tests.Server;
using Xunit;

namespace PrideRio.Tests.App
{
    /// <summary>Staff, their working hours and their blocked time, through the settings and home screens.</summary>
    [Collection(ServerCollection.Name)]
    public class StaffTests : IClassFixture<ServerFixture>
    {
        /// <summary>
        /// Built by xUnit and handed to the constructor; its Backend holds the tables Record reads,
        /// and its SignIn makes the Core service calls run as the admin.
        /// </summary>
        readonly ServerFixture server;

        public StaffTests(ServerFixture server)
        {
            this.server = server;
        }

        /// <summary>The row of the list <paramref name="list"/> (rows of lists inside it not counted) that shows <paramref name="text"/>: its number and its lines.</summary>
        static (int Index, string Text) Row(string screen, string list, string text)
        {
            var lines = screen.Split('\n');
            // A space is added on both sides so the list id matches only as a whole word at the
            // start of the line: the id "staffListView" does not match a line for a longer id that
            // begins with it.
            int start = Array.FindIndex(lines, l => (l.TrimStart() + " ").StartsWith(list + " "));
            Assert.True(start >= 0, list + " is not shown:\n" + screen);
            // The list line's indent marks the start of its block in the dump.
            int indent = lines[start].Length - lines[start].TrimStart().Length;
            var rows = new List<List<string>>();
            // The loop stops at the first line that is not deeper than the list line, which ends
            // the list's block.
            for (int i = start + 1; i < lines.Length && lines[i].Length - lines[i].TrimStart().Length > indent; i++)
            {
                // Only "row " lines exactly two spaces deeper than the list start a new row; with
                // the list at indent 4, a row at 10 belongs to a nested list and stays inside the
                // current row.
                if (lines[i].Length - lines[i].TrimStart().Length == indent + 2 && lines[i].TrimStart().StartsWith("row "))
                {
                    rows.Add(new List<string>());
                }
                // LastOrDefault is null until the first row, so lines before it are dropped.
                rows.LastOrDefault()?.Add(lines[i]);
            }
            int index = rows.FindIndex(r => r.Any(l => l.Contains(text)));
            Assert.True(index >= 0, text + " is not in " + list + ":\n" + screen);
            // Gives the row number to pick and that row's lines joined back together, so a check
            // can look only at that row.
            return (index, string.Join("\n", rows[index]));
        }

        /// <summary>A staff member made as the app's add screen does, with a service of their own.</summary>
        (Staff Staff, Service Service) Made(string name)
        {
            // Sign in first so the Core service calls below run as the admin.
            server.SignIn();
            // Each call makes a new category for its service.
            var category = ServiceCategoryService.Insert(new Category { Name = "Hair" }).Result[0];
            var service = ServiceService.Insert(new Service { Title = name + " Cut", DurationInMinutes = 30, Price = 20, Capacity = 1, Category = category }).Result[0];
            // The email is the name with spaces turned into dots and lower-cased; Description is
            // set to an empty string rather than left unset.
            var staff = StaffService.Insert(new Staff { Name = name, Email = name.Replace(" ", ".").ToLower() + "@riostudio.test", Mobile = "21999990000", Description = "" }).Result[0];
            return (staff, service);
        }

        /// <summary>
        /// Single fails unless exactly one row in the table has this Id.
        /// </summary>
        JObject Record(string table, int id) => server.Backend.Businesses[0].Tables[table].Single(r => (int)r["Id"] == id);

        /// <summary>Settings, staff list, the one staff member found by name: their detail screen.</summary>
        static string OpenStaff(Device phone, string name)
        {
            // The search by name is expected to leave this member as row 0.
            Phone.Do(phone, "tap settingsLinearLayout", "tap StaffLayout", "type searchText " + name);
            return phone.Run("pick staffDetailsList 0");
        }

        [Fact]
        public void AddStaff_AfterTheAlertForAMissingMobile_ThenEditTheirEmail()
        {
            var phone = Phone.SignedIn(server);
            // Tapping add with no mobile number gives an alert, and nothing is saved.
            var alert = Phone.Do(phone, "tap settingsLinearLayout", "tap StaffLayout", "tap addStaff", "type txtextname Bia Add", "tap btnAdd");
            Assert.Contains("lblMessage TextView \"Enter Mobile Number\"", alert);

            var added = Phone.Do(phone, "tap Message_btnOk", "type txtMobile 21999990002", "type txtextEmail bia@riostudio.test", "tap btnAdd");
            Assert.Contains("txtPopUpMessage TextView \"Success\"", added);
            // btnOk closes the success popup; the list is then searched for the new member.
            var list = Phone.Do(phone, "tap btnOk", "type searchText Bia Add");
            Assert.StartsWith("activity: StaffDetailListActivity", list);
            // The list shows the name with a trailing space.
            Assert.Contains("TitleText TextView \"Bia Add \"", list);

            Phone.Do(phone, "pick staffDetailsList 0", "tap editButton", "type txtextEmail bia.add@riostudio.test");
            // Saving the edit returns to the detail screen, which shows the new email.
            var detail = phone.Run("tap btnAdd");
            Assert.StartsWith("activity: StaffDetailActivity", detail);
            Assert.Contains("EmailVerificationText TextView \"bia.add@riostudio.test\"", detail);
        }

        [Fact]
        public void DetailSwitches_SuspendAndMakePrivate_AsTheListFiltersAndTheMenuRead()
        {
            var (staff, _) = Made("Cris Switch");
            var phone = Phone.SignedIn(server);
            OpenStaff(phone, "Cris Switch");
            // Both switches are flipped while the server is reachable.
            Phone.Do(phone, "tap ActiveCheckBox", "tap BookCheckBox");
            // Without the server a switch is put back with an alert, not taken as the last success.
            var refused = Phone.Unreachable(phone, "tap BookCheckBox");
            Assert.Contains("BookCheckBox Switch [x]", refused);
            Assert.Contains("lblMessage", refused);
            phone.Run("tap Message_btnOk");
            // The detail screen shows what the server now holds.
            var list = phone.Run("back");
            // Back on the list, the member's row is found by name and opened again so the screen
            // reloads the server's values.
            var again = phone.Run("pick staffDetailsList " + Row(list, "staffDetailsList", "Cris Switch").Index);
            Assert.Contains("VisibilityText TextView \"Private\"", again);
            Assert.Contains("ActiveCheckBox Switch [ ]", again);
            Assert.Contains("BookCheckBox Switch [x]", again);

            // Filter row 2 lists suspended staff; the member appears there.
            var suspended = Phone.Do(phone, "back", "tap FilterButton", "pick FilterList 2");
            Assert.Contains("TitleText TextView \"Cris Switch \"", suspended);
            Assert.Contains("staff_role TextView \"SUSPENDED\"", suspended);
            // EditButton puts the list into selection mode; the member is picked by row and the
            // menu then offers RESTORE.
            var menu = Phone.Do(phone, "tap EditButton", "pick staffDetailsList " + Row(suspended, "staffDetailsList", "Cris Switch").Index, "tap MenuButton");
            Assert.Contains("listCustomText TextView \"RESTORE\"", menu);
            // After the restore the member is gone from the suspended filter.
            var restored = Phone.Do(phone, "pick MenuButton 0", "tap FilterButton", "pick FilterList 2");
            Assert.DoesNotContain("TitleText TextView \"Cris Switch \"", restored);
            // The two stored flags are read from the backend row and checked together as one
            // tuple.
            Assert.Equal((false, true), ((bool)Record("staff", staff.Id)["IsHiddenFromAdmin"], (bool)Record("staff", staff.Id)["IsDisable"]));
        }

        [Fact]
        public void LoginDetails_AfterTheAlertForUnequalPasswords_LetTheStaffMemberSignIn()
        {
            Made("Duda Login");
            var phone = Phone.SignedIn(server);
            OpenStaff(phone, "Duda Login");
            // The seed's Free plan has no staff login add-on: the switch is refused and turns back off.
            var refused = phone.Run("tap LoginAllowedCheckBox");
            Assert.Contains("lblMessage TextView \"Please Upgrade your Membership to continue.\"", refused);
            Assert.Contains("LoginAllowedCheckBox Switch [ ]", refused);
            Assert.DoesNotContain("EditLoginText", refused);
            // The add-on is set directly on the backend profile, so the next tap on the switch is
            // allowed.
            server.Backend.Businesses[0].Profile["BusinessAddOn"]["StaffLogin"] = 1;
            // In this dialog CancelButton is the control that submits, so unequal passwords are
            // checked on this tap.
            var alert = Phone.Do(phone, "tap Message_btnOk", "tap LoginAllowedCheckBox", "tap EditLoginText", "type StaffNameText duda", "type PasswordText duda2026", "type ConfirmPasswordText duda2027", "tap CancelButton");
            Assert.Contains("lblMessage TextView \"Passwords must match.\"", alert);
            phone.Run("tap Message_btnOk");
            // Without the server the save says so, not taken as the last success.
            Assert.Contains("lblMessage TextView \"Unable to Connect", Phone.Unreachable(phone, "type ConfirmPasswordText duda2026", "tap CancelButton"));
            var saved = Phone.Do(phone, "tap Message_btnOk", "tap EditLoginText", "type StaffNameText duda", "type PasswordText duda2026", "type ConfirmPasswordText duda2026", "tap CancelButton");
            // No dialog in the dump means the login was saved with no alert.
            Assert.DoesNotContain("dialog:", saved);

            // FreshStart gives a second device that is not signed in, so the new login is tried on
            // its own.
            var staffPhone = Phone.FreshStart(server);
            var home = Phone.SignIn(staffPhone, "duda", "duda2026");
            Assert.StartsWith("activity: HomeActivity", home);
            Assert.Contains("customerText TextView \"Duda Login \"", home);
            // A staff member blocks their own time: the home button skips the staff picker.
            Assert.StartsWith("activity: TabbedActivityForBlockDateTime", staffPhone.Run("tap blockDateTimeImageButton"));
            // The token and role are process-wide: the next test starts as the admin again.
            server.SignIn();
        }

        [Fact]
        public void AssignedServices_AndPostalCodesServed_AreKeptForTheStaffMember()
        {
            var (staff, service) = Made("Edu Assign");
            // The postal code starts with no staff linked, so the link below is the only one.
            var code = PostalCodesService.Insert(new PostalCodes { Code = "22031", Area = "Ipanema", Staff = new List<int>(), IsEnabled = true }).Result[0];
            var phone = Phone.SignedIn(server);
            var services = Phone.Do(phone, "tap settingsLinearLayout", "tap StaffLayout", "type searchText Edu Assign", "pick staffDetailsList 0", "tap ServiceLabel");
            // The member's own service is picked by its row in the services list.
            Phone.Do(phone, "pick ServiceList " + Row(services, "ServiceList", "Edu Assign Cut").Index);
            Assert.StartsWith("activity: StaffDetailActivity", phone.Run("tap saveButton"));
            // The member has exactly one assigned service, the one Made created.
            Assert.Equal(service.Id, (int)Record("staff", staff.Id)["AssignedService"].Single()["ServiceId"]);

            var codes = phone.Run("tap PostalCodeLabel");
            // The postal code is picked by its row and saved for the member.
            Phone.Do(phone, "pick postalCodeList " + Row(codes, "postalCodeList", "22031").Index, "tap saveButton");
            // Two steps back reach the settings screen, where the postal codes list is opened.
            var served = Phone.Do(phone, "back", "back", "tap PostalcodeLayout");
            Assert.Contains("selection_postalcode TextView \"1 Staff Linked.\"", Row(served, "postalCodeList", "22031").Text);
            // The stored code lists only this member.
            Assert.Equal(new[] { staff.Id }, Record("postalcodes", code.Id)["Staff"].Select(s => (int)s));
        }

        [Fact]
        public void BusinessHours_RegularHours_RepeatedForAnotherStaffMember_AfterTheAlertForAnEndBeforeTheStart()
        {
            Made("Fabi Hours");
            Made("Gil Hours");
            var phone = Phone.SignedIn(server);
            var hours = Phone.Do(phone, "tap settingsLinearLayout", "tap BusinessHourLayout");
            Assert.Contains("textWrapper TextView \"Regular (01 Jan 26 - 31 Dec 99)\"", hours);
            // addButton#N taps the add button inside row N of the list, here the row for the first
            // member.
            var others = Phone.Do(phone, "tap addButton#" + Row(hours, "categoryListView", "Fabi Hours").Index, "tap staffSectionName");
            Assert.StartsWith("activity: StaffMultiSelectionActivity", others);
            // The second member is picked in the multi-select screen.
            var repeated = Phone.Do(phone, "pick staffListView " + Row(others, "staffListView", "Gil Hours").Index, "tap DoneButton");
            Assert.Contains("staffSectionName TextView \"+ Repeating for 2 more Staff\"", repeated);

            // "time 9 0" sets hour and minute on the picker; an end at 8 before a start at 9 gives
            // an alert.
            var alert = Phone.Do(phone, "tap MondayStartTime", "time 9 0", "tap MondayEndTime", "time 8 0", "tap FooterSaveButton");
            Assert.Contains("lblMessage TextView \"End Time should be greater than Start Time.\"", alert);
            // With the end moved to 17 the save returns to the business hours list.
            var saved = Phone.Do(phone, "tap Message_btnOk", "tap MondayEndTime", "time 17 0", "tap FooterSaveButton");
            Assert.StartsWith("activity: BusinessHourActivity", saved);
            Assert.Contains("button TextView \"09:00am - 05:00pm\"", Row(saved, "categoryListView", "Fabi Hours").Text);
            // The other member got the same hours through the repeat.
            Assert.Contains("button TextView \"09:00am - 05:00pm\"", Row(saved, "categoryListView", "Gil Hours").Text);
        }

        [Fact]
        public void StaffSchedule_DateSpecificHours_AfterTheAlertForMissingTimes_AndDeletedDayHours()
        {
            var (staff, service) = Made("Gabi Dated");
            // A regular Monday from 10 to 12 for the member, which the schedule screen shows
            // below.
            WorkScheduleService.RegularInsert(new List<RegularWorkScheduleSubmitModel>
            {
                new RegularWorkScheduleSubmitModel { StaffId = new List<int> { staff.Id }, ServiceId = new List<int> { service.Id }, WorkDay = new List<string> { "MONDAY" }, StartTime = DateTime.Today.AddHours(10), EndTime = DateTime.Today.AddHours(12), ScheduleId = 6 },
            });
            var phone = Phone.SignedIn(server);
            OpenStaff(phone, "Gabi Dated");
            var schedule = phone.Run("tap ScheduleLabel");
            Assert.Contains("BackText TextView \"Schedule for Gabi Dated\"", schedule);
            Assert.Contains("timeTV TextView \"10:00am - 12:00pm\"", schedule);

            var day = DateTime.Today.AddDays(10);
            // "date Y M D" sets the date picker to a day ten days from today; saving without times
            // gives an alert.
            var alert = Phone.Do(phone, "tap IrregularButton", "tap AddScheduleButton", "tap DateLabel", $"date {day.Year} {day.Month} {day.Day}", "tap DoneButton");
            Assert.Contains("lblMessage TextView \"Fill valid time\"", alert);
            var dated = Phone.Do(phone, "tap Message_btnOk", "tap StartTimeText", "time 13 0", "tap EndTimeText", "time 15 30", "tap DoneButton");
            Assert.StartsWith("activity: StaffScheduleActivity", dated);
            // The header shows the chosen day with .NET's short month pattern.
            Assert.Contains("headerData TextView \"" + day.ToString("MMM dd yyyy") + "\"", dated);
            // Start and end share one text, split by a line break that the dump shows as a literal
            // backslash-n.
            Assert.Contains("startText TextView \"01:00 PM\\n03:30 PM\"", dated);

            // Back on the regular tab, deleting Monday asks first.
            var asked = Phone.Do(phone, "tap RegularButton", "tap MondayDeleteButton");
            Assert.Contains("action_message TextView \"Are you sure you want to delete selected schedule?\"", asked);
            // Confirming removes the Monday hours, so no time text is left on the screen.
            Assert.DoesNotContain("timeTV", phone.Run("tap message_ok"));
        }

        [Fact]
        public void ServiceSchedule_FromTheServicesMenu_ShowsEachStaffMembersHours_AndAddsHoursAfterTheAlertForMissingTimes()
        {
            var (staff, service) = Made("Ivo Svc");
            WorkScheduleService.RegularInsert(new List<RegularWorkScheduleSubmitModel>
            {
                new RegularWorkScheduleSubmitModel { StaffId = new List<int> { staff.Id }, ServiceId = new List<int> { service.Id }, WorkDay = new List<string> { "MONDAY" }, StartTime = DateTime.Today.AddHours(10), EndTime = DateTime.Today.AddHours(12), ScheduleId = 6 },
            });
            var phone = Phone.SignedIn(server);
            // The service is found by search and picked in edit mode, so the menu applies to it.
            var menu = Phone.Do(phone, "tap settingsLinearLayout", "tap ServiceLayout", "type searchText Ivo Svc Cut", "tap EditButton", "pick ServiceList 1", "tap MenuButton");
            // The menu row is found by its "WORK SCHEDULE" text within the menu's own list.
            var schedule = phone.Run("pick MenuButton " + Row(menu, "MenuButton ListView", "\"WORK SCHEDULE\"").Index);
            Assert.Contains("BackText TextView \"Schedule for Ivo Svc Cut\"", schedule);
            // The member's row in the service schedule shows the regular hours set above.
            Assert.Contains("grid_layout_time_select_text TextView \"10:00am - 12:00pm\"", Row(schedule, "ScheduleListView", "Ivo Svc").Text);

            // AddButton#N opens the add form for the member's row; saving it with no times gives
            // an alert.
            var alert = Phone.Do(phone, "tap AddButton#" + Row(schedule, "ScheduleListView", "Ivo Svc").Index, "tap FooterSaveButton");
            Assert.Contains("lblMessage TextView \"Please select a valid start and end time\"", alert);
            var saved = Phone.Do(phone, "tap Message_btnOk", "tap MondayStartTime", "time 13 0", "tap MondayEndTime", "time 15 0", "tap FooterSaveButton");
            Assert.StartsWith("activity: ServiceScheduleActivity", saved);
            // The new Monday hours replace what the row shows.
            Assert.Contains("grid_layout_time_select_text TextView \"01:00pm - 03:00pm\"", Row(saved, "ScheduleListView", "Ivo Svc").Text);
        }

        [Fact]
        public void BlockDatesAndTimes_ForAStaffMemberFromHome_AreListedAndDeleted_WithTheGoogleBusyTimes()
        {
            var (staff, _) = Made("Hugo Block");
            var day = DateTime.Today.AddDays(3);
            // TryAdd makes the table only when the seed lacks it, and the busy time below gets a
            // fresh Id from the backend.
            server.Backend.Businesses[0].Tables.TryAdd("googleblocktimes", new List<JObject>());
            server.Backend.Businesses[0].Tables["googleblocktimes"].Add(new JObject { ["Id"] = server.Backend.NextId++, ["StaffId"] = staff.Id, ["Reason"] = "dentist", ["StartDateTime"] = day.AddHours(9), ["EndDateTime"] = day.AddHours(10),
                ["RecurringRule"] = new JObject { ["Freq"] = "NONE", ["RepeatEvery"] = 0, ["Count"] = 0, ["Byday"] = new JArray(), ["Until"] = day.AddHours(10) } });
            var phone = Phone.SignedIn(server);
            var staffList = phone.Run("tap blockDateTimeImageButton");
            // Picking the member from the home screen's staff list opens their block screen.
            var blocks = phone.Run("pick staffListView " + Row(staffList, "staffListView", "Hugo Block").Index);
            Assert.StartsWith("activity: TabbedActivityForBlockDateTime", blocks);

            // Saving with no date gives an alert.
            var alert = Phone.Do(phone, "tap AddBlockDateText", "tap saveButton");
            Assert.Contains("lblMessage TextView \"Please select Block Date.\"", alert);
            Phone.Do(phone, "tap Message_btnOk", "tap SelectDateText");
            var today = DateTime.Today;
            // The cell one before today's is tried only when today is not the first of the month,
            // so the earlier day is in the same month grid.
            if (today.Day > 1)
            {
                Assert.Contains("errorMessage TextView \"A past date can not be blocked.\"", phone.Run("pick calendarView " + (today.Day - 1)));
            }
            // Today is picked, a reason typed and the block saved.
            var picked = Phone.Do(phone, "pick calendarView " + today.Day, "tap doneButton", "type ReasonEditText Holiday", "tap saveButton");
            // The list shows the full month name, day, year and the reason.
            Assert.Contains("listCustomText TextView \"" + today.ToString("MMMM dd yyyy") + " - Holiday\"", picked);

            var times = Phone.Do(phone, "tap BlockTimeText", "tap BlockAddButton", "tap SelectDateText", "pick calendarView " + today.Day, "tap doneButton",
                "tap startTimeText", "time 14 0", "tap endtimeText", "time 16 30", "tap saveButton");
            // A block from 14:00 to 16:30 is listed with its length, 2 hours 30 minutes.
            Assert.Contains(" 2:00 PM (02 hrs 30 min)\"", times);
            // Picking the block and confirming deletes it, leaving only the add text.
            var deleted = Phone.Do(phone, "pick GridLayoutForBlockTime 0", "tap yesButton");
            Assert.Contains("AddBlockDateTimeText TextView \"+ Add Block Time\"", deleted);

            var google = phone.Run("tap GoogleCalendarText");
            // The busy time added to the backend is shown on the calendar tab, its reason
            // capitalized and followed by a space.
            Assert.Contains("blockEventName TextView \"Dentist \"", google);
        }
    }
}
