// Stands in for the booking server's generic resource handling: one API request with its route
// values, query and body, and the create/read/update/delete/search of any JSON resource table.
using System.Globalization;
using System.Text;
using Microsoft.Extensions.Primitives;
using Newtonsoft.Json.Linq;

namespace PrideRio.Server
{
    public class Call
    {
        public const int PageSize = 20;

        public Backend Server { get; set; }
        public Login User { get; set; }
        public Business Biz { get; set; }
        public string BaseUrl { get; set; }
        public string Path { get; set; }
        public Dictionary<string, string> Route { get; set; }
        public Dictionary<string, StringValues> Query { get; set; }
        public byte[] Bytes { get; set; }
        public string ContentType { get; set; }

        public string Text => Encoding.UTF8.GetString(Bytes);
        public JToken Body => Bytes.Length == 0 ? null : JToken.Parse(Text);
        public int Id => int.Parse(Route["id"]);

        /// <summary>A parameter from the query, else from the JSON object body.</summary>
        public string Q(string name)
        {
            if (Query.TryGetValue(name, out var values))
            {
                return values.ToString();
            }
            var value = (ContentType.Contains("json") && Body is JObject body) ? body.GetValue(name, StringComparison.OrdinalIgnoreCase) : null;
            return value == null || value.Type == JTokenType.Null ? null : value.Type == JTokenType.Date ? ((DateTime)value).ToString("s") : (string)value;
        }

        public int QI(string name)
        {
            return int.TryParse(Q(name), out var value) ? value : 0;
        }

        public bool QB(string name)
        {
            return bool.TryParse(Q(name), out var value) && value;
        }

        public DateTime? QD(string name)
        {
            return DateTime.TryParse(Q(name), CultureInfo.InvariantCulture, DateTimeStyles.None, out var value) ? value : (DateTime?)null;
        }

        public List<int> Ids()
        {
            return Query.TryGetValue("ids", out var values) ? values.Select(int.Parse).ToList() : (Body ?? new JArray()).Select(t => (int)t).ToList();
        }

        /// <summary>Name of the key property: the models keep it under different names.</summary>
        public static string Key(string table)
        {
            switch (table)
            {
                case "taxes": return "TaxId";
                case "orders": return "OrderId";
                case "locations": return "BusinessId";
                default: return "Id";
            }
        }

        /// <summary>Properties that must not be empty; any one of those listed is enough.</summary>
        static readonly Dictionary<string, string[]> required = new Dictionary<string, string[]>
        {
            ["customers"] = new[] { "FirstName", "LastName", "UserName" },
            ["staff"] = new[] { "Name" },
            ["services"] = new[] { "Title" },
            ["categories"] = new[] { "Name" },
            ["taxes"] = new[] { "Name" },
            ["deals"] = new[] { "Code" },
        };

        public List<JObject> Table(string name)
        {
            if (Server.Reference.TryGetValue(name, out var reference))
            {
                return reference;
            }
            if (!Biz.Tables.TryGetValue(name, out var table))
            {
                Biz.Tables[name] = table = new List<JObject>();
            }
            return table;
        }

        public JObject Find(string table, int id)
        {
            return Table(table).FirstOrDefault(r => (int?)r[Key(table)] == id);
        }

        public JObject Find(string table)
        {
            return Find(table, Id);
        }

        public JArray List(string table, Func<JObject, bool> filter = null)
        {
            return new JArray(Table(table).Where(filter ?? (r => true)));
        }

        public JObject Paged(string table, Func<JObject, bool> filter = null)
        {
            return Page(Table(table).Where(filter ?? (r => true)));
        }

        /// <summary>One page of items; Next_URL and Prev_URL are absolute links on this server.</summary>
        public JObject Page(IEnumerable<JToken> items)
        {
            var all = items.ToList();
            var offset = QI("offset");
            var query = string.Join("&", Query.Where(q => !q.Key.Equals("offset", StringComparison.OrdinalIgnoreCase)).SelectMany(q => q.Value.Select(v => q.Key + "=" + Uri.EscapeDataString(v ?? ""))));
            Func<int, string> link = at => BaseUrl + "/api/v1/" + Path + "?" + (query.Length > 0 ? query + "&" : "") + "offset=" + at;
            return new JObject
            {
                ["Results"] = new JArray(all.Skip(offset).Take(PageSize)),
                ["Offset"] = offset,
                ["Limit"] = PageSize,
                ["TotalRecord"] = all.Count,
                ["Max_Id"] = 0,
                ["Since_Id"] = 0,
                ["Next_URL"] = offset + PageSize < all.Count ? link(offset + PageSize) : null,
                ["Prev_URL"] = offset > 0 ? link(Math.Max(0, offset - PageSize)) : null,
            };
        }

        public JArray Search(string table, params string[] fields)
        {
            var text = Q("text") ?? "";
            return List(table, r => fields.Any(f => ((string)r.SelectToken(f) ?? "").Contains(text, StringComparison.OrdinalIgnoreCase)));
        }

        string Missing(string table, JObject record)
        {
            if (required.TryGetValue(table, out var fields) && fields.All(f => string.IsNullOrWhiteSpace((string)record[f])))
            {
                return string.Join(" or ", fields) + " is required.";
            }
            return null;
        }

        /// <summary>Adds the record with a new key; init may fill in what the server sets.</summary>
        public JObject Insert(string table, JObject record, Action<JObject> init = null)
        {
            record[Key(table)] = Server.NextId++;
            init?.Invoke(record);
            Table(table).Add(record);
            return record;
        }

        public JObject Add(string table, Action<JObject> init = null)
        {
            var record = (JObject)Body;
            var missing = Missing(table, record);
            return missing != null ? Backend.Fail(missing) : Backend.Ok(Insert(table, record, init));
        }

        public JObject AddEach(string table, Action<JObject> init = null)
        {
            return Backend.Ok(Body.Cast<JObject>().Select(r => Insert(table, r, init)).ToArray());
        }

        /// <summary>Replaces the stored record's properties with those sent; the key stays.</summary>
        public JObject Update(string table, JObject record, int id)
        {
            var stored = Find(table, id);
            if (stored == null)
            {
                return Backend.Fail("Not found.");
            }
            var missing = Missing(table, record);
            if (missing != null)
            {
                return Backend.Fail(missing);
            }
            stored.Merge(record, new JsonMergeSettings { MergeArrayHandling = MergeArrayHandling.Replace, MergeNullValueHandling = MergeNullValueHandling.Merge });
            stored[Key(table)] = id;
            return Backend.Ok(stored);
        }

        public JObject Update(string table)
        {
            var record = (JObject)Body;
            return Update(table, record, Route.ContainsKey("id") ? Id : (int)record[Key(table)]);
        }

        public JObject UpdateEach(string table)
        {
            var results = Body.Cast<JObject>().Select(r => Update(table, r, (int)r[Key(table)])).ToList();
            return results.FirstOrDefault(r => !(bool)r["IsSuccess"]) ?? Backend.Ok(results.SelectMany(r => r["Result"]).ToArray());
        }

        public JObject Delete(string table, IEnumerable<int> ids)
        {
            var list = ids.ToList();
            Table(table).RemoveAll(r => list.Contains((int?)r[Key(table)] ?? 0));
            return Backend.Ok(list.Cast<object>().ToArray());
        }

        public JObject Delete(string table)
        {
            return Delete(table, Route.ContainsKey("id") ? new[] { Id } : Ids());
        }

        /// <summary>Sets one property on each record named by id (route, query ids or JSON array body).</summary>
        public JObject Set(string table, string property, JToken value)
        {
            var ids = Route.ContainsKey("id") ? new List<int> { Id } : Ids();
            foreach (var id in ids)
            {
                var record = Find(table, id);
                if (record == null)
                {
                    return Backend.Fail("Not found.");
                }
                record[property] = value.DeepClone();
            }
            return Backend.Ok(ids.Cast<object>().ToArray());
        }

        /// <summary>Keeps the uploaded bytes and answers their address.</summary>
        public string Upload()
        {
            var name = Guid.NewGuid().ToString("N") + ".jpg";
            Server.Files[name] = Bytes;
            return BaseUrl + "/files/" + name;
        }
    }

    public class Route
    {
        public string Method { get; set; }
        public string[] Segments { get; set; }
        public Func<Call, object> Handler { get; set; }

        public Route(string method, string pattern, Func<Call, object> handler)
        {
            Method = method;
            Segments = pattern.Split('/');
            Handler = handler;
        }

        public Dictionary<string, string> Match(string method, string path)
        {
            var parts = path.Split('/');
            if (!method.Equals(Method, StringComparison.OrdinalIgnoreCase) || parts.Length != Segments.Length)
            {
                return null;
            }
            var values = new Dictionary<string, string>();
            for (int i = 0; i < parts.Length; i++)
            {
                if (Segments[i].StartsWith("{"))
                {
                    values[Segments[i].Trim('{', '}')] = Uri.UnescapeDataString(parts[i]);
                }
                else if (!Segments[i].Equals(parts[i], StringComparison.OrdinalIgnoreCase))
                {
                    return null;
                }
            }
            return values;
        }
    }
}
