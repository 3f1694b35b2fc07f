/// <summary>
/// Declares nothing beyond what it inherits from its JSONPack base.
/// </summary>
public class S_RECV_UPDATE_PARTY_DATA:JSONPack
{
}
