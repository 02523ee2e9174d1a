/*
 * Counts how often three nested async methods, resumed after Task.Yield, record the same thread ID
 * across 100000 blocking runs, then prints that percentage with debugger and runtime details.
 */
using System;
using System.Diagnostics;
using System.Runtime.CompilerServices;
using System.Threading;
using System.Threading.Tasks;

namespace Tests
{
	class Program
	{
		static int t1, t2, t3;
		static async Task A()
		{
			await B();
			t1 = Thread.CurrentThread.ManagedThreadId;
		}
		static async Task B()
		{
			await C();
			t2 = Thread.CurrentThread.ManagedThreadId;
		}
		static async Task C()
		{
			// Forces C to suspend, so every later line in C, B and A runs as a continuation.
			await Task.Yield();
			t3 = Thread.CurrentThread.ManagedThreadId;
		}

		static void Main(string[] args)
		{
			int m = 0, n = 100000;
			for (int i = 0; i < n; i++)
			{
				A().Wait();
				if (t1 == t2 && t2 == t3)
					m++;
			}
			Console.WriteLine("Debugger: {0}", Debugger.IsAttached ? "attached" : "not attached");
			Console.WriteLine(".NET version: {0}", Environment.Version);
			Console.WriteLine("Platform: {0}", Environment.Is64BitOperatingSystem ? "64 bit" : "32 bit");
			Console.WriteLine();
			// For example, 99000 matches out of 100000 runs prints 99.00%.
			Console.WriteLine("Same ThreadId: {0:00.00}%", m * 100f / n);

			Console.ReadLine();
		}
	}
}
