/// <summary>
/// An empty JSONPack subtype, with no fields or methods declared here.
/// </summary>
public class S_RECV_START_QUEST_DATA:JSONPack
{
}
