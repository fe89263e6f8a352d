// Stands in for the booking server's host process: `dotnet run --project stubs/Server [-- --urls URL]`.
var app = PrideRio.Server.ServerApp.Start(args);
Console.WriteLine("Booking server listening on " + PrideRio.Server.ServerApp.Address(app));
app.WaitForShutdown();
