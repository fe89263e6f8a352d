// Stands in for the booking server's web front: the sign-in host ("/token", "/logout"), the API
// ("/api/v1/..."), the batch root ("/api/batch"), the payment host ("/...") and the SignalR hub
// ("/signalr/hubs"), all on one loopback address.
using Microsoft.AspNetCore.SignalR;

namespace PrideRio.Server
{
    public static class ServerApp
    {
        public const string DefaultUrl = "http://127.0.0.1:5080";

        /// <summary>Starts a server on url (port 0 takes a free port); see Address for the one bound.</summary>
        public static WebApplication Start(string url)
        {
            return Start(new[] { "--urls", url });
        }

        public static WebApplication Start(string[] args)
        {
            var builder = WebApplication.CreateBuilder(new WebApplicationOptions { Args = args, ContentRootPath = AppContext.BaseDirectory });
            if (string.IsNullOrEmpty(builder.Configuration["urls"]))
            {
                builder.WebHost.UseUrls(DefaultUrl);
            }
            builder.Logging.SetMinimumLevel(LogLevel.Warning);
            builder.Services.AddSignalR();
            builder.Services.AddSingleton<Backend>();
            var app = builder.Build();
            var backend = app.Services.GetRequiredService<Backend>();
            backend.Hub = app.Services.GetRequiredService<IHubContext<BookingHub>>();

            // Every call but the sign-in and the point-of-sale callback carries a bearer token.
            app.Use(async (context, next) =>
            {
                var path = context.Request.Path.Value ?? "";
                if (path != "/token" && path != "/square/callback" && !path.StartsWith("/files/"))
                {
                    var header = context.Request.Headers.Authorization.ToString();
                    var login = header.StartsWith("Bearer ") ? backend.FindToken(header.Substring(7).Trim()) : null;
                    if (login == null)
                    {
                        context.Response.StatusCode = 401;
                        return;
                    }
                    context.Items["login"] = login;
                }
                await next();
            });

            app.MapPost("/token", async context =>
            {
                var form = await context.Request.ReadFormAsync();
                await Write(context, backend.SignIn(form["username"], form["password"]));
            });
            app.MapPost("/logout", context => Write(context, backend.SignOut(context.Request.Headers.Authorization.ToString().Substring(7).Trim())));
            app.MapPost("/api/batch", async context =>
            {
                await Write(context, backend.Batch(Login(context), BaseUrl(context), await ReadText(context)));
            });
            app.Map("/api/v1/{**path}", async context =>
            {
                var request = context.Request;
                var bytes = await ReadBytes(context);
                var reply = backend.Dispatch(Login(context), BaseUrl(context), request.Method, "v1/" + context.Request.RouteValues["path"] + request.QueryString.Value, bytes, request.ContentType);
                if (reply.Status == 404)
                {
                    app.Logger.LogWarning("No route for {Method} {Path}", request.Method, request.Path);
                }
                context.Response.StatusCode = reply.Status;
                await Write(context, reply.Body);
            });
            app.MapPost("/verify", async context => await Write(context, backend.Run(Login(context), BaseUrl(context), await ReadText(context), Payments.Verify)));
            app.MapPost("/payment", async context => await Write(context, backend.Run(Login(context), BaseUrl(context), await ReadText(context), Payments.Start)));
            app.MapPost("/square/callback", async context => await Write(context, backend.Run(null, BaseUrl(context), await ReadText(context), Payments.Callback)));
            app.MapGet("/files/{name}", (string name) => backend.Files.TryGetValue(name, out var bytes) ? Results.Bytes(bytes, "image/jpeg") : Results.NotFound());
            app.MapHub<BookingHub>("/signalr/hubs");

            app.Start();
            return app;
        }

        /// <summary>The address the server listens on, e.g. http://127.0.0.1:5080.</summary>
        public static string Address(WebApplication app)
        {
            return app.Urls.First().TrimEnd('/');
        }

        /// <summary>The server's state, for a test's own calls (see Backend.SetPaid).</summary>
        public static Backend Backend(WebApplication app)
        {
            return app.Services.GetRequiredService<Backend>();
        }

        static Login Login(HttpContext context)
        {
            return (Login)context.Items["login"];
        }

        static string BaseUrl(HttpContext context)
        {
            return context.Request.Scheme + "://" + context.Request.Host.Value;
        }

        static async Task<byte[]> ReadBytes(HttpContext context)
        {
            using var memory = new MemoryStream();
            await context.Request.Body.CopyToAsync(memory);
            return memory.ToArray();
        }

        static async Task<string> ReadText(HttpContext context)
        {
            return System.Text.Encoding.UTF8.GetString(await ReadBytes(context));
        }

        static Task Write(HttpContext context, string body)
        {
            if (string.IsNullOrEmpty(body))
            {
                return Task.CompletedTask;
            }
            context.Response.ContentType = "application/json; charset=utf-8";
            return context.Response.WriteAsync(body);
        }
    }

    /// <summary>
    /// The booking notices hub. A signed-in client joins its business's group with
    /// JoinGroupMobile; notices (AddBooking, CancelBooking, UpdateBooking) go to that group.
    /// </summary>
    public class BookingHub : Hub
    {
        public Task JoinGroupMobile(string businessId)
        {
            var login = (Login)Context.GetHttpContext()?.Items["login"];
            if (login == null || login.BusinessId.ToString() != businessId)
            {
                return Task.CompletedTask;
            }
            return Groups.AddToGroupAsync(Context.ConnectionId, "business-" + businessId);
        }
    }
}
