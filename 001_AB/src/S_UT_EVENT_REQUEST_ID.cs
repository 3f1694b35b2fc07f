/// <summary>
/// LINK and EP hold values tied to the request IDs in ID. Print logs the three array objects.
/// </summary>
public class S_UT_EVENT_REQUEST_ID
{
	public int[]	ID;					//	触れさせるrequestId
	public int[]	LINK;				//	requestIdに紐づけられたeventId
	public int[]	EP;					//	requestIdに紐づけられたereventNo
	
	public void Print()
	{
		UnityEngine.Debug.Log(ID);
		UnityEngine.Debug.Log(LINK);
		UnityEngine.Debug.Log(EP);
	}
}
