// The stand-in device's console: starts the app and reads a person's commands, one a line, printing the screen after each.
// Usage: dotnet run --project stubs/Device [-- path/to/App.dll]   (by default the PrideRio.Droid app beside this program)
using System;
using System.IO;
using System.Reflection;
using Android.App;

namespace PrideRio.Device
{
    public static class Program
    {
        public static int Main(string[] args)
        {
            var app = args.Length > 0 ? Assembly.LoadFrom(Path.GetFullPath(args[0])) : Assembly.Load("PrideRio.Droid");
            var device = Android.App.Device.Start(app);
            Console.Write(device.Screen());
            Console.WriteLine("commands: " + Android.App.Device.Usage);
            string line;
            while ((line = Console.ReadLine()) != null)
            {
                line = line.Trim();
                if (line == "quit") break;
                if (line.Length == 0) continue;
                try { Console.Write(device.Run(line)); }
                catch (DeviceException e) { Console.WriteLine("error: " + e.Message); }
            }
            return 0;
        }
    }
}
