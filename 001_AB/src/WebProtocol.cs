using UnityEngine;
using System.Collections.Generic;
using System.Text;

/// <summary>
/// CProtocolMgr's transport, one exchange at a time: Send posts the protocol's request (a JSONPack
/// carrying the login ID and the last server random value) as JSON to CNetMgr.URL + protocol name;
/// Update advances it; once IsDone, GetJSONPack gives the reply read into the protocol's
/// S_RECV_*_DATA class, or null when the exchange failed.
/// </summary>
public class WebProtocol
{
	private WWW			m_www;
	private E_PROTO		m_eProto;
	private JSONPack	m_pack;
	private bool		m_bDone = true;

	public void Send( E_PROTO _proto, object _param )
	{
		m_eProto = _proto;
		m_pack = null;
		m_bDone = false;

		// 送信元の識別
		JSONPack send = _param as JSONPack;
		if( send != null )
		{
			send.PROTO_LLID = CConnectionMgr.Instance.LOGIN_ID;
			send.PROTO_SRAND = CConnectionMgr.Instance.SERVER_RAND;
		}

		Dictionary<string, string> headers = new Dictionary<string, string>();
		headers["Content-Type"] = "application/json";
		byte[] body = Encoding.UTF8.GetBytes( LitJson.JsonMapper.ToJson( _param ) );
		m_www = new WWW( CNetMgr.URL + _proto.ToString(), body, headers );
	}

	public void Update()
	{
		if( m_bDone || !m_www.isDone )
		{
			return;
		}

		if( string.IsNullOrEmpty( m_www.error ) )
		{
			m_pack = Read( m_www.text );
		}
		else
		{
			Debug.Log( "WebProtocol " + m_eProto + " : " + m_www.error );
		}
		m_www.Dispose();
		m_www = null;
		m_bDone = true;
	}

	public bool IsDone()
	{
		return m_bDone;
	}

	public JSONPack GetJSONPack()
	{
		return m_pack;
	}

	/// <summary>
	/// The reply as the protocol's S_RECV_*_DATA class (JSONPack where the protocol has none); null
	/// for a reply that is not such an object.
	/// </summary>
	private JSONPack Read( string text )
	{
		System.Type type = System.Type.GetType( "S_RECV_" + m_eProto + "_DATA" ) ?? typeof( JSONPack );
		try
		{
			return LitJson.JsonMapper.ToObject( text, type ) as JSONPack;
		}
		catch( System.Exception e )
		{
			Debug.Log( "WebProtocol " + m_eProto + " : " + e.Message );
			return null;
		}
	}
}
