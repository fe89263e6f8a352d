// Stands in for what the booking server computes about bookings: orders and their appointments,
// available times (work schedules less blocked time and booked appointments), the booking feed,
// notification counts and the reports.
using Newtonsoft.Json.Linq;

namespace PrideRio.Server
{
    public static class Bookings
    {
        /// <summary>The date a record is filed under, for date spans.</summary>
        public static DateTime When(JObject record)
        {
            foreach (var field in new[] { "AppointmentStartTime", "StartTime", "PaidOn", "ReviewDate", "PurchasedOn", "RegistrationDate" })
            {
                if (record[field] != null && record[field].Type == JTokenType.Date)
                {
                    return (DateTime)record[field];
                }
            }
            return DateTime.MinValue;
        }

        // ---- Orders and appointments

        public static object InsertOrder(Call c)
        {
            var submit = (JObject)c.Body;
            var items = submit["Appointments"] as JArray;
            var customer = c.Find("customers", (int?)submit["CustomerId"] ?? 0);
            if (items == null || items.Count == 0)
            {
                return Backend.Fail("Select a service, staff and time.");
            }
            if (customer == null)
            {
                return Backend.Fail("Select a customer.");
            }
            foreach (JObject item in items)
            {
                var service = c.Find("services", (int)item["ServiceId"]);
                if (service == null || c.Find("staff", (int)item["StaffId"]) == null)
                {
                    return Backend.Fail("Select a service and staff.");
                }
                var slot = Slot(c, (int)item["StaffId"], service, (DateTime)item["StartTime"], (DateTime)item["EndTime"], 0);
                if (slot.Left < Math.Max(1, (int?)item["Quantity"] ?? 1))
                {
                    return Backend.Fail("The time " + ((DateTime)item["StartTime"]).ToString("g") + " is not available.");
                }
            }
            var code = (string)submit["DiscountCode"];
            var deal = string.IsNullOrEmpty(code) ? null : Payments.Deal(c, code);
            if (!string.IsNullOrEmpty(code) && deal == null)
            {
                return Backend.Fail("The discount code is not valid.");
            }
            var now = DateTime.Now;
            var order = c.Insert("orders", new JObject
            {
                ["CustomerId"] = customer["Id"],
                ["Discount"] = 0m,
                ["ExtraCharges"] = 0m,
                ["AmountPaid"] = 0m,
                ["AddOn"] = submit["AddOn"] ?? new JArray(),
                ["AddOnAmount"] = AddOnAmount(submit["AddOn"]),
                ["Note"] = "",
                ["PaymentMode"] = "",
                ["HasPaymentHistory"] = false,
            });
            var made = new List<JObject>();
            foreach (JObject item in items)
            {
                var service = c.Find("services", (int)item["ServiceId"]);
                var quantity = Math.Max(1, (int?)item["Quantity"] ?? 1);
                made.Add(c.Insert("appointments", new JObject
                {
                    ["OrderId"] = order["OrderId"],
                    ["ServiceId"] = item["ServiceId"],
                    ["StaffId"] = item["StaffId"],
                    ["CustomerId"] = customer["Id"],
                    ["StartTime"] = item["StartTime"],
                    ["EndTime"] = item["EndTime"],
                    ["Cost"] = (decimal)service["Price"] * quantity,
                    ["Quantity"] = quantity,
                    ["AddOn"] = item["AddOn"] ?? new JArray(),
                    ["AddOnAmount"] = AddOnAmount(item["AddOn"]),
                    ["CustomField"] = submit["CustomField"] ?? new JArray(),
                    ["DiscountCode"] = code ?? "",
                    ["DiscountAmount"] = 0m,
                    ["AppointmentStatus"] = null,
                    ["IsApproved"] = true,
                    ["BookingTime"] = now,
                    ["LastActivityDateTime"] = now,
                }));
            }
            if (deal != null)
            {
                var total = made.Sum(a => (decimal)a["Cost"]);
                order["Discount"] = (string)deal["DiscountType"] == "PERCENTAGE" ? total * (decimal)deal["DiscountValue"] / 100 : Math.Min(total, (decimal)deal["DiscountValue"]);
                deal["TimesUsed"] = ((int?)deal["TimesUsed"] ?? 0) + 1;
            }
            c.Server.Notify(c.Biz, "AddBooking", made.Select(a => Feed(c, a)));
            Messages.Booking(c, made, "Booking", (bool?)submit["Sms"] == true);
            return Backend.Ok(Order(c, order));
        }

        static decimal AddOnAmount(JToken addOns)
        {
            return (addOns as JArray ?? new JArray()).Sum(a => decimal.TryParse((string)a["Cost"], System.Globalization.NumberStyles.Number, System.Globalization.CultureInfo.InvariantCulture, out var cost) ? cost : 0);
        }

        /// <summary>The order with its customer and appointments (each with staff and service).</summary>
        public static JObject Order(Call c, JObject order)
        {
            var full = (JObject)order.DeepClone();
            full["Customer"] = c.Find("customers", (int)order["CustomerId"]);
            full["Appointments"] = new JArray(c.Table("appointments").Where(a => (int)a["OrderId"] == (int)order["OrderId"]).Select(a =>
            {
                var appointment = (JObject)a.DeepClone();
                appointment["Staff"] = c.Find("staff", (int)a["StaffId"]);
                appointment["Service"] = c.Find("services", (int)a["ServiceId"]);
                return appointment;
            }));
            full["HasPaymentHistory"] = c.Table("payments").Any(p => (int)p["OrderId"] == (int)order["OrderId"]);
            return full;
        }

        public static object SetOrder(Call c, string property, JToken value, string notice)
        {
            if (c.Find("orders") == null)
            {
                return Backend.Fail("Not found.");
            }
            var appointments = c.Table("appointments").Where(a => (int)a["OrderId"] == c.Id).ToList();
            Change(c, appointments, property, value, notice);
            return Backend.Ok(c.Id);
        }

        public static object SetAppointment(Call c, string property, JToken value, string notice)
        {
            var appointment = c.Find("appointments");
            if (appointment == null || value == null)
            {
                return Backend.Fail("Not found.");
            }
            Change(c, new List<JObject> { appointment }, property, value, notice);
            return Backend.Ok(c.Id);
        }

        static void Change(Call c, List<JObject> appointments, string property, JToken value, string notice)
        {
            foreach (var appointment in appointments)
            {
                appointment[property] = value.DeepClone();
                appointment["LastActivityDateTime"] = DateTime.Now;
            }
            if (notice != null && appointments.Count > 0)
            {
                c.Server.Notify(c.Biz, notice, appointments.Select(a => Feed(c, a)));
            }
            if (property == "IsCancelled")
            {
                Messages.Booking(c, appointments, "Cancellation", false);
            }
        }

        public static object OrderCustomer(Call c)
        {
            var order = c.Find("orders");
            var customer = c.Find("customers", int.Parse(c.Route["customerId"]));
            if (order == null || customer == null)
            {
                return Backend.Fail("Not found.");
            }
            order["CustomerId"] = customer["Id"];
            foreach (var appointment in c.Table("appointments").Where(a => (int)a["OrderId"] == c.Id))
            {
                appointment["CustomerId"] = customer["Id"];
            }
            return Backend.Ok(Order(c, order));
        }

        /// <summary>Moves an appointment to another staff member or time when that time is free.</summary>
        public static object Reschedule(Call c)
        {
            var appointment = c.Find("appointments");
            if (appointment == null)
            {
                return Backend.Fail("Not found.");
            }
            var staffId = c.QI("staffId");
            var start = c.QD("startTime") ?? DateTime.MinValue;
            var end = c.QD("endTime") ?? DateTime.MinValue;
            var quantity = Math.Max(1, c.QI("quantity"));
            if (c.Find("staff", staffId) == null || end <= start)
            {
                return Backend.Fail("Select a staff member and a time.");
            }
            if (!c.QB("isBreakTime") && Slot(c, staffId, c.Find("services", (int)appointment["ServiceId"]), start, end, c.Id).Left < quantity)
            {
                return Backend.Fail("The time " + start.ToString("g") + " is not available.");
            }
            appointment["TimeBeforeReschedule"] = appointment["StartTime"];
            appointment["StaffId"] = staffId;
            appointment["StartTime"] = start;
            appointment["EndTime"] = end;
            appointment["Quantity"] = quantity;
            appointment["IsRescheduled"] = true;
            Change(c, new List<JObject> { appointment }, "IsRescheduled", true, "UpdateBooking");
            Messages.Booking(c, new List<JObject> { appointment }, "Reschedule", c.QB("sms"));
            var reply = (JObject)appointment.DeepClone();
            reply["Staff"] = c.Find("staff", staffId);
            reply["Service"] = c.Find("services", (int)appointment["ServiceId"]);
            return Backend.Ok(reply);
        }

        // ---- Booking feed

        /// <summary>A booking feed row for an appointment, filled from its order, staff, service and customer.</summary>
        /// <summary>An appointment as the sales and alert reports list it.</summary>
        public static JObject ReportAppointment(Call c, JToken a) => new JObject
        {
            ["StaffName"] = c.Find("staff", (int)a["StaffId"])?["Name"],
            ["ServiceName"] = c.Find("services", (int)a["ServiceId"])?["Title"],
            ["appointmentStartTime"] = a["StartTime"],
            ["appointmentEndTime"] = a["EndTime"],
            ["appointmentBookingTime"] = a["BookingTime"],
            ["Quantity"] = a["Quantity"],
        };

        public static JObject Feed(Call c, JObject a)
        {
            var staff = c.Find("staff", (int)a["StaffId"]) ?? new JObject();
            var service = c.Find("services", (int)a["ServiceId"]) ?? new JObject();
            var customer = c.Find("customers", (int)a["CustomerId"]) ?? new JObject();
            var order = c.Find("orders", (int)a["OrderId"]) ?? new JObject();
            return new JObject
            {
                ["Id"] = a["Id"],
                ["OrderId"] = a["OrderId"],
                ["StaffId"] = a["StaffId"],
                ["StaffName"] = staff["Name"],
                ["ServiceId"] = a["ServiceId"],
                ["ServiceName"] = service["Title"],
                ["ServiceColor"] = service["Color"],
                ["CustomerId"] = a["CustomerId"],
                ["CustomerFirstName"] = customer["FirstName"],
                ["CustomerLastName"] = customer["LastName"],
                ["CustomerUserName"] = customer["UserName"],
                ["CustomerProfileImage"] = customer["ProfilePicture"],
                ["CustomerContact"] = customer["ContactNumber"] ?? new JObject(),
                ["CustomerTimezone"] = (customer["Timezone"] as JObject)?["Description"],
                ["CustomerAddress"] = (customer["Address"] as JObject)?["Address1"],
                ["CustomerRemark"] = (customer["Profile"] as JObject)?["Note"],
                ["AppointmentStartTime"] = a["StartTime"],
                ["AppointmentEndTime"] = a["EndTime"],
                ["AppointmentBookingTime"] = a["BookingTime"],
                ["LastActivityDateTime"] = a["LastActivityDateTime"],
                ["AppointmentTimeBeforeReschedule"] = a["TimeBeforeReschedule"] ?? a["StartTime"],
                ["UserComment"] = order["Note"],
                ["ArrivalStatus"] = (a["AppointmentStatus"] as JObject)?["Id"] ?? 0,
                ["Cost"] = a["Cost"],
                ["Quantity"] = a["Quantity"],
                ["DiscountCode"] = a["DiscountCode"],
                ["DiscountAmount"] = a["DiscountAmount"],
                ["IsApproved"] = a["IsApproved"] ?? false,
                ["IsCancelled"] = a["IsCancelled"] ?? false,
                ["IsFailed"] = a["IsFailed"] ?? false,
                ["IsPaid"] = a["IsPaid"] ?? false,
                ["IsRecurring"] = a["IsRecurring"] ?? false,
                ["IsRescheduled"] = a["IsRescheduled"] ?? false,
                ["isAskedForReview"] = a["isAskedForReview"] ?? false,
                ["isReviewGiven"] = c.Table("reviews").Any(r => (int?)r["AppointmentId"] == (int)a["Id"]),
                ["ResourceName"] = a["ResourceName"],
                ["AddOn"] = a["AddOn"],
            };
        }

        public static IEnumerable<JObject> Feeds(Call c, Func<JObject, bool> filter)
        {
            return c.Table("appointments").Where(filter).OrderBy(a => (DateTime)a["StartTime"]).Select(a => Feed(c, a)).ToList();
        }

        /// <summary>
        /// The feed: latest activity first; with a date (and staff member) the bookings of that day
        /// in time order.
        /// </summary>
        public static object BookingFeed(Call c)
        {
            var date = c.QD("date");
            if (date == null)
            {
                return c.Page(Feeds(c, a => true).OrderByDescending(f => (DateTime)f["LastActivityDateTime"]));
            }
            var staffId = c.QI("staffId");
            return c.Page(Feeds(c, a => ((DateTime)a["StartTime"]).Date == date.Value.Date && (staffId == 0 || (int)a["StaffId"] == staffId)));
        }

        /// <summary>New bookings, customers and reviews since each was last viewed.</summary>
        public static object NotificationCount(Call c)
        {
            var settings = c.Biz.Settings;
            Func<string, DateTime> seen = field => (DateTime?)settings[field] ?? DateTime.MinValue;
            return new JObject
            {
                ["NewBookings"] = c.Table("appointments").Count(a => (DateTime)a["BookingTime"] > seen("BookingLastViewed")),
                ["NewUsers"] = c.Table("customers").Count(a => a["RegistrationDate"]?.Type == JTokenType.Date && (DateTime)a["RegistrationDate"] > seen("CustomerLastViewed")),
                ["NewReviews"] = c.Table("reviews").Count(a => a["ReviewDate"]?.Type == JTokenType.Date && (DateTime)a["ReviewDate"] > seen("ReviewLastViewed")),
            };
        }

        public static object CustomerStats(Call c)
        {
            var appointments = c.Table("appointments").Where(a => (int)a["CustomerId"] == c.Id && !((bool?)a["IsCancelled"] ?? false)).ToList();
            return new JObject
            {
                ["TotalAppointment"] = appointments.Count,
                ["AppointmentValue"] = (double)appointments.Sum(a => (decimal)a["Cost"]),
                ["AmountPaid"] = (double)c.Table("payments").Where(p => (int?)p["CustomerId"] == c.Id && (int)p["Status"] == Payments.Paid).Sum(p => (decimal)p["amountPaid"]),
            };
        }

        // ---- Work schedules and available times

        static readonly string[] days = { "SUNDAY", "MONDAY", "TUESDAY", "WEDNESDAY", "THURSDAY", "FRIDAY", "SATURDAY" };

        /// <summary>One REGULAR schedule per staff member and service for the weekdays given.</summary>
        public static object InsertRegular(Call c)
        {
            var submit = (JObject)c.Body;
            var made = new List<JObject>();
            foreach (var staffId in Ids(submit["StaffId"]))
            {
                foreach (var serviceId in Ids(submit["ServiceId"]))
                {
                    made.Add(c.Insert("workschedules", new JObject
                    {
                        ["Type"] = "REGULAR",
                        ["StaffId"] = staffId,
                        ["ServiceId"] = serviceId,
                        ["StartDateTime"] = submit["StartTime"],
                        ["EndDateTime"] = submit["EndTime"],
                        ["ScheduleId"] = submit["ScheduleId"] ?? 0,
                        ["RecurringRule"] = new JObject { ["Byday"] = new JArray((submit["WorkDay"] ?? new JArray()).Select(d => ((string)d).ToUpperInvariant())) },
                    }));
                }
            }
            return made.Count == 0 ? Backend.Fail("Select staff and services.") : Backend.Ok(made.ToArray());
        }

        /// <summary>ADDITIONAL schedules: extra hours from StartDatetime, repeated by the rule until its end.</summary>
        public static object InsertAdditional(Call c)
        {
            var made = new List<JObject>();
            foreach (JObject submit in c.Body)
            {
                var start = (DateTime)submit["StartDatetime"];
                var rule = submit["RecurringRule"] as JObject;
                var until = (DateTime?)rule?["Until"] ?? start;
                foreach (var staffId in Ids(submit["StaffId"]))
                {
                    foreach (var serviceId in Ids(submit["ServiceId"]))
                    {
                        made.Add(c.Insert("workschedules", new JObject
                        {
                            ["Type"] = "ADDITIONAL",
                            ["StaffId"] = staffId,
                            ["ServiceId"] = serviceId,
                            ["StartDateTime"] = start,
                            ["EndDateTime"] = start.Date + until.TimeOfDay,
                            ["IsOverrideBlock"] = submit["IsOverrideBlock"] ?? false,
                            ["RecurringRule"] = rule,
                        }));
                    }
                }
            }
            return made.Count == 0 ? Backend.Fail("Select staff and services.") : Backend.Ok(made.ToArray());
        }

        static IEnumerable<int> Ids(JToken ids)
        {
            var list = (ids as JArray ?? new JArray()).Select(i => (int)i).ToList();
            return list.Count == 0 ? new List<int> { 0 } : list;
        }

        /// <summary>The staff member's working hours for a service on a day, from the regular and additional schedules.</summary>
        static List<(DateTime Start, DateTime End)> Hours(Call c, int staffId, int serviceId, DateTime day)
        {
            var weekday = days[(int)day.DayOfWeek];
            var hours = new List<(DateTime, DateTime)>();
            foreach (var w in c.Table("workschedules").Where(w => (int)w["StaffId"] == staffId && ((int)w["ServiceId"] == serviceId || (int)w["ServiceId"] == 0)))
            {
                var start = (DateTime)w["StartDateTime"];
                var end = (DateTime)w["EndDateTime"];
                var byday = ((w["RecurringRule"] as JObject)?["Byday"] as JArray ?? new JArray()).Select(d => ((string)d).ToUpperInvariant()).ToList();
                bool works;
                if ((string)w["Type"] == "REGULAR")
                {
                    var group = c.Find("schedulegroups", (int?)w["ScheduleId"] ?? 0);
                    works = byday.Contains(weekday) && (group == null || ((DateTime)group["StartDate"]).Date <= day && day <= ((DateTime)group["EndDate"]).Date);
                }
                else
                {
                    var until = (DateTime?)(w["RecurringRule"] as JObject)?["Until"] ?? start;
                    works = start.Date == day || (byday.Contains(weekday) && start.Date <= day && day <= until.Date);
                }
                if (works)
                {
                    hours.Add((day + start.TimeOfDay, day + end.TimeOfDay));
                }
            }
            return hours;
        }

        static bool Overlaps(JObject record, string from, string to, DateTime start, DateTime end)
        {
            return (DateTime)record[from] < end && (DateTime)record[to] > start;
        }

        /// <summary>
        /// Whether a staff member can take the service from start to end: within working hours, not
        /// on a blocked date, with places left (capacity less booked quantity); Blocked when it
        /// meets blocked time.
        /// </summary>
        public static (bool Open, bool Blocked, int Left) Slot(Call c, int staffId, JObject service, DateTime start, DateTime end, int exceptAppointment)
        {
            var capacity = Math.Max(1, (int?)service?["Capacity"] ?? 1);
            var inHours = Hours(c, staffId, (int?)service?["Id"] ?? 0, start.Date).Any(h => h.Start <= start && end <= h.End)
                && !c.Table("blockdates").Any(b => ((int)b["StaffId"] == staffId || (int)b["StaffId"] == 0) && ((DateTime)b["StartDateTime"]).Date <= start.Date && start.Date <= ((DateTime)b["EndDateTime"]).Date);
            var booked = c.Table("appointments").Where(a => (int)a["StaffId"] == staffId && (int)a["Id"] != exceptAppointment && !((bool?)a["IsCancelled"] ?? false) && Overlaps(a, "StartTime", "EndTime", start, end)).Sum(a => (int?)a["Quantity"] ?? 1);
            var blocked = c.Table("blocktimes").Concat(c.Table("googleblocktimes")).Any(b => ((int)b["StaffId"] == staffId || (int)b["StaffId"] == 0) && Overlaps(b, "StartDateTime", "EndDateTime", start, end));
            var left = inHours ? capacity - booked : 0;
            return (left > 0, blocked, Math.Max(0, left));
        }

        /// <summary>Start times every interval minutes through the working hours where the service still fits.</summary>
        public static JArray Available(Call c, int serviceId, int staffId, DateTime date, int interval, int exceptAppointment)
        {
            var service = c.Find("services", serviceId);
            var duration = TimeSpan.FromMinutes(Math.Max(1, (int?)service?["DurationInMinutes"] ?? 0));
            var step = TimeSpan.FromMinutes(interval > 0 ? interval : (int?)c.Biz.Settings["AdminTimeSlot"] > 0 ? (int)c.Biz.Settings["AdminTimeSlot"] : duration.TotalMinutes);
            var times = new JArray();
            var starts = new SortedSet<DateTime>();
            foreach (var hours in Hours(c, staffId, serviceId, date.Date))
            {
                for (var start = hours.Start; start + duration <= hours.End; start += step)
                {
                    starts.Add(start);
                }
            }
            foreach (var start in starts)
            {
                var slot = Slot(c, staffId, service, start, start + duration, exceptAppointment);
                if (slot.Open)
                {
                    times.Add(new JObject { ["StartTime"] = start, ["EndTime"] = start + duration, ["IsBlocked"] = slot.Blocked, ["Quantity"] = slot.Left });
                }
            }
            return times;
        }

        public static object RescheduleTimes(Call c)
        {
            var appointment = c.Find("appointments");
            return appointment == null ? new JArray() : Available(c, (int)appointment["ServiceId"], c.QI("staffId"), c.QD("date") ?? DateTime.Today, 0, c.Id);
        }

        /// <summary>End times for a rescheduled appointment starting at date: each step while the time stays open.</summary>
        public static object RescheduleEndTimes(Call c)
        {
            var start = c.QD("date") ?? DateTime.Today;
            var service = c.Find("services", c.QI("serviceId"));
            var step = TimeSpan.FromMinutes(Math.Max(1, (int?)service?["DurationInMinutes"] ?? 0));
            var times = new JArray();
            for (var end = start + step; end.Date == start.Date; end += step)
            {
                var slot = Slot(c, c.QI("staffId"), service, start, end, c.Id);
                if (!slot.Open)
                {
                    break;
                }
                times.Add(new JObject { ["StartTime"] = start, ["EndTime"] = end, ["IsBlocked"] = slot.Blocked, ["Quantity"] = slot.Left });
            }
            return times;
        }

        /// <summary>For each start date asked, whether each staff member and service is open then (data: base64 JSON).</summary>
        public static object Recurring(Call c)
        {
            var submit = JObject.Parse(System.Text.Encoding.UTF8.GetString(Convert.FromBase64String(c.Q("data") ?? "")));
            if ((string)submit["Type"] == "DateFreeSlot")
            {
                return FreeSlots(c, submit);
            }
            var result = new JObject();
            foreach (DateTime start in submit["Startdate"] as JArray ?? new JArray())
            {
                var data = new JArray();
                foreach (var serviceId in Ids(submit["Service"]))
                {
                    var service = c.Find("services", serviceId);
                    var end = start.AddMinutes(Math.Max(1, (int?)service?["DurationInMinutes"] ?? 0));
                    foreach (var staffId in Ids(submit["StaffId"]))
                    {
                        var slot = Slot(c, staffId, service, start, end, 0);
                        data.Add(new JObject { ["IsAvailable"] = slot.Open, ["IsAvailableButBlock"] = slot.Open && !slot.Blocked, ["Reason"] = slot.Open ? (slot.Blocked ? "Blocked time" : "") : "Not available", ["Service"] = service, ["Staff"] = staffId, ["StartTime"] = start });
                    }
                }
                var key = start.Date.ToString("yyyy-MM-ddTHH:mm:ss");
                if (result[key] == null)
                {
                    result[key] = new JArray();
                }
                ((JArray)result[key]).Add(new JObject
                {
                    ["IsAvailable"] = data.All(d => (bool)d["IsAvailable"]),
                    ["IsAvailableButBlock"] = data.All(d => (bool)d["IsAvailableButBlock"]),
                    ["Reason"] = string.Join(", ", data.Select(d => (string)d["Reason"]).Where(r => r != "").Distinct()),
                    ["Data"] = data,
                    ["StartTime"] = start,
                });
            }
            return result;
        }

        /// <summary>Each day from the start date to the rule's Until (the quick view's week): the open start times of the services with any of the staff asked for, unblocked staff first.</summary>
        static JObject FreeSlots(Call c, JObject submit)
        {
            var result = new JObject();
            var first = ((DateTime?)(submit["Startdate"] as JArray)?.FirstOrDefault() ?? DateTime.Today).Date;
            var until = ((DateTime?)submit["RecurringRule"]?["Until"] ?? first).Date;
            for (var day = first; day <= until; day = day.AddDays(1))
            {
                var slots = new SortedDictionary<DateTime, List<JObject>>();
                foreach (var serviceId in Ids(submit["Service"]))
                {
                    foreach (var staffId in Ids(submit["StaffId"]))
                    {
                        foreach (JObject time in Available(c, serviceId, staffId, day, 0, 0))
                        {
                            var start = (DateTime)time["StartTime"];
                            if (!slots.TryGetValue(start, out var data))
                            {
                                slots[start] = data = new List<JObject>();
                            }
                            data.Add(new JObject { ["IsAvailable"] = true, ["IsAvailableButBlock"] = !(bool)time["IsBlocked"], ["Reason"] = (bool)time["IsBlocked"] ? "Blocked time" : "", ["Service"] = c.Find("services", serviceId), ["Staff"] = staffId, ["StartTime"] = start });
                        }
                    }
                }
                result[day.ToString("yyyy-MM-ddTHH:mm:ss")] = new JArray(slots.Select(s => new JObject
                {
                    ["IsAvailable"] = true,
                    ["IsAvailableButBlock"] = s.Value.Any(d => (bool)d["IsAvailableButBlock"]),
                    ["Reason"] = "",
                    ["Data"] = new JArray(s.Value.OrderBy(d => !(bool)d["IsAvailableButBlock"])),
                    ["StartTime"] = s.Key,
                }));
            }
            return result;
        }

        // ---- Reports: each over the span from..to (whole days) with the filters given

        public static bool InSpan(Call c, DateTime when)
        {
            var from = (c.QD("from") ?? DateTime.MinValue).Date;
            var to = (c.QD("to") ?? DateTime.MaxValue.AddDays(-1)).Date.AddDays(1);
            return when >= from && when < to;
        }

        public static bool Matches(string filter, JToken value)
        {
            return string.IsNullOrEmpty(filter) || string.Equals(filter, (string)value, StringComparison.OrdinalIgnoreCase);
        }

        public static object AppointmentReport(Call c)
        {
            var rows = c.Table("appointments").Where(a => InSpan(c, c.Q("filterBy") == "BookingDate" ? (DateTime)a["BookingTime"] : (DateTime)a["StartTime"])
                && (c.QI("service") == 0 || (int)a["ServiceId"] == c.QI("service"))
                && (c.QI("staff") == 0 || (int)a["StaffId"] == c.QI("staff"))
                && (c.QI("appointmentStatus") == 0 || (int?)(a["AppointmentStatus"] as JObject)?["Id"] == c.QI("appointmentStatus"))
                && Matches(c.Q("discount"), a["DiscountCode"])
                && Matches(c.Q("client"), c.Find("customers", (int)a["CustomerId"])?["UserName"]))
                .OrderBy(a => (DateTime)a["StartTime"]).Select(a =>
                {
                    var staff = c.Find("staff", (int)a["StaffId"]) ?? new JObject();
                    var customer = c.Find("customers", (int)a["CustomerId"]) ?? new JObject();
                    var address = customer["Address"] as JObject ?? new JObject();
                    return new JObject
                    {
                        ["StaffName"] = staff["Name"],
                        ["StaffId"] = a["StaffId"],
                        ["StaffEmail"] = staff["Email"],
                        ["StaffMobile"] = staff["Mobile"],
                        ["ServiceName"] = c.Find("services", (int)a["ServiceId"])?["Title"],
                        ["CustomerFirstName"] = customer["FirstName"],
                        ["CustomerLastName"] = customer["LastName"],
                        ["CustomerUserName"] = customer["UserName"],
                        ["CustomerTimezone"] = (customer["Timezone"] as JObject)?["Description"],
                        ["Address"] = address["Address1"],
                        ["City"] = (address["City"] as JObject)?["Name"],
                        ["State"] = (address["State"] as JObject)?["Name"],
                        ["Country"] = (address["Country"] as JObject)?["Name"],
                        ["Zip"] = address["ZipCode"],
                        ["ContactNumber"] = customer["ContactNumber"],
                        ["OrderNote"] = c.Find("orders", (int)a["OrderId"])?["Note"],
                        ["appointmentStartTime"] = a["StartTime"],
                        ["appointmentEndTime"] = a["EndTime"],
                        ["appointmentBookingTime"] = a["BookingTime"],
                        ["appointmentTimeBeforeReschedule"] = a["TimeBeforeReschedule"] ?? a["StartTime"],
                        ["lastActivityDate"] = a["LastActivityDateTime"],
                        ["arrivalStatus"] = (a["AppointmentStatus"] as JObject)?["Id"] ?? 0,
                        ["cost"] = a["Cost"],
                        ["Quantity"] = a["Quantity"],
                        ["DiscountCode"] = a["DiscountCode"],
                        ["DiscountAmount"] = a["DiscountAmount"],
                        ["isApproved"] = a["IsApproved"] ?? false,
                        ["isCancelled"] = a["IsCancelled"] ?? false,
                        ["isFailed"] = a["IsFailed"] ?? false,
                        ["isPaid"] = a["IsPaid"] ?? false,
                        ["isRescheduled"] = a["IsRescheduled"] ?? false,
                        ["ResourceName"] = a["ResourceName"],
                    };
                });
            return c.Page(rows);
        }

        /// <summary>Payments made in the span (tips: only those with an additional amount).</summary>
        public static object SalesReport(Call c, bool tips)
        {
            var rows = c.Table("payments").Where(p => InSpan(c, (DateTime)p["PaidOn"]) && (!tips || (decimal)p["AdditionalAmount"] > 0)).Select(p =>
            {
                var order = c.Find("orders", (int)p["OrderId"]) ?? new JObject();
                var customer = c.Find("customers", (int?)order["CustomerId"] ?? 0) ?? new JObject();
                var appointments = c.Table("appointments").Where(a => (int)a["OrderId"] == (int)p["OrderId"]).ToList();
                return new
                {
                    Row = new JObject
                    {
                        ["CustomerFirstName"] = customer["FirstName"],
                        ["CustomerLastName"] = customer["LastName"],
                        ["CustomerUserName"] = customer["UserName"],
                        ["OrderNote"] = order["Note"],
                        ["PaymentNote"] = p["PaymentNote"],
                        ["PaidOn"] = p["PaidOn"],
                        ["PaymentMode"] = (p["PaymentMode"] as JObject)?["Name"] ?? p["PaymentType"],
                        ["PaymentType"] = p["PaymentType"],
                        ["AmountPaid"] = p["amountPaid"],
                        ["DiscountAmount"] = p["Discount"],
                        ["ExtraCharges"] = order["ExtraCharges"],
                        ["Status"] = (int)p["Status"] == Payments.Refunded ? "Refunded" : "Paid",
                        ["Tax"] = p["PaymentTax"] ?? new JArray(),
                        ["Tip"] = p["AdditionalAmount"],
                        ["Appointment"] = new JArray(appointments.Select(a => ReportAppointment(c, a))),
                    },
                    Appointments = appointments,
                    Customer = customer,
                };
            }).Where(s => Matches(c.Q("client"), s.Customer["UserName"])
                && (c.QI("service") == 0 || s.Appointments.Any(a => (int)a["ServiceId"] == c.QI("service")))
                && (c.QI("staff") == 0 || s.Appointments.Any(a => (int)a["StaffId"] == c.QI("staff")))
                && (string.IsNullOrEmpty(c.Q("discount")) || s.Appointments.Any(a => Matches(c.Q("discount"), a["DiscountCode"]))))
            .Select(s => s.Row);
            return c.Page(rows);
        }

        public static object CustomerReport(Call c)
        {
            var rows = c.Table("customers").Where(r => (int)r["Id"] != 1 && r["RegistrationDate"]?.Type == JTokenType.Date && InSpan(c, (DateTime)r["RegistrationDate"])
                && Matches(c.Q("userTag"), (r["Profile"] as JObject)?["UserTag"])
                && (string.IsNullOrEmpty(c.Q("clientStatus")) || (c.Q("clientStatus") == "Verified") == ((bool?)r["IsEmailVerified"] == true))).Select(r =>
                {
                    var address = r["Address"] as JObject ?? new JObject();
                    return new JObject
                    {
                        ["CustomerFirstName"] = r["FirstName"],
                        ["CustomerLastName"] = r["LastName"],
                        ["CustomerUserName"] = r["UserName"],
                        ["Address"] = address["Address1"],
                        ["City"] = (address["City"] as JObject)?["Name"],
                        ["State"] = (address["State"] as JObject)?["Name"],
                        ["Country"] = (address["Country"] as JObject)?["Name"],
                        ["Zip"] = address["ZipCode"],
                        ["ContactNumber"] = r["ContactNumber"],
                        ["CustomerRemark"] = (r["Profile"] as JObject)?["Note"],
                        ["UserTag"] = (r["Profile"] as JObject)?["UserTag"],
                        ["RegistrationDate"] = r["RegistrationDate"],
                        ["lastActivityDate"] = c.Table("appointments").Where(a => (int)a["CustomerId"] == (int)r["Id"]).Select(a => (DateTime?)a["LastActivityDateTime"]).Max() ?? (DateTime)r["RegistrationDate"],
                    };
                });
            return c.Page(rows);
        }
    }
}
