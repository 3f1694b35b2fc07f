// Stand-in for the Unity engine (UnityEngine.dll): the profiler's memory figures (this process's
// own) and the device's network ping (a real ICMP echo through System.Net; time -1 when it fails).
using System;
using System.Threading.Tasks;

namespace UnityEngine
{
	public static class Profiler
	{
		public static uint usedHeapSize { get { return (uint)Math.Min(uint.MaxValue, GC.GetTotalMemory(false)); } }
		public static bool enabled { get; set; }
	}

	public sealed class Ping
	{
		readonly Task<int> reply;
		public Ping(string address)
		{
			ip = address;
			reply = Task.Run(() =>
			{
				try
				{
					using (var pinger = new System.Net.NetworkInformation.Ping())
					{
						var r = pinger.Send(address, 2000);
						return r.Status == System.Net.NetworkInformation.IPStatus.Success ? (int)r.RoundtripTime : -1;
					}
				}
				catch (Exception) { return -1; }
			});
		}
		public string ip { get; private set; }
		public bool isDone { get { return reply.IsCompleted; } }
		public int time { get { return isDone ? reply.Result : -1; } }
		public void DestroyPing() { }
	}
}
