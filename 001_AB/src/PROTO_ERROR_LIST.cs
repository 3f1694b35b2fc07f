/// <summary>
/// Protocol numbers shown in the error message of a failed exchange (WebUtil.GetErrorString).
/// </summary>
public enum PROTO_ERROR_LIST
{
	SYNC_PLAYER_DATA	= (int)E_PROTO.SYNC_PLAYER,
	PRESENT_LIST		= (int)E_PROTO.PRESENT_LIST,
	FRIEND_LIST			= (int)E_PROTO.FRIEND_LIST,
	UPDATE_EDIT			= (int)E_PROTO.UPDATE_EDIT,
	CHECK_EVENTREQUEST	= (int)E_PROTO.CHECK_EVENTREQUEST,
}
