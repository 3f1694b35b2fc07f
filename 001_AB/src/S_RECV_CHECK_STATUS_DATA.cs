/*
 * Two reply types built on JSONPack; the status reply adds an IP string.
 */
using UnityEngine;

public class S_RECV_CHECK_STATUS_DATA : JSONPack{
	public string IP;
	public S_RECV_CHECK_STATUS_DATA(){
	}
}

public class S_RECV_CHECK_ASSETS_DATA : JSONPack{
	public S_RECV_CHECK_ASSETS_DATA(){
	}
}
