/// <summary>
/// An empty-bodied subtype of JSONPack with no fields or methods of its own.
/// </summary>
public class S_RECV_END_QUEST_DATA:JSONPack
{
}
