/*
 * Declares a JSONPack subclass that adds no fields or methods of its own.
 */
using ValraLix;

public class S_RECV_FRIEND_COMMAND_DATA : JSONPack
{
}
