using System.Collections.Generic;
using System.IO;
using GameServer;
using UnityEngine;
using Xunit;

// CProtocolMgr's rules on every reply (through WebProtocol to the server stand-in): an app other
// than 1.490 is asked to update, and only the protocols that must not run on an old app fail (17);
// maintenance fails every protocol (19); an exchange that gets no reply reaches the error callback
// with null.
public class ProtocolRulesTests
{
	static readonly List<string> calls = new List<string>();
	static readonly List<JSONPack> errors = new List<JSONPack>();

	static void Boot()
	{
		Engine.Reset();
		Player.Host.Boot(Path.Combine(Path.GetTempPath(), "ab-tests-net-" + Path.GetRandomFileName()));
	}

	static void Exchange(E_PROTO proto, JSONPack send)
	{
		calls.Clear();
		errors.Clear();
		CProtocolMgr.RegCallBack(proto,
			(p, param) => { calls.Add("ok"); return true; },
			(p, param) => { calls.Add("error"); errors.Add((JSONPack)param); return true; });
		CProtocolMgr.Send(proto, send);
		Assert.True(Session.RunUntil(() => calls.Count > 0, 60));
	}

	[Fact]
	public void AnOldAppIsAskedToUpdateAndOnlyTheProtocolsThatMustNotRunOnItFail() { Isolated.Run(AnOldAppBody); }

	static void AnOldAppBody()
	{
		Boot();
		Server.AppMinorVersion = 491;
		Exchange(E_PROTO.UPDATE_PARTY, new S_SEND_UPDATE_PARTY_DATA());
		Assert.Equal("error", calls[0]);
		Assert.Equal((int)E_PROTO_RESULT.INVALID_APP_VERSION, errors[0].PROTO_RESULT);
		Assert.Equal(CNetMgr.E_APP_STATE.APP_UPDATE, CNetMgr.APP_STATE);

		Exchange(E_PROTO.CHECK_USER, new JSONPack());
		Assert.Equal("ok", calls[0]);
	}

	[Fact]
	public void MaintenanceFailsEveryProtocol() { Isolated.Run(MaintenanceBody); }

	static void MaintenanceBody()
	{
		Boot();
		Server.Maintenance = true;
		Exchange(E_PROTO.VERSION, new S_SEND_VERSION_DATA());
		Assert.Equal("error", calls[0]);
		Assert.Equal((int)E_PROTO_RESULT.SERVER_MAINTENANCE, errors[0].PROTO_RESULT);
		Assert.Equal(CNetMgr.E_APP_STATE.MAINTENANCE, CNetMgr.APP_STATE);
	}

	[Fact]
	public void AnExchangeWithoutAReplyReachesTheErrorCallbackWithNull() { Isolated.Run(NoReplyBody); }

	static void NoReplyBody()
	{
		Boot();
		Server.Stop();
		Exchange(E_PROTO.CHECK_USER, new JSONPack());
		Assert.Equal("error", calls[0]);
		Assert.Null(errors[0]);
	}
}
