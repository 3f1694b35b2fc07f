/// <summary>
/// Adds nothing to JSONPack, since the class body is empty.
/// </summary>
public class S_RECV_DEL_CONTAINER_DATA:JSONPack
{
}
