/*
 * Wraps the booking API's HTTP endpoints as blocking static methods that return reply bodies as
 * raw strings, or lists of strings for batches, and leave parsing to callers. Every public method
 * goes through the same pipeline. Url or Address resolves the target, Q adds an escaped query
 * string, Json or Bytes builds the body, and Send runs the request on the one shared HttpClient.
 * Read then turns a 401 into UnauthorizedAccessException before returning the text. Batch methods
 * pack several sub-requests into one POST and split the reply into per-request bodies in the order
 * given, while pageable lists take a nextUrl that, once set, replaces the first-page path and its
 * filters.
 */
using PrideRio.Core.Data.Models;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Text;
using System.Threading.Tasks;

namespace PrideRio.Core.Data
{
    /// <summary>
    /// Synchronous calls to the booking API. Each call sends the bearer token and hands back the reply
    /// body ("" when empty). Paths are relative to ApiBaseAddress; batch sub-request paths are relative
    /// to ApiBatchAddress. PRIDERIO_SERVER (scheme://host:port), read on every call, takes the place of
    /// each address's scheme, host and port.
    /// </summary>
    public static class ApiCaller
    {
        /// <summary>
        /// One HttpClient serves every call. Its default headers are never changed and the token is
        /// set on each request instead, so concurrent calls with different tokens do not share
        /// credentials.
        /// </summary>
        private static readonly HttpClient client = new HttpClient();

        private static string Address(string constant)
        {
            var server = Environment.GetEnvironmentVariable("PRIDERIO_SERVER");
            // When the variable is unset or empty, the compiled address is used unchanged.
            if (string.IsNullOrEmpty(server)) return constant;
            return new Uri(server).GetLeftPart(UriPartial.Authority) + constant.Substring(new Uri(constant).GetLeftPart(UriPartial.Authority).Length);
        }

        /// <summary>
        /// A path beginning with "http", in any case, is treated as a full URL and sent as is; this
        /// is how nextUrl values handed back for paging reach Send untouched. Other paths are
        /// appended to the resolved base with no separator inserted, so the base must supply any
        /// slash between them.
        /// </summary>
        private static string Url(string path) => path.StartsWith("http", StringComparison.OrdinalIgnoreCase) ? path : Address(Constants.ApiBaseAddress) + path;

        /// <summary>
        /// Builds path?name=value&amp;... from alternating name/value arguments, which must come in
        /// pairs. Names are appended as given and only values are escaped. With no pairs the result
        /// still ends in a lone "?".
        /// </summary>
        private static string Q(string path, params object[] nameValues)
        {
            var pairs = new List<string>();
            for (int i = 0; i < nameValues.Length; i += 2)
            {
                var value = nameValues[i + 1];
                // DateTime values are written as wall-clock time with no offset or fraction, in
                // invariant culture. Bools become lowercase, which Convert.ToString would not give
                // ("True"). Other values use invariant formatting, so a decimal 2.5 stays "2.5"
                // under any UI culture.
                var text = value is DateTime d ? d.ToString("yyyy-MM-ddTHH:mm:ss", CultureInfo.InvariantCulture)
                    : value is bool b ? (b ? "true" : "false") : Convert.ToString(value, CultureInfo.InvariantCulture);
                // A null value yields "name=" because Convert.ToString returns an empty string for
                // null. EscapeDataString encodes reserved characters, so a value a+b/c becomes
                // a%2Bb%2Fc. Example: Q("orders/5/approve", "email", true) returns
                // orders/5/approve?email=true.
                pairs.Add(nameValues[i] + "=" + Uri.EscapeDataString(text ?? ""));
            }
            return path + "?" + string.Join("&", pairs);
        }

        /// <summary>
        /// A null token leaves out the Authorization header, which sign-in and the payment callback
        /// rely on. A null content sends no body.
        /// </summary>
        private static HttpResponseMessage Send(HttpMethod method, string url, string token, HttpContent content)
        {
            var request = new HttpRequestMessage(method, url) { Content = content };
            if (token != null) request.Headers.Authorization = new AuthenticationHeaderValue("Bearer", token);
            try
            {
                // Blocks the calling thread until the reply is complete. Starting SendAsync
                // through Task.Run keeps its continuations off the caller's synchronization
                // context, so blocking here does not deadlock a UI thread. GetAwaiter().GetResult
                // rethrows the original exception rather than an AggregateException, which lets
                // the catch below see HttpRequestException.
                return Task.Run(() => client.SendAsync(request)).GetAwaiter().GetResult();
            }
            catch (HttpRequestException e)
            {
                // Connection and protocol failures reach callers as WebException, with the
                // original as the inner exception. Timeouts (TaskCanceledException) and other
                // errors pass through unwrapped.
                throw new WebException(e.Message, e);
            }
        }

        /// <summary>A refused token surfaces as UnauthorizedAccessException, which sends the app back to sign-in.</summary>
        private static string Read(HttpResponseMessage response)
        {
            // Only 401 is checked. Any other status, success or error, falls through and its body
            // is returned as text, so callers must recognize error payloads themselves.
            if (response.StatusCode == HttpStatusCode.Unauthorized) throw new UnauthorizedAccessException();
            // Uses the same Task.Run blocking pattern as Send, for the same reason.
            return Task.Run(() => response.Content.ReadAsStringAsync()).GetAwaiter().GetResult() ?? "";
        }

        /// <summary>
        /// A null body means no content at all rather than a JSON "null" body; Put and Post send
        /// this when no body is given. Serialization uses Json.NET defaults, so property names keep
        /// their C# casing as JSON keys.
        /// </summary>
        private static HttpContent Json(object body) => body == null ? null : new StringContent(JsonConvert.SerializeObject(body), Encoding.UTF8, "application/json");

        /// <summary>
        /// Raw bytes are labeled application/octet-stream. A null array makes ByteArrayContent
        /// throw ArgumentNullException before any request is made.
        /// </summary>
        private static HttpContent Bytes(byte[] body) { var c = new ByteArrayContent(body); c.Headers.ContentType = new MediaTypeHeaderValue("application/octet-stream"); return c; }

        private static string Get(string token, string path) => Read(Send(HttpMethod.Get, Url(path), token, null));
        /// <summary>
        /// The first page uses path, including any filters built into it. Once a next-page URL has
        /// been handed back, that URL is used alone, so later pages ignore the filter arguments
        /// passed alongside it.
        /// </summary>
        private static string Page(string token, string nextUrl, string path) => Get(token, string.IsNullOrEmpty(nextUrl) ? path : nextUrl);
        /// <summary>
        /// Content that is already HttpContent, such as the result of Bytes, is sent unchanged; any
        /// other object is serialized to JSON. Put has no such branch and serializes whatever it
        /// receives.
        /// </summary>
        private static string Post(string token, string path, object body = null) => Read(Send(HttpMethod.Post, Url(path), token, body as HttpContent ?? Json(body)));
        private static string Put(string token, string path, object body = null) => Read(Send(HttpMethod.Put, Url(path), token, Json(body)));
        private static string Delete(string token, string path) => Read(Send(HttpMethod.Delete, Url(path), token, null));
        /// <summary>
        /// The path carrying the ids is built by ApiHelper.JoinString and then sent as a single
        /// bodiless delete.
        /// </summary>
        private static string Delete(string token, string path, List<int> ids) => Delete(token, ApiHelper.JoinString(path, ids));

        /// <summary>One request to ApiBatchAddress + "batch"; one reply body per sub-request, in order.</summary>
        private static List<string> Batch(string token, IEnumerable<(string Method, string Path, object Body)> parts)
        {
            var version = Constants.ApiBaseAddress.Substring(Constants.ApiBatchAddress.Length);
            // Each body is serialized to its own JSON string and then embedded in the outer array.
            // The server therefore receives bodies as escaped strings rather than nested objects.
            var requests = parts.Select(p => new { p.Method, Url = version + p.Path, Body = p.Body == null ? null : JsonConvert.SerializeObject(p.Body) }).ToList();
            var reply = Read(Send(HttpMethod.Post, Address(Constants.ApiBatchAddress) + "batch", token, Json(requests)));
            // The reply is expected to be a JSON array of strings, one per sub-request, in order.
            // An empty reply yields an empty list, and any other shape makes DeserializeObject
            // throw.
            return string.IsNullOrEmpty(reply) ? new List<string>() : JsonConvert.DeserializeObject<List<string>>(reply);
        }

        /// <summary>
        /// Shorthand for batches of bodiless GETs; the returned list follows the order of the
        /// paths.
        /// </summary>
        private static List<string> Batch(string token, params string[] paths) => Batch(token, paths.Select(p => ("GET", p, (object)null)));

        /// <summary>
        /// Runs ApiHelper.GetBatchEndPoints on a one-element list and takes its first entry, so a
        /// single record's batch path is built the same way as multi-id ones.
        /// </summary>
        private static string One(int id, string prefix, string suffix = "") => ApiHelper.GetBatchEndPoints(new List<int> { id }, prefix, suffix)[0];

        // Sign-in and account
        public static ResultHelper<string> CheckLogin(string username, string password, string mirevioName)
        {
            // Sign-in sends the credentials as a URL-encoded form, not JSON, and without a token.
            var form = new FormUrlEncodedContent(new Dictionary<string, string> { { "username", username }, { "password", password }, { "mirevioName", mirevioName } });
            // Targets BaseAddress rather than the API base, and unlike the other calls it parses
            // the reply here into ResultHelper<string>.
            return JsonConvert.DeserializeObject<ResultHelper<string>>(Read(Send(HttpMethod.Post, Address(Constants.BaseAddress) + "/token", null, form)));
        }
        /// <summary>
        /// Also targets BaseAddress, but sends the current token so the server knows which session
        /// to end.
        /// </summary>
        public static string Logout(string token) => Read(Send(HttpMethod.Post, Address(Constants.BaseAddress) + "/logout", token, null));
        public static string GetAccountClaims(string token) => Get(token, "me");
        public static string CheckVersion(string token, string platform) => Get(token, Q("version", "platform", platform));
        /// <summary>
        /// The image goes out as raw octet-stream through Post's HttpContent branch.
        /// </summary>
        public static string UploadBackgroundImage(string token, byte[] image) => Post(token, "me/backgroundimage", Bytes(image));
        /// <summary>
        /// A Put carrying only a query string: the new URL travels escaped in the query and no body
        /// is sent.
        /// </summary>
        public static string UpdateBackgroundImage(string token, string imageUrl) => Put(token, Q("me/backgroundimage", "url", imageUrl));

        // Customers
        public static string AddCustomerTags(string token, int customerId, string tags) => Put(token, $"customers/{customerId}/tags", new { tags });
        public static string DeleteCustomerById(string token, int customerId) => Delete(token, $"customers/{customerId}");
        public static string GetAllCustomers(string token, string nextUrl) => Page(token, nextUrl, "customers");
        public static string GetCustomerAppointments(string token, int id, string nextUrl) => Page(token, nextUrl, $"customers/{id}/appointments");
        /// <summary>
        /// One round trip returning three bodies in this order: the customer record, circle groups,
        /// then stats.
        /// </summary>
        public static List<string> GetCustomerBatchDetails(string token, int id) => Batch(token, One(id, "customers/"), One(id, "customers/", "/circlegroups"), One(id, "customers/", "/stats"));
        public static string GetCustomerById(string token, int id) => Get(token, $"customers/{id}");
        public static string GetCustomerCircleGroup(string token, int id) => Get(token, $"customers/{id}/circlegroups");
        public static string GetCustomerGiftCertificates(string token, int id, string nextUrl) => Page(token, nextUrl, $"customers/{id}/giftcertificates");
        /// <summary>
        /// Four GETs in one batch, each limited to startDate..endDate by the same query. Bodies
        /// come back as appointments, payments, reviews, then gift certificates.
        /// </summary>
        public static List<string> GetCustomerJourneyBatch(string token, int id, DateTime startDate, DateTime endDate) =>
            Batch(token, new[] { "/appointments", "/payments", "/reviews", "/giftcertificates" }.Select(s => Q(One(id, "customers/", s), "start", startDate, "end", endDate)).ToArray());
        public static string GetCustomerNotes(string token, int id, string nextUrl) => Page(token, nextUrl, $"customers/{id}/notes");
        public static string GetCustomerPayments(string token, int id, string nextUrl) => Page(token, nextUrl, $"customers/{id}/payments");
        public static string GetCustomerRestriction(string token, int id) => Get(token, $"customers/{id}/restriction");
        public static string GetCustomerReviews(string token, int id, string nextUrl) => Page(token, nextUrl, $"customers/{id}/reviews");
        public static string GetCustomerStats(string token, int id) => Get(token, $"customers/{id}/stats");
        /// <summary>
        /// Inserts post the whole model as JSON, and the reply text is returned for the caller to
        /// parse.
        /// </summary>
        public static string InsertCustomer(string token, Customer customer) => Post(token, "customers", customer);
        public static string InsertCustomerPrivateNote(string token, int customerId, string note) => Post(token, $"customers/{customerId}/notes", new { note });
        public static string InvitetoSchduleOnline(string token, int customerId) => Post(token, $"customers/{customerId}/invite");
        /// <summary>
        /// Search text is escaped by Q, so spaces and '&amp;' stay inside the text value instead of
        /// splitting the query.
        /// </summary>
        public static string SearchCustomer(string token, string searchText) => Get(token, Q("customers/search", "text", searchText));
        /// <summary>
        /// The id in the path comes from customer.Id, so the model must carry the record's id.
        /// </summary>
        public static string UpdateCustomer(string token, Customer customer) => Put(token, $"customers/{customer.Id}", customer);
        public static string UpdateCustomerRestriction(string token, int customerId, BookingRules rules) => Put(token, $"customers/{customerId}/restriction", rules);
        public static string UploadCustomerImage(string token, int customerId, byte[] image) => Post(token, $"customers/{customerId}/image", Bytes(image));
        /// <summary>
        /// A Put with no body, since Json(null) gives no content.
        /// </summary>
        public static string VerifyCustomer(string token, int customerid) => Put(token, $"customers/{customerid}/verify");

        // Staff
        public static string ActiveStaff(string token, List<int> StaffId) => Put(token, "staff/active", StaffId);
        public static string AllowManagerLogin(string token, List<int> StaffId) => Put(token, "staff/manager/allow", StaffId);
        public static string DeleteStaffById(string token, int StaffId) => Delete(token, $"staff/{StaffId}");
        public static string DisableStaffLogin(string token, List<int> StaffId) => Put(token, "staff/login/disable", StaffId);
        public static string DisallowManagerLogin(string token, List<int> StaffId) => Put(token, "staff/manager/disallow", StaffId);
        public static string EnableStaffLogin(string token, List<int> StaffId) => Put(token, "staff/login/enable", StaffId);
        public static string GetAllStaff(string token) => Get(token, "staff");
        /// <summary>
        /// Returns two bodies: all staff first, then the staff assigned to the given service.
        /// </summary>
        public static List<string> GetStaffBatch(string token, int serviceId) => Batch(token, "staff", One(serviceId, "services/", "/staff"));
        public static string GetStaffById(string token, int id) => Get(token, $"staff/{id}");
        public static string GetStaffByService(string token, int serviceId) => Get(token, $"services/{serviceId}/staff");
        public static string GetStaffIntegrations(string token, int staffId) => Get(token, $"staff/{staffId}/integrations");
        public static string InActiveStaff(string token, List<int> StaffIds) => Put(token, "staff/inactive", StaffIds);
        public static string InsertStaff(string token, Staff staff) => Post(token, "staff", staff);
        public static string PrivateStaff(string token, List<int> StaffId) => Put(token, "staff/private", StaffId);
        public static string PublicStaff(string token, List<int> StaffId) => Put(token, "staff/public", StaffId);
        public static string SearchStaff(string token, string searchText) => Get(token, Q("staff/search", "text", searchText));
        public static string StaffAssignService(string token, List<AssignedService> assignedServices, int staffId) => Put(token, $"staff/{staffId}/services", assignedServices);
        public static string UpdateStaff(string token, Staff staff) => Put(token, $"staff/{staff.Id}", staff);
        /// <summary>
        /// The new username, password and sendMail flag travel together in one JSON body.
        /// </summary>
        public static string UpdateStaffLoginDetails(string token, int staffId, string username, string password, bool sendMail) => Put(token, $"staff/{staffId}/login", new { username, password, sendMail });
        public static string UploadStaffImage(string token, int Id, byte[] image) => Post(token, $"staff/{Id}/image", Bytes(image));
        public static string VerifyStaffEmail(string token, int staffId) => Post(token, $"staff/{staffId}/verifyemail");

        // Services, categories, add-ons
        public static string ActiveService(string token, List<int> StaffId) => Put(token, "services/active", StaffId);
        /// <summary>
        /// Bulk deletes put the ids into the path through the Delete overload, because these DELETE
        /// requests never carry content.
        /// </summary>
        public static string DeleteAddOns(string token, List<int> Ids) => Delete(token, "addons", Ids);
        public static string DeleteServiceById(string token, int Ids) => Delete(token, $"services/{Ids}");
        public static string GetAddOns(string token) => Get(token, "addons");
        public static string GetAllServices(string token) => Get(token, "services");
        public static string GetServiceById(string token, int id) => Get(token, $"services/{id}");
        public static string GetServiceCategory(string token) => Get(token, "categories");
        public static string InActiveService(string token, List<int> StaffId) => Put(token, "services/inactive", StaffId);
        public static string InsertAddOns(string token, AddOns addOn) => Post(token, "addons", addOn);
        public static string InsertService(string token, Service service) => Post(token, "services", service);
        public static string InsertServiceCategory(string token, Category category) => Post(token, "categories", category);
        public static string PrivateService(string token, List<int> StaffId) => Put(token, "services/private", StaffId);
        public static string PublicService(string token, List<int> StaffId) => Put(token, "services/public", StaffId);
        public static string SearchService(string token, string searchText) => Get(token, Q("services/search", "text", searchText));
        /// <summary>
        /// The value passed as staffId fills the services path segment, and the list goes as a JSON
        /// array body.
        /// </summary>
        public static string ServiceDependency(string token, List<DependentIds> StaffIds, int staffId) => Put(token, $"services/{staffId}/dependencies", StaffIds);
        public static string SetServiceTimeInterval(string token, int staffId, int SlotType, string SlotValue) => Put(token, $"services/{staffId}/timeinterval", new { SlotType, SlotValue });
        public static string UpdateAddOns(string token, AddOns addOn) => Put(token, $"addons/{addOn.Id}", addOn);
        public static string UpdateService(string token, Service service) => Put(token, $"services/{service.Id}", service);
        public static string UpdateServiceCategory(string token, Category category) => Put(token, $"categories/{category.Id}", category);
        /// <summary>
        /// Unlike the other uploads, this one sends JSON, so Json.NET writes each byte array as a
        /// base64 string and a null image2 as JSON null.
        /// </summary>
        public static string UploadServiceImage(string token, int Id, byte[] image, byte[] image2) => Post(token, $"services/{Id}/image", new { Image = image, Image2 = image2 });

        // Orders, appointments, availability
        public static string ApproveOrder(string token, int orderId, bool email) => Put(token, Q($"orders/{orderId}/approve", "email", email));
        public static string CRUD(string token, IntakeFormSubmit intakeform) => Post(token, "intakeform", intakeform);
        public static string CancelOrder(string token, int orderId, bool isEmailSend) => Put(token, Q($"orders/{orderId}/cancel", "email", isEmailSend));
        public static string DeleteAppointmentStatus(string token, int Id) => Delete(token, $"appointmentstatus/{Id}");
        /// <summary>
        /// Bodies return as the order, then the appointment status list, then the tax list.
        /// </summary>
        public static List<string> GetAppointmentDetailBatch(string token, int id) => Batch(token, One(id, "orders/"), "appointmentstatus", "taxes");
        public static string GetAppointmentStatusList(string token) => Get(token, "appointmentstatus");
        public static string GetAvailableEndTimesForReschedule(string token, int appointmentId, int staffId, int serviceId, DateTime date) => Get(token, Q($"appointments/{appointmentId}/availability/end", "staffId", staffId, "serviceId", serviceId, "date", date));
        public static string GetAvailableTimes(string token, int serviceId, int staffId, DateTime date, int interval) => Get(token, Q("availability", "serviceId", serviceId, "staffId", staffId, "date", date, "interval", interval));
        /// <summary>
        /// The base64 argument is escaped by Q, so '+', '/' and '=' reach the server intact.
        /// </summary>
        public static string GetAvailableTimesForRecurring(string token, string base64) => Get(token, Q("availability/recurring", "data", base64));
        public static string GetAvailableTimesForReschedule(string token, int appointmentId, int staffId, DateTime date) => Get(token, Q($"appointments/{appointmentId}/availability", "staffId", staffId, "date", date));
        public static string GetBookingFeed(string token, string nextUrl) => Page(token, nextUrl, "bookingfeed");
        /// <summary>
        /// Start and end go through Q's DateTime format: no offset and no fraction.
        /// </summary>
        public static string GetBookings(string token, DateTime startDate, DateTime endDate) => Get(token, Q("bookings", "start", startDate, "end", endDate));
        public static string GetCustomFormMaster(string token, int serviceId) => Get(token, Q("customforms", "serviceId", serviceId));
        /// <summary>
        /// Bodies return as the custom forms for the service, then taxes.
        /// </summary>
        public static List<string> GetCustomForm_TaxesBatch(string token, int id) => Batch(token, Q("customforms", "serviceId", id), "taxes");
        public static string GetFullOrder(string token, int OrderId) => Get(token, $"orders/{OrderId}");
        public static string GetIntakeForm(string token) => Get(token, "intakeform");
        public static string InsertAppointmentStatus(string token, AppointmentStatus appointmentStatus) => Post(token, "appointmentstatus", appointmentStatus);
        public static string InsertOrder(string token, SubmitOrder submitOrder) => Post(token, "orders", submitOrder);
        public static string UpdateNote(string token, int orderId, string note) => Put(token, $"orders/{orderId}/note", new { note });
        public static string UpdateOrderCustomer(string token, int orderId, int customerId) => Put(token, $"orders/{orderId}/customer/{customerId}");
        public static string CancelAppointment(string token, int appointmentId, bool isEmailSend) => Put(token, Q($"appointments/{appointmentId}/cancel", "email", isEmailSend));
        public static string RequestForReview(string token, int appointmentId) => Post(token, $"appointments/{appointmentId}/reviewrequest");
        public static string UpdateAppointmentStatus(string token, int appointmentId, int statusId) => Put(token, $"appointments/{appointmentId}/status/{statusId}");
        /// <summary>
        /// All reschedule fields go in one JSON body, so its DateTimes use Json.NET's date format
        /// rather than Q's query format.
        /// </summary>
        public static string RescheduleAppointment(string token, int appointmentId, int staffId, DateTime startTime, DateTime endTime, bool isBreakTime, int quantity, bool email, bool sms) =>
            Put(token, $"appointments/{appointmentId}/reschedule", new { staffId, startTime, endTime, isBreakTime, quantity, email, sms });

        // Deals
        public static string GetAllDeals(string token, string type, string nextUrl) => Page(token, nextUrl, Q("deals", "type", type));
        public static string InsertDeal(string token, Deal deal) => Post(token, "deals", deal);
        public static string DeleteDeals(string token, List<int> Ids) => Delete(token, "deals", Ids);
        public static string InActiveDeal(string token, int id) => Put(token, $"deals/{id}/inactive");
        public static string ActiveDeal(string token, int id) => Put(token, $"deals/{id}/active");
        /// <summary>
        /// The limit goes in the query; the Put carries no body.
        /// </summary>
        public static string SetDealLimit(string token, int id, int limit) => Put(token, Q($"deals/{id}/limit", "limit", limit));
        /// <summary>
        /// The code is escaped as a single path segment, so characters like '/' or '?' cannot
        /// change the route; a null code becomes an empty segment.
        /// </summary>
        public static string VerifyDeal(string token, string code) => Get(token, "deals/verify/" + Uri.EscapeDataString(code ?? ""));

        // Blocking and unavailability
        public static string DeleteBlockDatesById(string token, List<int> blockDatesIds) => Delete(token, "blockdates", blockDatesIds);
        public static string DeleteBlockTimeDateById(string token, List<int> blockTimeDateIds) => Delete(token, "blocktimes", blockTimeDateIds);
        public static string DeleteGoogleBlockTimesById(string token, List<int> blockTimeDateIds) => Delete(token, "googleblocktimes", blockTimeDateIds);
        /// <summary>
        /// Four GETs sharing the date and staffId filters. Bodies return as booking feed, block
        /// dates, block times, then Google block times.
        /// </summary>
        public static List<string> GetDayBlocking(string token, DateTime date, int staffId) =>
            Batch(token, new[] { "bookingfeed", "blockdates", "blocktimes", "googleblocktimes" }.Select(p => Q(p, "date", date, "staffId", staffId)).ToArray());
        /// <summary>
        /// The same sources as GetDayBlocking minus the booking feed, filtered by staff only.
        /// </summary>
        public static List<string> GetFutureUnavailabiltyBatchDetails(string token, int id) =>
            Batch(token, new[] { "blockdates", "blocktimes", "googleblocktimes" }.Select(p => Q(p, "staffId", id)).ToArray());
        /// <summary>
        /// Posts the whole list in a single request, whereas InsertWorkScheduleBulk splits its list
        /// into batch sub-requests.
        /// </summary>
        public static string InsertBlockDates(string token, List<FutureUnavailability> blockDates) => Post(token, "blockdates", blockDates);
        public static string InsertBlockTimeDate(string token, List<FutureUnavailability> blockTimeDate) => Post(token, "blocktimes", blockTimeDate);

        // Business settings, profile, locations
        public static string CopyLocationService(string token, int businessId) => Post(token, $"locations/{businessId}/copyservices");
        public static string DeleteLocation(string token, int LocationId) => Delete(token, $"locations/{LocationId}");
        public static string DeleteTax(string token, int taxId) => Delete(token, $"taxes/{taxId}");
        /// <summary>
        /// Index 0 holds bookings and index 1 the notification count. GetBatchforHome returns the
        /// same two at indexes 2 and 3, after settings and profile.
        /// </summary>
        public static List<string> GetBatchToRefreshHome(string token, DateTime startDate, DateTime endDate) => Batch(token, Q("bookings", "start", startDate, "end", endDate), "notifications/count");
        public static List<string> GetBatchforHome(string token, DateTime startDate, DateTime endDate) => Batch(token, "business/settings", "business/profile", Q("bookings", "start", startDate, "end", endDate), "notifications/count");
        public static string GetBusinessProfile(string token) => Get(token, "business/profile");
        public static string GetBusinessSetting(string token) => Get(token, "business/settings");
        public static string GetCurrency(string token) => Get(token, "currencies");
        public static string GetLanguage(string token) => Get(token, "languages");
        public static string GetLocation(string token) => Get(token, "locations");
        public static string GetNotificationCount(string token) => Get(token, "notifications/count");
        public static string GetProfession(string token) => Get(token, "professions");
        public static string GetTaxes(string token) => Get(token, "taxes");
        public static string InsertLocation(string token, Location location) => Post(token, "locations", location);
        public static string InsertTax(string token, Tax tax) => Post(token, "taxes", tax);
        /// <summary>
        /// Escaped like the verify codes, so the text always forms exactly one path segment.
        /// </summary>
        public static string LinkLocation(string token, string BusinessIdText) => Post(token, "locations/link/" + Uri.EscapeDataString(BusinessIdText ?? ""));
        public static string UpdateBusinessPolicy(string token, string appointment, string cancellation, string termsAndCondition) => Put(token, "business/policy", new { appointment, cancellation, termsAndCondition });
        public static string UpdateBusinessProfile(string token, BusinessProfile profile) => Put(token, "business/profile", profile);
        /// <summary>
        /// The key goes into the path unescaped. valueType is serialized as the JSON body, and a
        /// null value sends no body.
        /// </summary>
        public static string UpdateBusinessSetting(string token, string key, object valueType) => Put(token, $"business/settings/{key}", valueType);
        public static string UpdateDefaultLanguage(string token, Language language) => Put(token, "business/language", language);
        public static string UploadBusinessLogo(string token, byte[] image) => Post(token, "business/logo", Bytes(image));

        // Work schedules, groups, resources, postal codes
        public static string DeletePostalCodes(string token, List<int> Ids) => Delete(token, "postalcodes", Ids);
        public static string DeleteResources(string token, List<int> Ids) => Delete(token, "resources", Ids);
        public static string DeleteScheduleGroup(string token, int Id) => Delete(token, $"schedulegroups/{Id}");
        public static string DeleteWorkScheduleAdditional(string token, List<int> Ids) => Delete(token, "workschedules/additional", Ids);
        public static string DeleteWorkScheduleRegular(string token, List<int> Ids) => Delete(token, "workschedules/regular", Ids);
        public static string GetPostalCodes(string token) => Get(token, "postalcodes");
        public static List<string> GetRegularWorkScheduleBatch(string token, int staffId) => Batch(token, One(staffId, "staff/", "/workschedules/regular"), "schedulegroups");
        public static string GetResources(string token) => Get(token, "resources");
        public static string GetScheduleGroup(string token) => Get(token, "schedulegroups");
        public static string GetWorkSchedule(string token) => Get(token, "workschedules");
        /// <summary>
        /// startDate, pageIndex and staffId shape only the first request; once nextUrl is set it
        /// replaces them.
        /// </summary>
        public static string GetWorkScheduleAdditional(string token, DateTime startDate, int pageIndex, string nextUrl, int staffId) => Page(token, nextUrl, Q("workschedules/additional", "startDate", startDate, "pageIndex", pageIndex, "staffId", staffId));
        /// <summary>
        /// Bodies return as regular schedules, then schedule groups.
        /// </summary>
        public static List<string> GetWorkScheduleBatch(string token) => Batch(token, "workschedules/regular", "schedulegroups");
        public static string GetWorkScheduleRegular(string token) => Get(token, "workschedules/regular");
        public static string InsertAdditionalWorkScheduleBulk(string token, List<AdditionalWorkScheduleSubmitModel> schedules) => Post(token, "workschedules/additional", schedules);
        public static string InsertPostalCodes(string token, PostalCodes postalCodes) => Post(token, "postalcodes", postalCodes);
        public static string InsertResources(string token, Resources Resources) => Post(token, "resources", Resources);
        public static string InsertScheduleGroup(string token, ScheduleGroup ScheduleGroup) => Post(token, "schedulegroups", ScheduleGroup);
        /// <summary>
        /// One POST sub-request per schedule inside a single batch, so the reply holds one body per
        /// schedule in input order. An empty list sends a batch with no sub-requests.
        /// </summary>
        public static List<string> InsertWorkScheduleBulk(string token, List<RegularWorkScheduleSubmitModel> schedules) => Batch(token, schedules.Select(s => ("POST", "workschedules/regular", (object)s)));
        public static string UpdatePostalCodes(string token, List<PostalCodes> postalCodes) => Put(token, "postalcodes", postalCodes);
        public static string UpdateResources(string token, List<Resources> ResourcesList) => Put(token, "resources", ResourcesList);
        public static string UpdateScheduleGroup(string token, ScheduleGroup ScheduleGroup) => Put(token, $"schedulegroups/{ScheduleGroup.Id}", ScheduleGroup);

        // Reference data
        public static string GetAllCities(string token, int stateId) => Get(token, $"states/{stateId}/cities");
        public static string GetAllCountries(string token) => Get(token, "countries");
        public static string GetAllStates(string token, int countryId) => Get(token, $"countries/{countryId}/states");
        public static string GetAllTimezones(string token) => Get(token, "timezones");

        // Payments and gift certificates
        public static string ActiveGiftCertificate(string token, string code) => Put(token, $"giftcertificates/{Uri.EscapeDataString(code ?? "")}/active");
        /// <summary>
        /// Returns the HttpResponseMessage itself instead of going through Read. A 401 is therefore
        /// not turned into UnauthorizedAccessException, and the caller must read, check and dispose
        /// the response. The target is PaymentBaseAddress, which is still subject to the
        /// environment override.
        /// </summary>
        public static HttpResponseMessage CallPayment(string token, int gatewayId, string redirectUri, string orderId, decimal amountToPay, decimal additionalAmount, decimal discount, string giftcertificateCode, string paymentNote, int paymentModeId, bool isPos) =>
            Send(HttpMethod.Post, Address(Constants.PaymentBaseAddress) + "payment", token, Json(new { gatewayId, redirectUri, orderId, amountToPay, additionalAmount, discount, giftcertificateCode, paymentNote, paymentModeId, isPos }));
        public static string DeleteGiftCertificate(string token, int Id) => Delete(token, $"giftcertificates/{Id}");
        public static string DeletePaymentDetail(string token, int paymentId) => Delete(token, $"payments/{paymentId}");
        /// <summary>
        /// The query name paymentType is filled from payementType and customerId from cusomerId.
        /// All of these filters apply to the first page only.
        /// </summary>
        public static string GetAllGiftCertificate(string token, int dateType, int payementType, int paymentStatus, string code, DateTime startDate, DateTime endDate, int cusomerId, string nextUrl) =>
            Page(token, nextUrl, Q("giftcertificates/purchases", "dateType", dateType, "paymentType", payementType, "paymentStatus", paymentStatus, "code", code, "start", startDate, "end", endDate, "customerId", cusomerId));
        /// <summary>
        /// Bodies return as payment modes, then the payment option setting.
        /// </summary>
        public static List<string> GetBatchforPayment(string token) => Batch(token, "paymentmodes", "business/settings/paymentoption");
        public static string GetGiftCertificateHistory(string token, string code, int gcId, string nextUrl) => Page(token, nextUrl, Q($"giftcertificates/{gcId}/history", "code", code));
        public static string GetPaymentModes(string token) => Get(token, "paymentmodes");
        public static string InActiveGiftCertificate(string token, string code) => Put(token, $"giftcertificates/{Uri.EscapeDataString(code ?? "")}/inactive");
        public static string InsertGiftCertificate(string token, GiftCertificate giftCertificate) => Post(token, "giftcertificates", giftCertificate);
        public static string MarkPaidGiftCertificate(string token, string code) => Put(token, $"giftcertificates/{Uri.EscapeDataString(code ?? "")}/markpaid");
        public static string PaymentDetails(string token, int orderId, string nextUrl) => Page(token, nextUrl, $"orders/{orderId}/payments");
        public static string RefundPayment(string token, int paymentId) => Post(token, $"payments/{paymentId}/refund");
        public static string UpdateGiftCertificate(string token, GiftCertificate giftCertificate) => Put(token, $"giftcertificates/{giftCertificate.Id}", giftCertificate);
        /// <summary>
        /// Sent without a token to PaymentBaseAddress. The anonymous object's snake_case property
        /// names become the JSON keys as written.
        /// </summary>
        public static string UpdatePaymentAgainstOrder(string state, string transaction_id, string client_transaction_id, string error) =>
            Read(Send(HttpMethod.Post, Address(Constants.PaymentBaseAddress) + "square/callback", null, Json(new { state, transaction_id, client_transaction_id, error })));
        /// <summary>
        /// The date and locationId travel in the query, and no body is sent.
        /// </summary>
        public static string UpdatePaymentDate(string token, int paymentId, DateTime date, int locationId) => Put(token, Q($"payments/{paymentId}/date", "date", date, "locationId", locationId));
        public static string VerifyGiftCertificate(string token, string giftCertificateCode) => Get(token, "giftcertificates/verify/" + Uri.EscapeDataString(giftCertificateCode ?? ""));
        /// <summary>
        /// The property names here are PascalCase, so the JSON keys differ in casing from those
        /// CallPayment sends for the same fields.
        /// </summary>
        public static string VerifyPayment(string token, int GatewayId, int OrderId, decimal AmountToPay, decimal AdditionalAmount, decimal Discount, string GiftcertificateCode, string PaymentNote, int PaymentModeId, bool IsPos) =>
            Read(Send(HttpMethod.Post, Address(Constants.PaymentBaseAddress) + "verify", token, Json(new { GatewayId, OrderId, AmountToPay, AdditionalAmount, Discount, GiftcertificateCode, PaymentNote, PaymentModeId, IsPos })));

        // Reports and reviews
        public static string AdminReply(string token, string replyText, int reviewId) => Post(token, $"reviews/{reviewId}/reply", new { replyText });
        /// <summary>
        /// The email and cell filters are sent even when null, as empty values.
        /// </summary>
        public static string GetAlertReport(string token, DateTime fromDate, DateTime toDate, string email, string cell, string nextUrl) =>
            Page(token, nextUrl, Q("reports/alerts", "from", fromDate, "to", toDate, "email", email, "cell", cell));
        public static string GetAllReview(string token, string nextUrl) => Page(token, nextUrl, "reviews");
        /// <summary>
        /// Every filter, set or not, becomes a query pair in the order listed. Null string filters
        /// are sent as empty values rather than left out, and all of them shape the first page
        /// only.
        /// </summary>
        public static string GetAppointmentReport(string token, DateTime fromDate, DateTime toDate, string filterBy, string clientUsername, int arrivalStatus, string userComments, string addOns, int service, int staff, int appointmentStatus, string discountCode, string groupBy, string nextUrl) =>
            Page(token, nextUrl, Q("reports/appointments", "from", fromDate, "to", toDate, "filterBy", filterBy, "client", clientUsername, "arrivalStatus", arrivalStatus, "userComments", userComments,
                "addOns", addOns, "service", service, "staff", staff, "appointmentStatus", appointmentStatus, "discount", discountCode, "groupBy", groupBy));
        public static string GetCreditReport(string token, DateTime fromDate, DateTime toDate, string chargeStatus, string chargeType, string nextUrl) =>
            Page(token, nextUrl, Q("reports/credits", "from", fromDate, "to", toDate, "chargeStatus", chargeStatus, "chargeType", chargeType));
        public static string GetCustomerListReport(string token, DateTime fromDate, DateTime toDate, string userTag, string clientStatus, int bookingStatus, string nextUrl) =>
            Page(token, nextUrl, Q("reports/customers", "from", fromDate, "to", toDate, "userTag", userTag, "clientStatus", clientStatus, "bookingStatus", bookingStatus));
        public static string GetSMSReport(string token, DateTime fromDate, DateTime toDate, string smsSentTo, string callOrSms, string clientMobile, string nextUrl) =>
            Page(token, nextUrl, Q("reports/sms", "from", fromDate, "to", toDate, "sentTo", smsSentTo, "callOrSms", callOrSms, "mobile", clientMobile));
        /// <summary>
        /// The sales and tip reports build identical queries and differ only in their path.
        /// </summary>
        public static string GetSalesReport(string token, DateTime fromDate, DateTime toDate, string clientUsername, int service, int staff, string discountCode, string groupBy, string nextUrl) =>
            Page(token, nextUrl, Q("reports/sales", "from", fromDate, "to", toDate, "client", clientUsername, "service", service, "staff", staff, "discount", discountCode, "groupBy", groupBy));
        public static string GetTipReport(string token, DateTime fromDate, DateTime toDate, string clientUsername, int service, int staff, string discountCode, string groupBy, string nextUrl) =>
            Page(token, nextUrl, Q("reports/tips", "from", fromDate, "to", toDate, "client", clientUsername, "service", service, "staff", staff, "discount", discountCode, "groupBy", groupBy));
    }
}
