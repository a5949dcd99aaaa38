// Stand-in for the company's booking server and the outside web APIs: command-line start (dotnet run --project stubs/Server -- --urls http://127.0.0.1:5080).
using System;
using System.Linq;
using BeltaFen.Server;

var urls = args.SkipWhile(a => a != "--urls").Skip(1).FirstOrDefault()
    ?? args.Where(a => a.StartsWith("--urls=")).Select(a => a["--urls=".Length..]).FirstOrDefault()
    ?? "http://127.0.0.1:5080";
await using var server = await StandInServer.StartAsync(urls);
Console.WriteLine($"BeltaFen stand-in server listening on {server.Url} (Ctrl+C stops it)");
await server.WaitForShutdownAsync();
