/*
 * Drives the settings screens for services, categories, dependent services, add-ons, resources and
 * the intake form, and checks both the screen text and the records the test server holds. Some
 * tests first make records through the core services, using Made for services, after
 * server.SignIn(), and only then start the phone. Afterwards Record reads a row straight from the
 * first business's table by Id to confirm what the app saved. RowOf finds row numbers from the
 * screen text, so picks and taps do not depend on what other tests have left on the shared server.
 * Menu is the common path to one service's action menu.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using Android.App;
using Newtonsoft.Json.Linq;
using PrideRio.Core;
using PrideRio.Core.Data.Models;
using PrideRio.Core.Data.Services;
using PrideRio.Tests.Server;
using Xunit;

namespace PrideRio.Tests.App
{
    /// <summary>Services, their categories and dependencies, add-ons, resources and the intake form, through the settings screens.</summary>
    [Collection(ServerCollection.Name)]
    public class ServiceTests : IClassFixture<ServerFixture>
    {
        readonly ServerFixture server;

        public ServiceTests(ServerFixture server)
        {
            this.server = server;
        }

        /// <summary>The number of the list row that shows <paramref name="text"/>.</summary>
        static int RowOf(string screen, string text)
        {
            // Checking first means a missing text fails with a plain message, instead of IndexOf
            // returning -1 and Substring throwing.
            Assert.Contains(text, screen);
            // Takes the text before the match and searches it backwards for the nearest "row N:".
            // For example, in "row 2: ... label TextView \"Nails\"" the text before "Nails" ends
            // in "row 2:", which gives 2.
            return int.Parse(Regex.Match(screen.Substring(0, screen.IndexOf(text)), @"row (\d+):", RegexOptions.RightToLeft).Groups[1].Value);
        }

        /// <summary>
        /// Single throws when no row, or more than one row, has the Id. The indexer throws when the
        /// table does not exist.
        /// </summary>
        JObject Record(string table, int id) => server.Backend.Businesses[0].Tables[table].Single(r => (int)r["Id"] == id);

        /// <summary>A service made as the add screen does, in a category of its own name.</summary>
        static Service Made(string title)
        {
            // Each service gets a category of its own, named after the title, so "Locs" gets "Locs
            // Care".
            var category = ServiceCategoryService.Insert(new Category { Name = title + " Care" }).Result[0];
            return ServiceService.Insert(new Service { Title = title, DurationInMinutes = 30, Price = 20, Capacity = 1, Category = category, Description = "" }).Result[0];
        }

        /// <summary>Settings, services, found by title, in edit mode with the service selected: its menu.</summary>
        static string Menu(Device phone, string title)
        {
            // The search narrows the list to the one service, so row 1 is the service named here.
            // The titles passed to Made differ from test to test.
            Phone.Do(phone, "tap settingsLinearLayout", "tap ServiceLayout", "type searchText " + title, "tap EditButton", "pick ServiceList 1");
            return phone.Run("tap MenuButton");
        }

        [Fact]
        public void NewService_AfterTheAlertsForNoCategoryAndTooShortADuration_ShowsUnderItsNewCategory_AndEdits()
        {
            var phone = Phone.SignedIn(server);
            // Tapping add on an empty form brings up the category alert first.
            var alert = Phone.Do(phone, "tap settingsLinearLayout", "tap ServiceLayout", "tap addButton", "tap add");
            Assert.Contains("lblMessage TextView \"Select Category\"", alert);

            // Trying to add a category with no name brings up its own alert.
            Assert.Contains("lblMessage TextView \"Enter category name.\"", Phone.Do(phone, "tap Message_btnOk", "tap category", "tap bottomFloatingButton", "tap addNewCategoryButton"));
            var categories = Phone.Do(phone, "tap Message_btnOk", "type categoryName Nails", "tap addNewCategoryButton");
            // Picking the new category returns to the service form with that category filled in.
            var form = phone.Run("pick listView " + RowOf(categories, "label TextView \"Nails\""));
            Assert.Contains("categoryText TextView \"Nails\"", form);

            var tooShort = Phone.Do(phone, "type serviceTitleText Manicure", "type serviceDurationText 3", "type serviceBasePriceText 25", "tap add");
            // A duration of 3 is below the 5-minute minimum, so the app shows both a toast and an
            // alert.
            Assert.Contains("toast: Enter a valid duration, minimum should be 5 min", tooShort);
            Assert.Contains("lblMessage TextView \"Enter Duration\"", tooShort);
            // 40 minutes passes the check and the service is saved.
            Assert.Contains("message TextView \"Success\"", Phone.Do(phone, "tap Message_btnOk", "type serviceDurationText 40", "tap add"));
            var list = Phone.Do(phone, "tap alertOk", "type searchText Manicure");
            // The list shows the category name with a trailing space.
            Assert.Contains("serviceName TextView \"Nails \"", list);
            Assert.Contains("serviceduration TextView \"Duration: 40 min\"", list);

            Assert.Contains("templateName TextView \"Edit Service\"", phone.Run("pick ServiceList 1"));
            // The new price is saved and shown as "$ 27.5", and the app goes back to the service
            // list.
            var edited = Phone.Do(phone, "type serviceBasePriceText 27.5", "tap add", "type searchText Manicure");
            Assert.StartsWith("activity: ServiceDetailListActivity", edited);
            Assert.Contains("serviceCost TextView \"Price: $ 27.5\"", edited);
        }

        [Fact]
        public void Category_AddedThenRenamedOnOneVisit_StaysOneCategory()
        {
            var phone = Phone.SignedIn(server);
            // Without the server the categories screen says so instead of staying blocked.
            Phone.Do(phone, "tap settingsLinearLayout", "tap ServiceLayout", "tap addButton");
            // Unreachable points the app at a server it cannot reach for this one command only,
            // then restores the address.
            var offline = Phone.Unreachable(phone, "tap category");
            Assert.Contains("lblMessage", offline);
            // The loading overlay must be gone once the error shows.
            Assert.DoesNotContain("loadingLayout", offline);
            // The add form and its mask show only once + is tapped.
            var categories = Phone.Do(phone, "tap Message_btnOk", "back", "tap category");
            Assert.DoesNotContain("details_popup", categories);
            Assert.DoesNotContain("maskView", categories);
            var list = Phone.Do(phone, "tap bottomFloatingButton", "type categoryName Lashes", "tap addNewCategoryButton");
            // Tapping edit on a row loads that category into the form and turns the add button
            // into Update.
            Assert.Contains("addNewCategoryButton Button \"Update\"", phone.Run("tap button_edit#" + RowOf(list, "\"Lashes\"")));
            var renamed = Phone.Do(phone, "type categoryName Lash Lift", "tap addNewCategoryButton");
            Assert.DoesNotContain("\"Lashes\"", renamed);
            // Exactly one row with the new name means the rename updated the category instead of
            // adding a second one.
            Assert.Single(Regex.Matches(renamed, "label TextView \"Lash Lift\""));
            // An update the server refuses leaves the form open, not covered by the overlay.
            phone.Run("tap button_edit#" + RowOf(renamed, "\"Lash Lift\""));
            // Deleting the record on the server leaves the update with nothing to find, so the
            // server answers Not found.
            server.Backend.Businesses[0].Tables["categories"].RemoveAll(c => (string)c["Name"] == "Lash Lift");
            var refused = phone.Run("tap addNewCategoryButton");
            Assert.Contains("lblMessage TextView \"Not found.\"", refused);
            Assert.DoesNotContain("loadingLayout", refused);
        }

        [Fact]
        public void DurationInHours_IsSavedInMinutes_AndMoreThanADayIsRefused()
        {
            server.SignIn();
            Made("Locs");
            var phone = Phone.SignedIn(server);
            Phone.Do(phone, "tap settingsLinearLayout", "tap ServiceLayout", "type searchText Locs", "pick ServiceList 1");
            // The toggle switches to hour entry and relabels itself "In mins?", and the minutes
            // field keeps its 30.
            var hours = phone.Run("tap durationType");
            Assert.Contains("durationType Button \"In mins?\"", hours);
            Assert.Contains("durationInMin EditText \"30\"", hours);

            // With 30 still in the minutes field, 24 hours gives 24 × 60 + 30 = 1470 minutes. That
            // is over 1440, so the app refuses it.
            var refused = Phone.Do(phone, "type durationInHour 24", "tap add");
            Assert.Contains("toast: Minutes cannot exceed 1440 min", refused);
            Assert.Contains("lblMessage TextView \"Enter Duration\"", refused);
            var saved = Phone.Do(phone, "tap Message_btnOk", "type durationInHour 2", "type durationInMin 15", "tap add", "type searchText Locs");
            // 2 hours and 15 minutes are saved as 2 × 60 + 15 = 135 minutes.
            Assert.Contains("serviceduration TextView \"Duration: 135 min\"", saved);
        }

        [Fact]
        public void ServiceMenu_SuspendMarksTheServiceHiddenUntilRestored_PrivateLetsOnlyTheAdminBook()
        {
            server.SignIn();
            var service = Made("Pedicure");
            var phone = Phone.SignedIn(server);
            var menu = Menu(phone, "Pedicure");
            // RESTORE is offered only once the service has been suspended.
            Assert.DoesNotContain("\"RESTORE\"", menu);
            var suspended = phone.Run("pick MenuButton " + RowOf(menu, "\"SUSPEND\""));
            Assert.Contains("statusView TextView \"SUSPENDED\"", suspended);
            // Suspending sets IsHiddenFromAdmin and leaves IsDisable clear.
            Assert.Equal((true, false), ((bool)Record("services", service.Id)["IsHiddenFromAdmin"], (bool)Record("services", service.Id)["IsDisable"]));

            // Edit mode is entered again and the service selected again before each trip to the
            // menu.
            menu = Phone.Do(phone, "tap EditButton", "pick ServiceList 1", "tap MenuButton");
            Assert.DoesNotContain("\"SUSPEND\"", menu);
            var restored = phone.Run("pick MenuButton " + RowOf(menu, "\"RESTORE\""));
            Assert.DoesNotContain("SUSPENDED", restored);
            menu = Phone.Do(phone, "tap EditButton", "pick ServiceList 1", "tap MenuButton");
            phone.Run("pick MenuButton " + RowOf(menu, "\"PRIVATE\""));
            // Restoring and then marking the service private leaves it not hidden but disabled,
            // the reverse of a suspend.
            Assert.Equal((false, true), ((bool)Record("services", service.Id)["IsHiddenFromAdmin"], (bool)Record("services", service.Id)["IsDisable"]));
        }

        [Fact]
        public void DependentServices_AreSavedForTheChosenService_WhichThenCannotDependOnIt()
        {
            server.SignIn();
            var wax = Made("Wax");
            var peel = Made("Peel");
            var phone = Phone.SignedIn(server);
            var menu = Menu(phone, "Wax");
            var empty = phone.Run("pick MenuButton " + RowOf(menu, "\"DEPENDENT SERVICES\""));
            Assert.Contains("headerLabel TextView \"Wax\"", empty);
            // A new service starts with no dependent services.
            Assert.Contains("Emptyview TextView \"No Dependent Services\"", empty);

            var choices = phone.Run("tap EditButton");
            // The list of choices leaves out the service being edited.
            Assert.DoesNotContain("\"Wax \"", choices);
            // Picking Peel and tapping the button again saves the choice and changes the button
            // back to "Edit".
            var saved = Phone.Do(phone, "pick ServiceListView " + RowOf(choices, "\"Peel \""), "tap EditButton");
            Assert.Contains("EditButton Button \"Edit\"", saved);
            Assert.Contains("ServiceDetail_txtServiceName TextView \"Peel \"", saved);
            // The stored record lists only Peel's Id.
            Assert.Equal(new[] { peel.Id }, Record("services", wax.Id)["DependentServiceIds"].Select(i => (int)i));

            // Peel may not depend on Wax, which depends on it.
            menu = Phone.Do(phone, "back", "type searchText Peel", "tap EditButton", "pick ServiceList 1", "tap MenuButton");
            Assert.Contains("headerLabel TextView \"Peel\"", phone.Run("pick MenuButton " + RowOf(menu, "\"DEPENDENT SERVICES\"")));
            // Peel's choices leave out Wax, because Wax already depends on Peel.
            Assert.DoesNotContain("\"Wax \"", phone.Run("tap EditButton"));
        }

        [Fact]
        public void DependentServices_LeaveOutASuspendedOne()
        {
            server.SignIn();
            var scrub = Made("Scrub");
            var buff = Made("Buff");
            // Set directly on the server: Buff depends on Scrub, and Scrub is hidden, as a suspend
            // would make it.
            Record("services", buff.Id)["DependentServiceIds"] = new JArray(scrub.Id);
            Record("services", scrub.Id)["IsHiddenFromAdmin"] = true;
            var phone = Phone.SignedIn(server);
            var menu = Menu(phone, "Buff");
            Assert.Contains("Emptyview TextView \"No Dependent Services\"", phone.Run("pick MenuButton " + RowOf(menu, "\"DEPENDENT SERVICES\"")));
        }

        [Fact]
        public void AddOn_WithOneOption_AfterTheAlertForNoType_KeepsItsOptionWhenReopened_AndIsDeleted()
        {
            var phone = Phone.SignedIn(server);
            var alert = Phone.Do(phone, "tap settingsLinearLayout", "tap AddOnsLayout", "tap addButton", "type AddOnsNameText Gloss", "tap Savebutton");
            // Saving an add-on with a name but no type brings up the type alert.
            Assert.Contains("lblMessage TextView \"Select Type\"", alert);

            // A cost that is no number is refused with an alert.
            alert = Phone.Do(phone, "tap Message_btnOk", "tap addonsdisplay", "pick addonsdisplay 1", "type optionnameText Shine", "type optioncostText 5x", "tap Savebutton");
            Assert.Contains("lblMessage TextView \"Enter a valid cost\"", alert);
            var list = Phone.Do(phone, "tap Message_btnOk", "type optioncostText 5", "tap Savebutton");
            var reopened = phone.Run("pick AddOnListView " + RowOf(list, "\"Gloss \""));
            Assert.Contains("AddOnsTypeDisplayText TextView \"MULTIPLE SELECTION\"", reopened);
            Assert.Contains("optionnameText EditText \"Shine\"", reopened);
            // The closing quote is left out, so any cost shown beginning with 5 passes.
            Assert.Contains("optioncostText EditText \"5", reopened);

            // A second add-on, of list type, made through the service with no list of services.
            AddOnService.Insert(new AddOns { Title = "Oil", Type = "LIST", AttachOn = "Appointment", Items = new List<Item> { new Item { Title = "Argan", Cost = 5 } } });
            var preview = Phone.Do(phone, "back", "tap PreviewLayout");
            Assert.Contains("CheckBox \"Gloss\"", preview);
            // A list add-on shows the entry picked from its popup.
            phone.Run("tap " + Regex.Match(preview, "(customaddonView/\\d+/0) TextView \"Oil\"").Groups[1].Value);
            Assert.Contains("TextView \"Argan\"", phone.Run("pick /0 0"));
            list = Phone.Do(phone, "back", "back", "tap AddOnsLayout");
            // One kept without a list of services opens for editing too.
            Assert.Contains("AddOnsNameText EditText \"Oil\"", phone.Run("pick AddOnListView " + RowOf(list, "\"Oil \"")));
            list = phone.Run("back");
            // Deleting asks for confirmation first, and the add-on goes from the list only after
            // yes.
            var ask = phone.Run("tap delete_addon_btn#" + RowOf(list, "\"Gloss \""));
            Assert.Contains("messageHeader TextView \"Delete Add-On?\"", ask);
            Assert.DoesNotContain("Gloss", phone.Run("tap yesButton"));
        }

        [Fact]
        public void Resource_AfterTheAlertForNoName_IsLinkedToAService_ThenMadeInactive()
        {
            server.SignIn();
            var service = Made("Sauna");
            var phone = Phone.SignedIn(server);
            var alert = Phone.Do(phone, "tap settingsLinearLayout", "tap ResourceLayout", "tap addButton", "tap addResourceAddButton");
            // Saving a resource with no name brings up the name alert.
            Assert.Contains("lblMessage TextView \"Enter Resource Name\"", alert);

            var services = Phone.Do(phone, "tap Message_btnOk", "type addResourceNameText Cabin", "tap addResourcelinkedServicesLayout");
            var linked = Phone.Do(phone, "pick ServiceListView " + RowOf(services, "\"Sauna \""), "tap DoneButton");
            // Picking Sauna and tapping done shows that one service is linked.
            Assert.Contains("addResourceLinkedServicesText TextView \"1 Services Linked\"", linked);
            var list = Phone.Do(phone, "tap addResourceAddButton", "tap okButton", "tap leftMenuButton");
            // The list shows resource names in capitals, while the server keeps "Cabin" as typed.
            var row = RowOf(list, "\"CABIN\"");
            // Only the text from Cabin's row onward is searched, so an "Active" label in an
            // earlier row does not count.
            Assert.Contains("resource_active TextView \"Active\"", list.Substring(list.IndexOf("\"CABIN\"")));

            Assert.Contains("addResourceBackText TextView \"Edit Resource\"", phone.Run("pick ResourceListView " + row));
            // Unchecking the active box and saving changes the list label to "Inactive".
            list = Phone.Do(phone, "tap addResourceActiveCheckBox", "tap addResourceAddButton");
            Assert.Contains("resource_active TextView \"Inactive\"", list.Substring(list.IndexOf("\"CABIN\"")));
            var cabin = server.Backend.Businesses[0].Tables["resources"].Single(r => (string)r["Name"] == "Cabin");
            // The saved resource lists only Sauna's Id.
            Assert.Equal(new[] { service.Id }, cabin["ServiceIds"].Select(i => (int)i));
        }

        [Fact]
        public void Resources_SelectedInEditMode_AreMadeInactive_ThenDeleted_OneLeft()
        {
            server.SignIn();
            foreach (var name in new[] { "Easel", "Lamp", "Mirror" })
            {
                // Three active resources that are not linked to any service.
                ResourcesService.Insert(new Resources { Name = name, ServiceIds = new List<int>(), IsEnabled = true });
            }
            var phone = Phone.SignedIn(server);
            // Splits the screen into row blocks and returns the first block that shows the name,
            // so each status check looks at one row only.
            string Row(string screen, string name) => screen.Split("    row ").First(r => r.Contains("\"" + name + "\""));
            var list = Phone.Do(phone, "tap settingsLinearLayout", "tap ResourceLayout", "tap EditButton");
            phone.Run("pick ResourceListView " + RowOf(list, "\"EASEL\""));
            var menu = Phone.Do(phone, "pick ResourceListView " + RowOf(list, "\"LAMP\""), "tap MenuButton");
            // With two active resources selected, the menu offers INACTIVE but not ACTIVE.
            Assert.DoesNotContain("\"ACTIVE\"", menu);
            list = phone.Run("pick MenuButton " + RowOf(menu, "\"INACTIVE\""));
            // After the action the screen is no longer in edit mode, since the button reads "Edit"
            // again.
            Assert.Contains("EditButton Button \"Edit\"", list);
            Assert.Contains("\"Inactive\"", Row(list, "EASEL"));
            Assert.Contains("\"Inactive\"", Row(list, "LAMP"));
            Assert.Contains("\"Active\"", Row(list, "MIRROR"));

            phone.Run("tap EditButton");
            phone.Run("pick ResourceListView " + RowOf(list, "\"EASEL\""));
            menu = Phone.Do(phone, "pick ResourceListView " + RowOf(list, "\"LAMP\""), "tap MenuButton");
            // With both resources now inactive, ACTIVE is offered.
            Assert.Contains("\"ACTIVE\"", menu);
            phone.Run("pick MenuButton " + RowOf(menu, "\"DELETE\""));
            list = Phone.Do(phone, "back", "tap ResourceLayout");
            Assert.Contains("\"MIRROR\"", list);
            Assert.DoesNotContain("\"EASEL\"", list);
            Assert.DoesNotContain("\"LAMP\"", list);
            // Cabin, made by the other resource test on the shared server, is left out, so Mirror
            // must be the only resource remaining.
            Assert.Equal(new[] { "Mirror" }, server.Backend.Businesses[0].Tables["resources"].Select(r => (string)r["Name"]).Where(n => n != "Cabin"));
        }

        [Fact]
        public void IntakeListField_AfterTheAlertForAnEmptyOption_KeepsBothOptions_AndIsDeleted()
        {
            var phone = Phone.SignedIn(server);
            // The second option of the list field is left empty, so saving brings up the
            // empty-field alert.
            var alert = Phone.Do(phone, "tap settingsLinearLayout", "tap IntakeFormLayout", "tap addButton", "tap display_layout", "pick display_layout 3", "type addintake_edit_text Hair type", "type display_edit_text Curly", "tap addbutton");
            Assert.Contains("lblMessage TextView \"Fields Can't be empty\"", alert);

            // Fills in the "#1" option field, the one that was left empty.
            var list = Phone.Do(phone, "tap Message_btnOk", "type display_edit_text#1 Straight", "tap addbutton");
            // The list shows the field as "Hair Type " with a capital T and a trailing space,
            // although it was typed as "Hair type".
            var reopened = phone.Run("pick IntakeFormListView " + RowOf(list, "\"Hair Type \""));
            Assert.Contains("display_text TextView \"SINGLE SELECTION\"", reopened);
            Assert.Contains("display_edit_text EditText \"Curly\"", reopened);
            Assert.Contains("display_edit_text EditText \"Straight\"", reopened);

            list = phone.Run("back");
            Phone.Do(phone, "tap delete_addon_btn#" + RowOf(list, "\"Hair Type \""), "tap yesButton");
            // Phone.Start() starts the app again without a fresh folder, so it uses the same
            // settings, and the deletion must still hold in that new start.
            Assert.DoesNotContain("Hair Type", Phone.Do(Phone.Start(), "tap settingsLinearLayout", "tap IntakeFormLayout"));
        }
    }
}
