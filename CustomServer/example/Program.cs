// Connects with the id given and prints the answer to each line of input, a custom operation.
using System;
using System.Threading;

class Program
{
	static int Main(string[] args)
	{
		var client = new CustomServer.Client(args[0]);
		string answer = null;
		client.ResponseReceived += data => answer = data;
		client.Connect();
		// Each wait ends after five seconds.
		Func<Func<bool>, bool> serviceUntil = done =>
		{
			for (int i = 0; i < 500 && !done(); i++)
			{
				client.Service();
				Thread.Sleep(10);
			}
			return done();
		};
		if (!serviceUntil(() => client.IsConnected))
		{
			Console.WriteLine("Could not connect.");
			return 1;
		}
		Console.WriteLine("Connected as " + args[0]);
		string line;
		while ((line = Console.ReadLine()) != null)
		{
			answer = null;
			client.OpCustom(line);
			Console.WriteLine(serviceUntil(() => answer != null) ? answer : "No answer.");
		}
		client.Disconnect();
		serviceUntil(() => !client.IsConnected);
		Console.WriteLine(client.IsConnected ? "Still connected." : "Disconnected.");
		return 0;
	}
}
