// Stand-in for the game's server: the protocol of part event. UPDATE_EVENT comes when a story
// event ends (CEventManager.SendProtocol): the event's ID and its end processes (up to four:
// process ID and three parameters each, as CEventProcess.SetSendData fills them). The server runs
// them on its player as the client runs them on its own copy (CEventProcess.Run): event flags and
// work values, money, items (a new container for each item got, whose IDs go back to the client).
using System;
using System.Collections.Generic;
using EVENT;
using LitJson;

namespace GameServer
{
	public static class EventHandlers
	{
		/// <summary>Work value 1 holds the scene change a script reserves; "none" before the processes run.</summary>
		const int SceneChangeWork = 1;
		const int NoSceneChange = (int)TRIGGER_TYPE.NONE;

		[Handles(E_PROTO.UPDATE_EVENT)]
		static void UpdateEvent(S_SEND_UPDATE_EVENT_DATA request, S_RECV_UPDATE_EVENT_DATA reply, Session session)
		{
			User user = session.User;
			if (session.Refused(reply)) return;
			if (request.EVENT_PROCESS_PROCESS_ID == null)
			{
				reply.PROTO_RESULT = (int)E_PROTO_RESULT.LESS_PARAMETER;
				return;
			}

			var containerIds = new List<string>();
			user.EventValues[SceneChangeWork] = NoSceneChange;
			for (int i = 0; i < request.EVENT_PROCESS_PROCESS_ID.Length; i++)
			{
				int param0 = Param(request.EVENT_PROCESS_PARAM_0, i);
				int param1 = Param(request.EVENT_PROCESS_PARAM_1, i);
				switch ((PROCESS_ID)request.EVENT_PROCESS_PROCESS_ID[i])
				{
					case PROCESS_ID.FLAG_OFF:
					case PROCESS_ID.FLAG_ON:
						if (0 <= param0 && param0 < user.EventFlags.Length * 8)
						{
							int bit = 1 << (param0 & 7);
							int flags = user.EventFlags[param0 >> 3];
							user.EventFlags[param0 >> 3] = request.EVENT_PROCESS_PROCESS_ID[i] == (byte)PROCESS_ID.FLAG_ON ? flags | bit : flags & ~bit;
						}
						break;
					case PROCESS_ID.WORK_ALL_SET_VALUE:
						for (int n = 0; n < user.EventValues.Length; n++) user.EventValues[n] = param0;
						break;
					case PROCESS_ID.WORK_INC:
						if (IsWork(user, param0) && user.EventValues[param0] < int.MaxValue) user.EventValues[param0]++;
						break;
					case PROCESS_ID.WORK_DEC:
						if (IsWork(user, param0) && int.MinValue < user.EventValues[param0]) user.EventValues[param0]--;
						break;
					case PROCESS_ID.WORK_FORCE_VALUE:
						if (IsWork(user, param0)) user.EventValues[param0] = param1;
						break;
					case PROCESS_ID.ITEM_GET:
						// Param_0 is the reward table's row (its regular item), Param_1 the count.
						JsonData rows = MasterData.Table("FixedRewardData").Rows;
						if (param0 < 0 || rows == null || rows.Count <= param0 || rows[param0] == null) break;
						int itemId = (int)rows[param0]["regularItemID"];
						for (int n = 0; n < param1; n++) containerIds.Add(user.AddContainer(itemId, session.Now).Id);
						break;
					case PROCESS_ID.MONEY_GET:
						user.GameMoney = (int)Math.Min((long)user.GameMoney + (uint)param0, int.MaxValue);
						break;
					case PROCESS_ID.MONEY_LOST:
						user.GameMoney = (int)Math.Max((long)user.GameMoney - (uint)param0, 0);
						break;
					case PROCESS_ID.MONEY_FORCE_VALUE:
						user.GameMoney = param0;
						break;
				}
			}
			reply.CONTAINER_ID = containerIds.ToArray();
		}

		static int Param(int[] values, int index)
		{
			return values != null && index < values.Length ? values[index] : 0;
		}

		static bool IsWork(User user, int index)
		{
			return 0 <= index && index < user.EventValues.Length;
		}
	}
}
