// Stands in for the line's PLC (a device this machine lacks): the console front of PlcSimServer.
// Usage: PlcSim.exe <port> <map.xlsx>; standard input lines `set NAME VALUE` and `get NAME`.
using System;
using System.Collections.Generic;
using System.Threading;

namespace PlcSim
{
    /// <summary>
    /// Parses port and map path, starts a PlcSimServer with timestamped logging, then runs set and
    /// get commands from standard input and, once input closes, sleeps so the server keeps running.
    /// </summary>
    static class Program
    {
        static int Main(string[] args)
        {
            if (args.Length < 2 || !int.TryParse(args[0], out int port))
            {
                Console.Error.WriteLine("usage: PlcSim.exe <port> <Map_Desmear.xlsx>");
                return 2;
            }
            List<SimTag> map;
            var sim = default(PlcSimServer);
            try
            {
                map = PlcSimServer.LoadMap(args[1]);
                sim = new PlcSimServer(map);
                sim.Log += msg => Console.WriteLine(DateTime.Now.ToString("HH:mm:ss.fff ") + msg);
                sim.Start(port);
            }
            catch (Exception e)
            {
                Console.Error.WriteLine("PlcSim: " + e.Message);
                return 1;
            }
            Console.WriteLine($"PlcSim: SLMP 3E binary on 127.0.0.1:{sim.Port}, {map.Count} tags from {args[1]}");
            Console.WriteLine("commands: set NAME VALUE | get NAME");
            string line;
            while ((line = Console.ReadLine()) != null)
            {
                var parts = line.Trim().Split(new[] { ' ', '\t' }, 3, StringSplitOptions.RemoveEmptyEntries);
                if (parts.Length == 0) continue;
                try
                {
                    string cmd = parts[0].ToLowerInvariant();
                    if (cmd == "set" && parts.Length >= 2)
                    {
                        sim.Set(parts[1], parts.Length == 3 ? parts[2] : "");
                        Console.WriteLine($"{parts[1]} = {sim.Get(parts[1])}");
                    }
                    else if (cmd == "get" && parts.Length == 2) Console.WriteLine($"{parts[1]} = {sim.Get(parts[1])}");
                    else Console.WriteLine("commands: set NAME VALUE | get NAME");
                }
                catch (Exception e) { Console.WriteLine("error: " + e.Message); }
            }
            Thread.Sleep(Timeout.Infinite);   // standard input closed: keep serving
            return 0;
        }
    }
}
