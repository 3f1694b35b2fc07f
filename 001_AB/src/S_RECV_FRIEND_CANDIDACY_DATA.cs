/// <summary>
/// Reply to FRIEND_CANDIDACY: the candidate helpers, laid out as the friend list reply.
/// </summary>
public class S_RECV_FRIEND_CANDIDACY_DATA : S_RECV_FRIEND_LIST_DATA
{
}
