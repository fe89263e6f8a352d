// Stands in for the booking server's API routes: the path patterns under /api/v1/ that the core's
// ApiCaller calls, each mapped to a resource of the generic store or to what the server computes
// (Bookings, Payments).
using Newtonsoft.Json.Linq;

namespace PrideRio.Server
{
    public static class Routes
    {
        static Route Get(string pattern, Func<Call, object> handler) => new Route("GET", pattern, handler);
        static Route Post(string pattern, Func<Call, object> handler) => new Route("POST", pattern, handler);
        static Route Put(string pattern, Func<Call, object> handler) => new Route("PUT", pattern, handler);
        static Route Delete(string pattern, Func<Call, object> handler) => new Route("DELETE", pattern, handler);

        /// <summary>First match wins, so fixed segments come before "{id}" at the same place.</summary>
        public static readonly List<Route> Table = new List<Route>
        {
            // Account
            Get("me", c => c.Server.Me(c.User, c.User.StaffId == 0 ? null : c.Find("staff", c.User.StaffId))),
            Get("version", c => ""),
            Post("me/backgroundimage", c => Backend.Ok(c.Upload())),
            Put("me/backgroundimage", c => { c.Biz.Settings["CalendarImageUrl"] = c.Q("url"); return Backend.Ok(c.Q("url")); }),

            // Customers
            Get("customers", c => c.Paged("customers")),
            Get("customers/search", c => c.Page(c.Search("customers", "FirstName", "LastName", "UserName", "ContactNumber.Cell"))),
            Post("customers", c => c.Add("customers", r => { r["RegistrationDate"] = DateTime.Now; r["RegisteredUsing"] = "ADMIN"; r["Profile"] = new JObject { ["Note"] = "", ["UserTag"] = "", ["IsRestricted"] = false }; Place(c, r); })),
            Get("customers/{id}", c => LastAppointment(c, c.Find("customers"))),
            Put("customers/{id}", c => { var r = (JObject)c.Body; foreach (var own in new[] { "Profile", "RegistrationDate", "RegisteredUsing", "ProfilePicture", "IsEmailVerified" }) r.Remove(own); Place(c, r); return c.Update("customers", r, c.Id); }),
            Delete("customers/{id}", c => c.Delete("customers")),
            Put("customers/{id}/tags", c => Profile(c)["UserTag"] = c.Q("tags"), c => Backend.Ok(c.Id)),
            Put("customers/{id}/verify", c => c.Set("customers", "IsEmailVerified", true)),
            Post("customers/{id}/invite", c => c.Find("customers") == null ? Backend.Fail("Not found.") : Backend.Ok(c.Id)),
            Post("customers/{id}/image", c => c.Set("customers", "ProfilePicture", c.Upload())),
            Get("customers/{id}/notes", c => c.Paged("notes", r => (int)r["CustomerId"] == c.Id)),
            Post("customers/{id}/notes", c => Backend.Ok((int)c.Insert("notes", new JObject { ["CustomerId"] = c.Id, ["Note"] = Profile(c)["Note"] = c.Q("note"), ["BookingStart"] = DateTime.Now })["Id"])),
            Get("customers/{id}/restriction", c => c.Find("restrictions") ?? new JObject { ["PaymentStatus"] = "POSTPAYING", ["BookingStatus"] = "NONE", ["Restriction"] = new JObject { ["Type"] = "NONE", ["BookingAllowed"] = 1, ["DayFrom"] = "SUNDAY", ["DateFrom"] = 1, ["MonthFrom"] = "JANUARY", ["StartDate"] = new DateTime(2010, 1, 1), ["EndDate"] = new DateTime(2070, 1, 1) } }),
            Put("customers/{id}/restriction", c => { c.Table("restrictions").RemoveAll(r => (int)r["Id"] == c.Id); var r = (JObject)c.Body; r["Id"] = c.Id; c.Table("restrictions").Add(r); Profile(c)["IsRestricted"] = (string)r["PaymentStatus"] != "POSTPAYING" || (string)r["BookingStatus"] != "NONE" || (string)r["Restriction"]?["Type"] != "NONE"; return Backend.Ok(r); }),
            Get("customers/{id}/circlegroups", c => new JArray()),
            Get("customers/{id}/stats", Bookings.CustomerStats),
            Get("customers/{id}/appointments", c => Customer(c, Bookings.Feeds(c, a => (int)a["CustomerId"] == c.Id))),
            Get("customers/{id}/payments", c => Customer(c, c.Table("payments").Where(p => (int?)p["CustomerId"] == c.Id))),
            Get("customers/{id}/reviews", c => Customer(c, c.Table("reviews").Where(p => (int?)p["CustomerId"] == c.Id))),
            Get("customers/{id}/giftcertificates", c => Customer(c, c.Table("giftcertificatepurchases").Where(p => (int?)p["BuyerId"] == c.Id))),

            // Staff
            Get("staff", c => c.User.StaffId == 0 || (bool?)c.Find("staff", c.User.StaffId)?["IsManager"] == true ? c.List("staff") : c.List("staff", s => (int)s["Id"] == c.User.StaffId)),
            Get("staff/search", c => c.Search("staff", "Name", "Email")),
            Post("staff", c => c.Add("staff", r => r["RegisteredDate"] = DateTime.Now)),
            Put("staff/active", c => c.Set("staff", "IsHiddenFromAdmin", false)),
            Put("staff/inactive", c => c.Set("staff", "IsHiddenFromAdmin", true)),
            Put("staff/public", c => c.Set("staff", "IsDisable", false)),
            Put("staff/private", c => c.Set("staff", "IsDisable", true)),
            Put("staff/login/enable", c => LoginLimit(c, c.Ids()) ?? c.Set("staff", "IsLoginEnable", true)),
            Put("staff/login/disable", c => c.Set("staff", "IsLoginEnable", false)),
            Put("staff/manager/allow", c => c.Set("staff", "IsManager", true)),
            Put("staff/manager/disallow", c => c.Set("staff", "IsManager", false)),
            Get("staff/{id}", c => c.Find("staff")),
            Put("staff/{id}", c => c.Update("staff")),
            Delete("staff/{id}", c => c.Delete("staff")),
            Put("staff/{id}/services", c => c.Set("staff", "AssignedService", c.Body)),
            Put("staff/{id}/login", StaffLogin),
            Post("staff/{id}/image", c => c.Set("staff", "ProfilePicture", c.Upload())),
            Post("staff/{id}/verifyemail", c => c.Find("staff") == null ? Backend.Fail("Not found.") : Backend.Ok(c.Id)),
            Get("staff/{id}/integrations", c => new JArray()),
            Get("staff/{id}/workschedules/regular", c => c.List("workschedules", w => (string)w["Type"] == "REGULAR" && (c.Id == 0 || (int)w["StaffId"] == c.Id))),

            // Services, categories, add-ons
            Get("services", c => c.List("services")),
            Get("services/search", c => c.Search("services", "Title", "Description")),
            Post("services", c => c.Add("services", r => { if (!(r["image"] is JObject)) r["image"] = new JObject { ["Cover"] = null, ["Gallery"] = new JArray() }; })),
            Put("services/active", c => c.Set("services", "IsHiddenFromAdmin", false)),
            Put("services/inactive", c => c.Set("services", "IsHiddenFromAdmin", true)),
            Put("services/public", c => c.Set("services", "IsDisable", false)),
            Put("services/private", c => c.Set("services", "IsDisable", true)),
            Get("services/{id}", c => c.Find("services")),
            Put("services/{id}", c => c.Update("services")),
            Delete("services/{id}", c => c.Delete("services")),
            Get("services/{id}/staff", c => Backend.Ok(c.Table("staff").Where(s => s["AssignedService"] is JArray a && a.Any(x => (int)x["ServiceId"] == c.Id)).Select(s => (object)(int)s["Id"]).ToArray())),
            Put("services/{id}/dependencies", c => c.Set("services", "DependentServiceIds", new JArray(c.Body.Select(d => d["id"])))),
            Put("services/{id}/timeinterval", c => { c.Set("services", "SlotType", c.QI("SlotType")); return c.Set("services", "SlotValue", c.Q("SlotValue")); }),
            Post("services/{id}/image", ServiceImage),
            Get("categories", c => c.List("categories")),
            Post("categories", c => c.Add("categories")),
            Put("categories/{id}", c => c.Update("categories")),
            Get("addons", c => c.List("addons")),
            Post("addons", c => c.Add("addons")),
            Put("addons/{id}", c => c.Update("addons")),
            Delete("addons", c => c.Delete("addons")),

            // Orders, appointments, availability
            Post("orders", Bookings.InsertOrder),
            Get("orders/{id}", c => c.Find("orders") == null ? null : Bookings.Order(c, c.Find("orders"))),
            Put("orders/{id}/approve", c => Bookings.SetOrder(c, "IsApproved", true, "UpdateBooking")),
            Put("orders/{id}/cancel", c => Bookings.SetOrder(c, "IsCancelled", true, "CancelBooking")),
            Put("orders/{id}/note", c => { var o = c.Find("orders"); if (o == null) return Backend.Fail("Not found."); o["Note"] = c.Q("note"); return Backend.Ok(c.Id); }),
            Put("orders/{id}/customer/{customerId}", Bookings.OrderCustomer),
            Get("orders/{id}/payments", c => c.Paged("payments", p => (int)p["OrderId"] == c.Id)),
            Put("appointments/{id}/cancel", c => Bookings.SetAppointment(c, "IsCancelled", true, "CancelBooking")),
            Post("appointments/{id}/reviewrequest", c => Bookings.SetAppointment(c, "isAskedForReview", true, null)),
            Put("appointments/{id}/status/{statusId}", c => Bookings.SetAppointment(c, "AppointmentStatus", c.Find("appointmentstatus", int.Parse(c.Route["statusId"])), "UpdateBooking")),
            Put("appointments/{id}/reschedule", Bookings.Reschedule),
            Get("appointments/{id}/availability", Bookings.RescheduleTimes),
            Get("appointments/{id}/availability/end", Bookings.RescheduleEndTimes),
            Get("availability", c => Bookings.Available(c, c.QI("serviceId"), c.QI("staffId"), c.QD("date") ?? DateTime.Today, c.QI("interval"), 0)),
            Get("availability/recurring", Bookings.Recurring),
            Get("appointmentstatus", c => c.List("appointmentstatus")),
            Post("appointmentstatus", c => c.Add("appointmentstatus", r => r["IsCustom"] = true)),
            Delete("appointmentstatus/{id}", c => c.Delete("appointmentstatus")),
            Get("intakeform", c => c.Biz.IntakeForm ?? new JObject { ["Items"] = new JArray() }),
            Post("intakeform", c => Backend.Ok(c.Biz.IntakeForm = (JObject)c.Body)),
            // A field asks on the services it names; none, or the app's 0 ("ask on all services"), asks on all.
            Get("customforms", c => new JObject { ["Items"] = new JArray((c.Biz.IntakeForm?["Items"] ?? new JArray()).Where(i => !(i["ServiceIds"] is JArray s) || s.Count == 0 || s.Any(x => (int)x == 0 || (int)x == c.QI("serviceId")))) }),
            Get("bookingfeed", Bookings.BookingFeed),
            Get("bookings", c => new JArray(Bookings.Feeds(c, a => (DateTime)a["StartTime"] >= (c.QD("start") ?? DateTime.Today) && (DateTime)a["StartTime"] < (c.QD("end") ?? DateTime.Today.AddDays(1))))),
            Get("notifications/count", Bookings.NotificationCount),

            // Blocked time
            Get("blockdates", c => c.Page(Blocks(c, "blockdates"))),
            Post("blockdates", c => c.AddEach("blockdates")),
            Delete("blockdates", c => c.Delete("blockdates")),
            Get("blocktimes", c => c.Page(Blocks(c, "blocktimes"))),
            Post("blocktimes", c => c.AddEach("blocktimes")),
            Delete("blocktimes", c => c.Delete("blocktimes")),
            Get("googleblocktimes", c => new JArray(Blocks(c, "googleblocktimes"))),
            Delete("googleblocktimes", c => c.Delete("googleblocktimes")),

            // Business, locations, taxes, reference lists
            Get("business/profile", c => c.Biz.Profile),
            Put("business/profile", UpdateProfile),
            Get("business/settings", c => c.Biz.Settings),
            Get("business/settings/paymentoption", c => c.Biz.Settings["PaymentOption"]),
            Put("business/settings/{key}", Setting),
            Put("business/policy", c => { c.Biz.Profile["Policy"] = new JObject { ["Appointment"] = c.Q("appointment"), ["Cancellation"] = c.Q("cancellation"), ["TermsAndCondition"] = c.Q("termsAndCondition") }; return Backend.Ok(c.Biz.Profile["Policy"]); }),
            Put("business/language", c => { c.Biz.Settings["Localization"]["Language"] = c.Body; return Backend.Ok(c.Body); }),
            Post("business/logo", c => Backend.Ok(c.Biz.Profile["LogoImageURL"] = c.Upload())),
            Get("locations", c => c.List("locations")),
            Post("locations", c => c.Add("locations", r => NewLocation(c, r))),
            Delete("locations/{id}", c => c.Delete("locations")),
            Post("locations/link/{text}", LinkLocation),
            Post("locations/{id}/copyservices", CopyServices),
            Get("taxes", c => c.List("taxes")),
            Post("taxes", c => c.Add("taxes")),
            Delete("taxes/{id}", c => c.Delete("taxes")),
            Get("currencies", c => c.List("currencies")),
            Get("languages", c => c.List("languages")),
            Get("professions", c => c.List("professions")),
            Get("countries", c => c.List("countries")),
            Get("countries/{id}/states", c => c.List("states", s => (int)s["CountryId"] == c.Id)),
            Get("states/{id}/cities", c => c.List("cities", s => (int)s["StateId"] == c.Id)),
            Get("timezones", c => c.List("timezones")),
            Get("paymentmodes", c => c.List("paymentmodes")),

            // Work schedules, groups, resources, postal codes
            Get("workschedules", c => c.List("workschedules")),
            Get("workschedules/regular", c => c.List("workschedules", w => (string)w["Type"] == "REGULAR")),
            Post("workschedules/regular", Bookings.InsertRegular),
            Delete("workschedules/regular", c => c.Delete("workschedules")),
            Get("workschedules/additional", c => c.Page(c.Table("workschedules").Where(w => (string)w["Type"] == "ADDITIONAL" && (c.QI("staffId") == 0 || (int)w["StaffId"] == c.QI("staffId")) && (DateTime)w["EndDateTime"] >= (c.QD("startDate") ?? DateTime.MinValue).Date))),
            Post("workschedules/additional", Bookings.InsertAdditional),
            Delete("workschedules/additional", c => c.Delete("workschedules")),
            Get("schedulegroups", c => c.List("schedulegroups")),
            Post("schedulegroups", c => c.Add("schedulegroups")),
            Put("schedulegroups/{id}", c => c.Update("schedulegroups")),
            Delete("schedulegroups/{id}", c => c.Delete("schedulegroups")),
            Get("resources", c => c.List("resources")),
            Post("resources", c => c.Add("resources")),
            Put("resources", c => c.UpdateEach("resources")),
            Delete("resources", c => c.Delete("resources")),
            Get("postalcodes", c => c.List("postalcodes")),
            Post("postalcodes", c => c.Add("postalcodes")),
            Put("postalcodes", c => c.UpdateEach("postalcodes")),
            Delete("postalcodes", c => c.Delete("postalcodes")),

            // Payments, gift certificates, deals
            Delete("payments/{id}", c => { Payments.TakeBack(c); return c.Delete("payments"); }),
            Post("payments/{id}/refund", c => { Payments.TakeBack(c); return c.Set("payments", "Status", Payments.Refunded); }),
            Put("payments/{id}/date", c => c.Set("payments", "PaidOn", c.QD("date"))),
            Post("giftcertificates", c => c.Add("giftcertificates", r => r["CreatedOn"] = DateTime.Now)),
            Get("giftcertificates/purchases", Payments.Purchases),
            Get("giftcertificates/verify/{code}", Payments.VerifyGiftCertificate),
            Put("giftcertificates/{code}/active", c => Payments.SetPurchase(c, "IsEnabled", true)),
            Put("giftcertificates/{code}/inactive", c => Payments.SetPurchase(c, "IsEnabled", false)),
            Put("giftcertificates/{code}/markpaid", c => Payments.SetPurchase(c, "PaymentStatus", "Paid")),
            Get("giftcertificates/{id}/history", Payments.History),
            Put("giftcertificates/{id}", c => c.Update("giftcertificates")),
            Delete("giftcertificates/{id}", c => c.Delete("giftcertificates")),
            Get("deals", c => c.Paged("deals", d => string.IsNullOrEmpty(c.Q("type")) || (string)d["Type"] == c.Q("type"))),
            Post("deals", c => c.Add("deals", r => { r["CreatedOn"] = DateTime.Now; r["TimesUsed"] = 0; })),
            Delete("deals", c => c.Delete("deals")),
            Get("deals/verify/{code}", c => Payments.Deal(c, c.Route["code"])),
            Put("deals/{id}/active", c => c.Set("deals", "IsEnabled", true)),
            Put("deals/{id}/inactive", c => c.Set("deals", "IsEnabled", false)),
            Put("deals/{id}/limit", c => c.Set("deals", "UsageLimit", c.QI("limit"))),

            // Reports and reviews
            Get("reports/appointments", Bookings.AppointmentReport),
            Get("reports/sales", c => Bookings.SalesReport(c, false)),
            Get("reports/tips", c => Bookings.SalesReport(c, true)),
            Get("reports/customers", Bookings.CustomerReport),
            Get("reports/alerts", Messages.AlertReport),
            Get("reports/sms", Messages.SmsReport),
            Get("reports/credits", Messages.CreditReport),
            Get("reviews", Messages.Reviews),
            Post("reviews/{id}/reply", c => string.IsNullOrWhiteSpace(c.Q("replyText")) ? Backend.Fail("Please Enter Reply.") : c.Set("reviews", "Reply", c.Q("replyText"))),
        };

        static Route Put(string pattern, Func<Call, object> change, Func<Call, object> reply)
        {
            return new Route("PUT", pattern, c => { change(c); return reply(c); });
        }

        static JObject Profile(Call c)
        {
            var customer = c.Find("customers");
            if (!(customer["Profile"] is JObject profile))
            {
                customer["Profile"] = profile = new JObject();
            }
            return profile;
        }

        /// <summary>A customer's address and phones as the server keeps them: always there, the city's state and country filled in, no null street.</summary>
        static void Place(Call c, JObject customer)
        {
            if (!(customer["Address"] is JObject address))
            {
                customer["Address"] = address = new JObject();
            }
            if (!(customer["ContactNumber"] is JObject))
            {
                customer["ContactNumber"] = new JObject();
            }
            address["Address1"] = (string)address["Address1"] ?? "";
            var city = address["City"] is JObject given ? c.Find("cities", (int)given["Id"]) : null;
            var state = city == null ? null : c.Find("states", (int)city["StateId"]);
            if (state != null)
            {
                address["State"] = state.DeepClone();
                address["Country"] = c.Find("countries", (int)state["CountryId"])?.DeepClone();
            }
        }

        /// <summary>The customer's profile carries the start of their latest booking (1900-01-01 when none).</summary>
        static JObject LastAppointment(Call c, JObject customer)
        {
            if (customer?["Profile"] is JObject profile)
            {
                profile["LastAppointmentDate"] = c.Table("appointments").Where(a => (int)a["CustomerId"] == c.Id).Select(a => (DateTime)a["StartTime"]).DefaultIfEmpty(new DateTime(1900, 1, 1)).Max();
            }
            return customer;
        }

        /// <summary>A customer's list: one page, or with start and end the plain list of that span.</summary>
        static object Customer(Call c, IEnumerable<JObject> items)
        {
            var start = c.QD("start");
            var end = c.QD("end");
            if (start == null)
            {
                return c.Page(items);
            }
            return new JArray(items.Where(i => Bookings.When(i) >= start.Value && Bookings.When(i) <= end.Value.Date.AddDays(1)));
        }

        /// <summary>Blocked dates or times, for one staff member (0 or none: all) and from a date on.</summary>
        static IEnumerable<JObject> Blocks(Call c, string table)
        {
            var staffId = c.QI("staffId");
            var date = c.QD("date");
            return c.Table(table).Where(b => (staffId == 0 || (int)b["StaffId"] == staffId || (int)b["StaffId"] == 0)
                && (date == null || ((DateTime)b["StartDateTime"]).Date <= date.Value.Date && ((DateTime)b["EndDateTime"]).Date >= date.Value.Date));
        }

        /// <summary>Gives a staff member a login of their own (role STAFF, or MANAGER when allowed).</summary>
        static object StaffLogin(Call c)
        {
            var staff = c.Find("staff");
            var username = c.Q("username");
            if (staff == null || string.IsNullOrEmpty(username) || string.IsNullOrEmpty(c.Q("password")))
            {
                return Backend.Fail("User name and password are required.");
            }
            if (c.Server.Logins.Any(l => l.UserName.Equals(username, StringComparison.OrdinalIgnoreCase) && l.StaffId != c.Id))
            {
                return Backend.Fail("This user name is taken.");
            }
            if (LoginLimit(c, new[] { c.Id }) is JObject refused)
            {
                return refused;
            }
            c.Server.Logins.RemoveAll(l => l.StaffId == c.Id);
            c.Server.Logins.Add(new Login { Id = c.Server.NextId++, UserName = username, Password = c.Q("password"), Name = (string)staff["Name"], Role = "STAFF", BusinessId = c.Biz.Id, StaffId = c.Id });
            staff["IsLoginEnable"] = true;
            return Backend.Ok(c.Id);
        }

        /// <summary>The plan's limit: no more staff may sign in than the business's StaffLogin add-on allows.</summary>
        static JObject LoginLimit(Call c, IEnumerable<int> ids)
        {
            var logins = c.Table("staff").Count(s => (bool?)s["IsLoginEnable"] == true || ids.Contains((int)s["Id"]));
            return logins > ((int?)c.Biz.Profile["BusinessAddOn"]?["StaffLogin"] ?? 0) ? Backend.Fail("Please Upgrade your Membership to continue.") : null;
        }

        static object ServiceImage(Call c)
        {
            var images = (JObject)c.Body;
            var service = c.Find("services");
            if (service == null)
            {
                return Backend.Fail("Not found.");
            }
            Func<string, string> keep = field =>
            {
                c.Bytes = Convert.FromBase64String((string)images[field] ?? "");
                return c.Bytes.Length == 0 ? null : c.Upload();
            };
            var cover = keep("Image");
            var gallery = keep("Image2");
            service["image"] = new JObject { ["Cover"] = cover, ["Gallery"] = gallery == null ? new JArray() : new JArray(new JObject { ["Thumb"] = gallery, ["Large"] = gallery }) };
            return Backend.Ok(service["image"]);
        }

        /// <summary>One setting, named by its path in camel case ("bookingAccess.isInternationalClientAllowed"); a number setting takes only a number.</summary>
        static object Setting(Call c)
        {
            var names = c.Route["key"].Split('.');
            var parent = c.Biz.Settings;
            foreach (var name in names.Take(names.Length - 1))
            {
                parent = parent.GetValue(name, StringComparison.OrdinalIgnoreCase) as JObject;
                if (parent == null)
                {
                    return Backend.Fail("Unknown setting.");
                }
            }
            var old = parent.Properties().FirstOrDefault(p => p.Name.Equals(names.Last(), StringComparison.OrdinalIgnoreCase));
            var value = c.Body;
            if (old?.Value.Type == JTokenType.Integer)
            {
                if (!(value is JValue) || !int.TryParse((string)value, out var number))
                {
                    return Backend.Fail("Please enter a valid number.");
                }
                value = number;
            }
            parent[old?.Name ?? names.Last()] = value;
            return Backend.Ok(value);
        }

        /// <summary>The account's own fields (key, membership, payment state) are the server's; the rest is the business's to edit.</summary>
        static object UpdateProfile(Call c)
        {
            var kept = new[] { "Id", "BusinessIdText", "PackageId", "ValidityDate", "IsPaid", "Membership", "SubscriptionCost", "MembershipPeriod", "IsInTrial", "LastPaymentStatus", "IsAffiliate", "BusinessAddOn", "PaidFeature", "ParentLocationId" }
                .ToDictionary(k => k, k => c.Biz.Profile[k]?.DeepClone());
            c.Biz.Profile.Merge(c.Body, new JsonMergeSettings { MergeArrayHandling = MergeArrayHandling.Replace });
            foreach (var field in kept)
            {
                c.Biz.Profile[field.Key] = field.Value;
            }
            return Backend.Ok(c.Biz.Profile);
        }

        /// <summary>A new location is a business of its own, set up like this one.</summary>
        static void NewLocation(Call c, JObject location)
        {
            location["IsActive"] = true;
            location["IsMaster"] = false;
            c.Server.Businesses.Add(new Business
            {
                Id = (int)location["BusinessId"],
                Profile = new JObject { ["Id"] = location["BusinessId"], ["BusinessIdText"] = "location-" + location["BusinessId"], ["UserName"] = location["Username"], ["Email"] = location["Email"], ["BusinessName"] = location["LocationName"], ["IsPaid"] = false, ["ParentLocationId"] = c.Biz.Id },
                Settings = (JObject)c.Biz.Settings.DeepClone(),
            });
        }

        /// <summary>Links the business whose BusinessIdText is given as a location of this one.</summary>
        static object LinkLocation(Call c)
        {
            var other = c.Server.Businesses.FirstOrDefault(b => (string)b.Profile["BusinessIdText"] == c.Route["text"]);
            if (other == null)
            {
                return Backend.Fail("Business not found.");
            }
            if (other == c.Biz || c.Table("locations").Any(l => (int)l["BusinessId"] == other.Id))
            {
                return Backend.Fail("This location is already linked.");
            }
            var location = new JObject { ["BusinessId"] = other.Id, ["IsActive"] = true, ["IsMaster"] = false, ["Email"] = other.Profile["Email"], ["LocationName"] = other.Profile["BusinessName"], ["LogoUrl"] = other.Profile["LogoImageURL"], ["Username"] = other.Profile["UserName"] };
            c.Table("locations").Add(location);
            return Backend.Ok(location);
        }

        /// <summary>Copies this business's categories and services to a linked location.</summary>
        static object CopyServices(Call c)
        {
            var other = c.Server.Businesses.FirstOrDefault(b => b.Id == c.Id);
            if (other == null || !c.Table("locations").Any(l => (int)l["BusinessId"] == c.Id))
            {
                return Backend.Fail("Location not found.");
            }
            if (!other.Tables.TryGetValue("services", out var services))
            {
                other.Tables["services"] = services = new List<JObject>();
            }
            foreach (var service in c.Table("services"))
            {
                var copy = (JObject)service.DeepClone();
                copy["Id"] = c.Server.NextId++;
                services.Add(copy);
            }
            return Backend.Ok(c.Table("services").Count);
        }
    }
}
