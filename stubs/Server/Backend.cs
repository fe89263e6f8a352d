// Stands in for the booking server's state and request handling: logins and tokens, one JSON
// store per business, the API dispatch (also used for each part of a batch) and the payment host.
using System.Text;
using Microsoft.AspNetCore.SignalR;
using Microsoft.AspNetCore.WebUtilities;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace PrideRio.Server
{
    public class Login
    {
        public int Id { get; set; }
        public string UserName { get; set; }
        public string Password { get; set; }
        public string Name { get; set; }
        public string Role { get; set; }
        public int BusinessId { get; set; }
        public int StaffId { get; set; }
    }

    public class Business
    {
        public int Id { get; set; }
        public JObject Profile { get; set; }
        public JObject Settings { get; set; }
        public JObject IntakeForm { get; set; }
        public Dictionary<string, List<JObject>> Tables { get; set; } = new Dictionary<string, List<JObject>>();
    }

    public class Reply
    {
        public int Status { get; set; }
        public string Body { get; set; }
    }

    public class Backend
    {
        readonly object gate = new object();
        readonly Dictionary<string, Login> tokens = new Dictionary<string, Login>();
        readonly HashSet<int> paidOrders = new HashSet<int>();
        public List<Login> Logins { get; set; }
        public List<Business> Businesses { get; set; }
        public Dictionary<string, List<JObject>> Reference { get; set; }
        public IHubContext<BookingHub> Hub { get; set; }
        /// <summary>Point-of-sale and gateway payments asked for, by order id, until settled.</summary>
        public Dictionary<int, JObject> Pending { get; } = new Dictionary<int, JObject>();
        /// <summary>Uploaded images, by name.</summary>
        public Dictionary<string, byte[]> Files { get; } = new Dictionary<string, byte[]>();
        /// <summary>Ids are unique across tables and businesses.</summary>
        public int NextId { get; set; }

        public Backend()
        {
            using var stream = typeof(Backend).Assembly.GetManifestResourceStream("seed.json");
            using var reader = new StreamReader(stream);
            JsonConvert.PopulateObject(reader.ReadToEnd(), this);
            NextId = Businesses.SelectMany(b => b.Tables.Values).SelectMany(t => t).Select(r => (int?)r["Id"] ?? 0).DefaultIfEmpty(0).Max() + 1;
        }

        public Login FindToken(string token)
        {
            lock (gate)
            {
                return tokens.TryGetValue(token, out var login) ? login : null;
            }
        }

        public Business BusinessOf(Login login)
        {
            return Businesses.First(b => b.Id == login.BusinessId);
        }

        /// <summary>Accepts a login it holds (a staff login only while enabled); refuses all others.</summary>
        public string SignIn(string username, string password)
        {
            lock (gate)
            {
                var login = Logins.FirstOrDefault(l => string.Equals(l.UserName, username, StringComparison.OrdinalIgnoreCase) && l.Password == password);
                JObject staff = null;
                if (login != null && login.StaffId != 0)
                {
                    staff = BusinessOf(login).Tables.GetValueOrDefault("staff")?.FirstOrDefault(s => (int)s["Id"] == login.StaffId);
                    if (staff == null || (bool?)staff["IsLoginEnable"] != true)
                    {
                        login = null;
                    }
                }
                if (login == null)
                {
                    return Json(Fail("The user name or password is incorrect."));
                }
                var token = Guid.NewGuid().ToString("N");
                tokens[token] = login;
                return Json(Ok(token, Json(Me(login, staff))));
            }
        }

        public JObject Me(Login login, JObject staff)
        {
            var role = login.Role;
            if (staff != null)
            {
                role = (bool?)staff["IsManager"] == true ? "MANAGER" : "STAFF";
            }
            return new JObject { ["Id"] = login.StaffId != 0 ? login.StaffId : login.Id, ["Name"] = login.Name, ["Role"] = role };
        }

        public string SignOut(string token)
        {
            lock (gate)
            {
                tokens.Remove(token);
                return Json(Ok("Logged out"));
            }
        }

        /// <summary>A test's own call: the next point-of-sale result for this order counts as paid.</summary>
        public void SetPaid(int orderId)
        {
            lock (gate)
            {
                paidOrders.Add(orderId);
            }
        }

        /// <summary>True once for an order a test has set paid.</summary>
        public bool TakePaid(int orderId)
        {
            return paidOrders.Remove(orderId);
        }

        /// <summary>Runs one API request, url relative to the batch root ("v1/customers?...").</summary>
        public Reply Dispatch(Login login, string baseUrl, string method, string url, byte[] body, string contentType)
        {
            var split = url.Split('?', 2);
            var path = split[0].Trim('/');
            if (!path.StartsWith("v1/"))
            {
                return new Reply { Status = 404 };
            }
            path = path.Substring(3);
            foreach (var route in Routes.Table)
            {
                var values = route.Match(method, path);
                if (values == null)
                {
                    continue;
                }
                var call = new Call
                {
                    Server = this,
                    User = login,
                    Biz = BusinessOf(login),
                    BaseUrl = baseUrl,
                    Path = path,
                    Route = values,
                    Query = QueryHelpers.ParseQuery(split.Length > 1 ? split[1] : ""),
                    Bytes = body ?? new byte[0],
                    ContentType = contentType ?? "",
                };
                lock (gate)
                {
                    try
                    {
                        return new Reply { Status = 200, Body = Json(route.Handler(call)) };
                    }
                    catch (Exception e) when (e is InvalidCastException || e is InvalidOperationException || e is FormatException || e is NullReferenceException || e is JsonException || e is ArgumentException)
                    {
                        return new Reply { Status = 400, Body = Json(Fail(e.Message)) };
                    }
                }
            }
            return new Reply { Status = 404 };
        }

        /// <summary>Runs a handler outside the API paths (the payment host).</summary>
        public string Run(Login login, string baseUrl, string body, Func<Call, object> handler)
        {
            lock (gate)
            {
                var call = new Call { Server = this, User = login, Biz = login == null ? null : BusinessOf(login), BaseUrl = baseUrl, Path = "", Route = new Dictionary<string, string>(), Query = new Dictionary<string, Microsoft.Extensions.Primitives.StringValues>(), Bytes = Encoding.UTF8.GetBytes(body ?? ""), ContentType = "application/json" };
                return Json(handler(call));
            }
        }

        /// <summary>A batch: each part goes through Dispatch; the reply lists the bodies in order.</summary>
        public string Batch(Login login, string baseUrl, string body)
        {
            var replies = new List<string>();
            foreach (JObject part in JArray.Parse(body))
            {
                var partBody = (string)part["Body"];
                var reply = Dispatch(login, baseUrl, (string)part["Method"] ?? "GET", (string)part["Url"], partBody == null ? null : Encoding.UTF8.GetBytes(partBody), "application/json");
                replies.Add(reply.Status == 200 ? reply.Body ?? "" : "");
            }
            return JsonConvert.SerializeObject(replies);
        }

        public void Notify(Business business, string method, IEnumerable<JObject> feeds)
        {
            Hub?.Clients.Group("business-" + business.Id).SendAsync(method, new[] { Json(new JArray(feeds)) });
        }

        public static JObject Ok(params object[] items)
        {
            return new JObject { ["IsSuccess"] = true, ["Result"] = new JArray(items.Select(i => i is JToken t ? t : i == null ? JValue.CreateNull() : JToken.FromObject(i))), ["Message"] = "Success" };
        }

        public static JObject Fail(string message)
        {
            return new JObject { ["IsSuccess"] = false, ["Result"] = null, ["Message"] = message };
        }

        public static string Json(object value)
        {
            if (value == null)
            {
                return "";
            }
            if (value is string text)
            {
                return text;
            }
            return value is JToken token ? token.ToString(Formatting.None) : JsonConvert.SerializeObject(value);
        }
    }
}
