// The namespace the friend replies (S_RECV_FRIEND_LIST_DATA, S_RECV_FRIEND_COMMAND_DATA) name in
// their using lines; they take nothing from it.
namespace ValraLix
{
}
