// Stand-in for the game's server, run as a console program:
//   dotnet run --project stubs/GameServer -- PORT [announceCount announceUrl [couponUrl]]
using System;
using System.Threading;

public static class Program
{
	public static int Main(string[] args)
	{
		if (args.Length < 1)
		{
			Console.Error.WriteLine("usage: GameServer PORT [announceCount announceUrl [couponUrl]]");
			return 2;
		}
		int port = int.Parse(args[0]);
		int announceCount = args.Length > 1 ? int.Parse(args[1]) : 0;
		string announceUrl = args.Length > 2 ? args[2] : null;
		string couponUrl = args.Length > 3 ? args[3] : null;
		GameServer server = new GameServer(port, announceCount, announceUrl, couponUrl).Start();
		Console.WriteLine("game server listening on 127.0.0.1:" + server.Port);
		Thread.Sleep(Timeout.Infinite);
		return 0;
	}
}
