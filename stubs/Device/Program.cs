// Stand-in for the Android device (there is none here): the console program. It starts the app,
// then reads one command a line from standard input, echoes it and prints the screen after it.
using System;

namespace Stubs.Device
{
	public static class Program
	{
		public static void Main(string[] args)
		{
			// The app's log (logcat) goes to standard error, apart from the screen.
			System.Diagnostics.Trace.Listeners.Add(new System.Diagnostics.TextWriterTraceListener(Console.Error));
			var phone = new Phone();
			phone.Start();
			Console.WriteLine(phone.Screen());
			string line;
			while ((line = Console.ReadLine()) != null)
			{
				if (line.Trim().Length == 0)
				{
					continue;
				}
				Console.WriteLine("> " + line);
				if (line.Trim() == "quit")
				{
					break;
				}
				Console.WriteLine(phone.Do(line));
			}
		}
	}
}
