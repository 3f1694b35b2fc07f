using System;
using System.Reflection;

// Test helper: runs a test's body in a fresh application domain, so each job starts from the
// program's start with none of the game's static state (singletons, loaded tables) left by another
// test. The body is a static method; a failure comes back as its text; the game server is stopped
// before the domain is made and before it is unloaded.
public static class Isolated
{
	public static void Run(Action body)
	{
		if (body.Target != null) throw new ArgumentException("Isolated.Run takes a static method.");
		// A game server left listening in this domain by a test run outside Isolated holds the
		// port: the body's client would talk to it (another data folder, other players).
		GameServer.Server.Stop();
		AppDomainSetup current = AppDomain.CurrentDomain.SetupInformation;
		var setup = new AppDomainSetup { ApplicationBase = current.ApplicationBase, ConfigurationFile = current.ConfigurationFile };
		AppDomain domain = AppDomain.CreateDomain("test " + body.Method.Name, null, setup);
		string failure;
		try
		{
			var runner = (Runner)domain.CreateInstanceAndUnwrap(typeof(Runner).Assembly.FullName, typeof(Runner).FullName);
			failure = runner.Run(body.Method.DeclaringType.AssemblyQualifiedName, body.Method.Name);
		}
		finally
		{
			AppDomain.Unload(domain);
		}
		if (failure != null) throw new Xunit.Sdk.XunitException(failure);
	}

	sealed class Runner : MarshalByRefObject
	{
		public string Run(string type, string method)
		{
			try
			{
				Type.GetType(type).GetMethod(method, BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic).Invoke(null, null);
				return null;
			}
			catch (TargetInvocationException e) { return e.InnerException.ToString(); }
			finally { GameServer.Server.Stop(); }
		}
	}
}
