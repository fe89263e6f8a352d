// Stands in for the booking server's payment host and money checks: the point-of-sale payment
// (verify, then the card reader's callback), the gateway payment call, gift certificates and
// discount codes. No payment is ever received here: a payment answers unpaid unless a test's own
// call (Backend.SetPaid) has set the order paid.
using Newtonsoft.Json.Linq;

namespace PrideRio.Server
{
    public static class Payments
    {
        public const int Paid = 1;
        public const int Refunded = 2;
        public const string NotReceived = "The payment was not received.";

        static JObject Gateway(Call c, int gatewayId)
        {
            return ((c.Biz.Settings["PaymentOption"] as JObject)?["PaymentGateWay"] as JArray ?? new JArray()).OfType<JObject>()
                .FirstOrDefault(g => (int)g["GatewayId"] == gatewayId && (g["Setting"] as JArray ?? new JArray()).Any(s => ((string)s["Name"]).ToLower() == "enable" && (string)s["Value"] == "true"));
        }

        /// <summary>Checks a point-of-sale payment for an order and answers what the card reader is to charge.</summary>
        public static object Verify(Call c)
        {
            var order = c.Find("orders", c.QI("OrderId"));
            var gateway = Gateway(c, c.QI("GatewayId"));
            if (order == null)
            {
                return Backend.Fail("Order not found.");
            }
            if (gateway == null)
            {
                return Backend.Fail("The payment gateway is not enabled.");
            }
            c.Server.Pending[(int)order["OrderId"]] = (JObject)c.Body;
            return Backend.Ok(new JObject
            {
                ["id"] = order["OrderId"].ToString(),
                ["name"] = "Order " + order["OrderId"],
                ["state"] = order["OrderId"].ToString(),
                ["amount"] = Amount(c),
                ["currencycode"] = (c.Biz.Settings["Localization"] as JObject)?["CurrencyFormat"],
                ["locationId"] = gateway["Setting"].FirstOrDefault(s => (string)s["Name"] == "LocationId")?["Value"],
                ["clear_default_fees"] = false,
            });
        }

        static decimal Amount(Call c)
        {
            decimal Value(string name) => decimal.TryParse(c.Q(name), System.Globalization.NumberStyles.Number, System.Globalization.CultureInfo.InvariantCulture, out var value) ? value : 0;
            return Value("AmountToPay") + Value("AdditionalAmount") - Value("Discount");
        }

        /// <summary>A gateway payment for an order: settled only when a test has set the order paid; an offline one is recorded.</summary>
        public static object Start(Call c)
        {
            var order = c.Find("orders", c.QI("orderId"));
            if (order == null)
            {
                return Backend.Fail("Order not found.");
            }
            c.Server.Pending[(int)order["OrderId"]] = (JObject)c.Body;
            // An offline payment (no gateway, not point of sale) is money the business took
            // itself (cash, check): it is recorded as given.
            if (c.QI("gatewayId") == 0 && !c.QB("isPos"))
            {
                c.Server.SetPaid((int)order["OrderId"]);
            }
            return Settle(c, order);
        }

        /// <summary>The card reader's result for an order (state holds the order id).</summary>
        public static object Callback(Call c)
        {
            var orderId = c.QI("state");
            c.Biz = c.Server.Businesses.FirstOrDefault(b => b.Tables.TryGetValue("orders", out var orders) && orders.Any(o => (int)o["OrderId"] == orderId));
            if (c.Biz == null)
            {
                return Backend.Fail("Order not found.");
            }
            if (!string.IsNullOrEmpty(c.Q("error")))
            {
                return Backend.Fail(c.Q("error"));
            }
            return Settle(c, c.Find("orders", orderId));
        }

        static object Settle(Call c, JObject order)
        {
            var orderId = (int)order["OrderId"];
            if (!c.Server.Pending.TryGetValue(orderId, out var pending) || !c.Server.TakePaid(orderId))
            {
                return Backend.Fail(NotReceived);
            }
            c.Server.Pending.Remove(orderId);
            c.Bytes = System.Text.Encoding.UTF8.GetBytes(pending.ToString());
            c.ContentType = "application/json";
            var amount = Amount(c);
            var payment = c.Insert("payments", new JObject
            {
                ["OrderId"] = orderId,
                ["CustomerId"] = order["CustomerId"],
                ["amountPaid"] = amount,
                ["PaidOn"] = DateTime.Now,
                ["PaymentType"] = c.QB("IsPos") ? "POS" : c.QI("GatewayId") == 0 ? "OFFLINE" : "ONLINE",
                ["PaymentNote"] = c.Q("PaymentNote"),
                ["PaymentMode"] = c.Find("paymentmodes", c.QI("PaymentModeId")),
                ["PaymentTax"] = new JArray(),
                ["AdditionalAmount"] = decimal.TryParse(c.Q("AdditionalAmount"), System.Globalization.NumberStyles.Number, System.Globalization.CultureInfo.InvariantCulture, out var tip) ? tip : 0,
                ["Discount"] = decimal.TryParse(c.Q("Discount"), System.Globalization.NumberStyles.Number, System.Globalization.CultureInfo.InvariantCulture, out var discount) ? discount : 0,
                ["Status"] = Paid,
            });
            order["PaymentMode"] = (payment["PaymentMode"] as JObject)?["Name"] ?? payment["PaymentType"];
            AddPaid(c, order, amount);
            var reply = Backend.Ok((int)payment["Id"]);
            reply["Message"] = "Payment Done";
            return reply;
        }

        /// <summary>Adds to the order's paid amount; its appointments are paid while it covers their cost.</summary>
        static void AddPaid(Call c, JObject order, decimal amount)
        {
            order["AmountPaid"] = (decimal)order["AmountPaid"] + amount;
            var appointments = c.Table("appointments").Where(a => (int)a["OrderId"] == (int)order["OrderId"]).ToList();
            var paid = (decimal)order["AmountPaid"] >= appointments.Sum(a => (decimal)a["Cost"]) - (decimal)order["Discount"];
            appointments.ForEach(a => a["IsPaid"] = paid);
        }

        /// <summary>A payment refunded or deleted no longer counts toward its order (once: a refunded one is already out).</summary>
        public static void TakeBack(Call c)
        {
            var payment = c.Find("payments");
            var order = payment == null || (int)payment["Status"] != Paid ? null : c.Find("orders", (int)payment["OrderId"]);
            if (order != null)
            {
                AddPaid(c, order, -(decimal)payment["amountPaid"]);
            }
        }

        // ---- Gift certificates (purchases are looked up by their code) and discount codes

        /// <summary>Filters: dateType 1 purchased / 2 expiring between start and end; paymentType 1 online / 2 at desk; paymentStatus as PurchaseStatus.</summary>
        public static object Purchases(Call c)
        {
            var start = c.QD("start");
            var end = c.QD("end");
            var dateField = c.QI("dateType") == 2 ? "ExpiresOn" : "PurchasedOn";
            return c.Paged("giftcertificatepurchases", p => (string.IsNullOrEmpty(c.Q("code")) || string.Equals((string)p["Code"], c.Q("code"), StringComparison.OrdinalIgnoreCase))
                && (c.QI("customerId") == 0 || (int)p["BuyerId"] == c.QI("customerId"))
                && (c.QI("paymentType") == 0 || (int?)p["PaymentType"] == c.QI("paymentType"))
                && (c.QI("paymentStatus") == 0 || PurchaseStatus(p) == c.QI("paymentStatus"))
                && (c.QI("dateType") == 0 || start == null || ((DateTime)p[dateField] >= start.Value.Date && (DateTime)p[dateField] < end.Value.Date.AddDays(1))));
        }

        /// <summary>1 outstanding, 2 void, 3 expired, 4 completed (nothing left), 5 failed (never paid); void goes before expired, expired before failed, as the app shows a status.</summary>
        static int PurchaseStatus(JObject p)
        {
            return !((bool?)p["IsEnabled"] ?? false) ? 2 : (DateTime)p["ExpiresOn"] < DateTime.Today ? 3
                : string.IsNullOrEmpty((string)p["PaymentStatus"]) ? 5 : (decimal)p["Balance"] == 0 ? 4 : 1;
        }

        /// <summary>What was paid with a gift certificate (kept with the purchase's code where it was spent, outside the app).</summary>
        public static object History(Call c)
        {
            return c.Page(c.Table("giftcertificatehistory").Where(h => string.Equals((string)h["Code"], c.Q("code"), StringComparison.OrdinalIgnoreCase)));
        }

        static JObject Purchase(Call c)
        {
            return c.Table("giftcertificatepurchases").FirstOrDefault(p => string.Equals((string)p["Code"], c.Route["code"], StringComparison.OrdinalIgnoreCase));
        }

        /// <summary>A gift certificate can pay when it is enabled, paid for, unexpired and has a balance left.</summary>
        public static object VerifyGiftCertificate(Call c)
        {
            var purchase = Purchase(c);
            if (purchase == null || !((bool?)purchase["IsEnabled"] ?? false) || (string)purchase["PaymentStatus"] != "Paid"
                || (decimal)purchase["Balance"] <= 0 || (DateTime)purchase["ExpiresOn"] < DateTime.Today)
            {
                return null;
            }
            return purchase;
        }

        public static object SetPurchase(Call c, string property, JToken value)
        {
            var purchase = Purchase(c);
            if (purchase == null)
            {
                return Backend.Fail("Gift certificate not found.");
            }
            purchase[property] = value;
            return Backend.Ok(c.Route["code"]);
        }

        /// <summary>A discount code is good while enabled, within its dates and under its usage limit.</summary>
        public static JObject Deal(Call c, string code)
        {
            var now = DateTime.Now;
            return c.Table("deals").FirstOrDefault(d => string.Equals((string)d["Code"], code, StringComparison.OrdinalIgnoreCase)
                && ((bool?)d["IsEnabled"] ?? false)
                && ((DateTime?)d["StartDateTime"] ?? DateTime.MinValue) <= now
                && (d["EndDateTime"] == null || (DateTime)d["EndDateTime"] == DateTime.MinValue || (DateTime)d["EndDateTime"] >= now)
                && ((int?)d["UsageLimit"] ?? 0) is var limit && (limit == 0 || ((int?)d["TimesUsed"] ?? 0) < limit));
        }
    }
}
