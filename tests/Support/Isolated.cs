using System;
using System.Reflection;

// Test helper: runs a test's body in a fresh application domain, so each job starts from the
// program's start with none of the game's static state (singletons, loaded tables) left by another
// test. The body is a static method; a failure comes back as its text; the game server is stopped
// when it ends, and so is this domain's (left by a test run outside Isolated: it held the port, and
// the test's own server could not listen). The domain is left loaded: under Mono 6.8 a domain that runs the game's shared
// generic code (CUIListRoot_Page<T>.InitSub) after another domain ran it and was unloaded aborts the
// process ("mono_class_from_mono_type_internal: implement me").
public static class Isolated
{
	public static void Run(Action body)
	{
		if (body.Target != null) throw new ArgumentException("Isolated.Run takes a static method.");
		GameServer.Server.Stop();
		AppDomainSetup current = AppDomain.CurrentDomain.SetupInformation;
		var setup = new AppDomainSetup { ApplicationBase = current.ApplicationBase, ConfigurationFile = current.ConfigurationFile };
		AppDomain domain = AppDomain.CreateDomain("test " + body.Method.Name, null, setup);
		var runner = (Runner)domain.CreateInstanceAndUnwrap(typeof(Runner).Assembly.FullName, typeof(Runner).FullName);
		string failure = runner.Run(body.Method.DeclaringType.AssemblyQualifiedName, body.Method.Name);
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
