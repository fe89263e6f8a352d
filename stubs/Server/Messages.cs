// Stands in for what the booking server sends and keeps about it: the SMS it texts for the app's
// bookings, reschedules and cancellations (each paid with one SMS credit of the business; none is
// sent without credit), the reminder e-mails due before appointments, and the SMS, alert and
// credit-charge reports made from them; also reviews as the app lists them.
using Newtonsoft.Json.Linq;

namespace PrideRio.Server
{
    public static class Messages
    {
        /// <summary>Texts a number when the business has SMS credit left, charging one credit; otherwise nothing is sent.</summary>
        static void Text(Call c, string sentTo, string number, string type, string message)
        {
            var addOn = c.Biz.Profile["BusinessAddOn"] as JObject;
            var credit = (decimal?)addOn?["SmsCredit"] ?? 0;
            if (string.IsNullOrWhiteSpace(number) || credit < 1)
            {
                return;
            }
            addOn["SmsCredit"] = credit - 1;
            var now = DateTime.Now;
            c.Insert("texts", new JObject { ["Type"] = type, ["SentOn"] = now, ["ContactNumber"] = number, ["SentTo"] = sentTo, ["DeliveryStatus"] = new JArray("Sent"), ["IsText"] = true });
            c.Insert("credits", new JObject { ["ChargedFor"] = "SMS", ["ChargeDate"] = now, ["AmountCharged"] = 1m, ["Message"] = message, ["CreditStatus"] = "Charged" });
        }

        /// <summary>
        /// The texts for appointments booked, rescheduled or cancelled: to the customer when the app
        /// asks for it, and for a reschedule or cancellation to the staff member and the admin when
        /// the business's SMS notification settings say so.
        /// </summary>
        public static void Booking(Call c, IEnumerable<JObject> appointments, string type, bool toCustomer)
        {
            var sms = c.Biz.Settings["BookingNotification"]?["Sms"] as JObject ?? new JObject();
            foreach (var a in appointments)
            {
                var staff = c.Find("staff", (int)a["StaffId"]) ?? new JObject();
                var message = type + ": " + c.Find("services", (int)a["ServiceId"])?["Title"] + " with " + staff["Name"] + " on " + ((DateTime)a["StartTime"]).ToString("g");
                if (toCustomer)
                {
                    Text(c, "User", (string)c.Find("customers", (int)a["CustomerId"])?["ContactNumber"]?["Cell"], type, message);
                }
                if (type != "Booking" && (bool?)sms["IsBookingNotificationEnableForStaff"] == true)
                {
                    Text(c, "Staff", (string)staff["Mobile"], type, message);
                }
                if (type != "Booking" && (bool?)sms["IsBookingNotificationEnableForAdminIsEnable"] == true)
                {
                    Text(c, "Admin", (string)c.Biz.Profile["CellNumber"], type, message);
                }
            }
        }

        /// <summary>Texts sent in the span; sentTo is Staff, Admin or User, callOrSms call or sms, mobile part of the number.</summary>
        public static object SmsReport(Call c)
        {
            return c.Page(c.Table("texts").Where(t => Bookings.InSpan(c, (DateTime)t["SentOn"]) && Bookings.Matches(c.Q("sentTo"), t["SentTo"])
                && (string.IsNullOrEmpty(c.Q("callOrSms")) || c.Q("callOrSms").Equals("sms", StringComparison.OrdinalIgnoreCase) == (bool)t["IsText"])
                && ((string)t["ContactNumber"]).Contains(c.Q("mobile") ?? "")).OrderBy(t => (DateTime)t["SentOn"]));
        }

        /// <summary>Credit charged in the span; the app sends what the credit was for (SMS, Call, Email) as chargeStatus and Charged/Refund as chargeType.</summary>
        public static object CreditReport(Call c)
        {
            return c.Page(c.Table("credits").Where(r => Bookings.InSpan(c, (DateTime)r["ChargeDate"]) && Bookings.Matches(c.Q("chargeStatus"), r["ChargedFor"]) && Bookings.Matches(c.Q("chargeType"), r["CreditStatus"]))
                .OrderBy(r => (DateTime)r["ChargeDate"]));
        }

        /// <summary>
        /// Reminder e-mails sent in the span: with e-mail alerts on, each order's customer (with an
        /// e-mail address) is mailed the set hours before its first appointment, or at booking when
        /// booked later than that; only alerts due by now and before the appointment were sent.
        /// </summary>
        public static object AlertReport(Call c)
        {
            var email = c.Biz.Settings["BookingNotification"]?["Email"] as JObject ?? new JObject();
            var now = DateTime.Now;
            var rows = c.Table("orders").Select(o => new
            {
                Customer = c.Find("customers", (int)o["CustomerId"]) ?? new JObject(),
                Appointments = c.Table("appointments").Where(a => (int)a["OrderId"] == (int)o["OrderId"] && (bool?)a["IsCancelled"] != true).OrderBy(a => (DateTime)a["StartTime"]).ToList(),
            }).Where(o => (bool?)email["IsBookingAlertOn"] == true && o.Appointments.Count > 0 && !string.IsNullOrEmpty((string)o.Customer["UserName"])).Select(o =>
            {
                var start = (DateTime)o.Appointments[0]["StartTime"];
                var due = start.AddHours(-((int?)email["HourBeforeAlertIsSent"] ?? 0));
                var booked = (DateTime)o.Appointments[0]["BookingTime"];
                return new { o.Customer, o.Appointments, Start = start, On = due > booked ? due : booked };
            }).Where(o => o.On <= now && o.On < o.Start && Bookings.InSpan(c, o.On)
                && ((string)o.Customer["UserName"]).Contains(c.Q("email") ?? "", StringComparison.OrdinalIgnoreCase)
                && ((string)o.Customer["ContactNumber"]?["Cell"] ?? "").Contains(c.Q("cell") ?? ""))
            .OrderBy(o => o.Start).Select(o => new JObject
            {
                ["CustomerFirstName"] = o.Customer["FirstName"],
                ["CustomerLastName"] = o.Customer["LastName"],
                ["CustomerUserName"] = o.Customer["UserName"],
                ["Cell"] = o.Customer["ContactNumber"]?["Cell"],
                ["EmailAlertOn"] = o.On,
                ["Appointment"] = new JArray(o.Appointments.Select(a => Bookings.ReportAppointment(c, a))),
            });
            return c.Page(rows);
        }

        /// <summary>Reviews, newest first, with the reviewing customer's name and picture.</summary>
        public static object Reviews(Call c)
        {
            return c.Page(c.Table("reviews").OrderByDescending(r => (DateTime)r["ReviewDate"]).Select(r =>
            {
                var customer = c.Find("customers", (int)r["CustomerId"]) ?? new JObject();
                var review = (JObject)r.DeepClone();
                review["CustomerFirstName"] = customer["FirstName"];
                review["CustomerLastName"] = customer["LastName"];
                review["CustomerProfilePicture"] = customer["ProfilePicture"];
                return review;
            }));
        }
    }
}
