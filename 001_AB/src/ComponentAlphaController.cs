/*
 * Fades a UITexture, UISprite or UILabel on this object using timed entries. The base class
 * advances the timer and chooses the current entry index No. This class pairs TimeInformations[No]
 * with AlphaInformations[No], so the two arrays must line up.
 */
using UnityEngine;

[System.Serializable]
public class OneAlpha
{
	//他のComponentの子クラス内で定義しても動かない
	public enum VARIATION
	{
		X,
		X_2,
		ROOT_X,
	}
	
	public OneAlpha.VARIATION changing;
	public float Start;
	public float End;
	public float After;
}

public class ComponentAlphaController : ComponentControllerBase {
	
	public OneAlpha[] AlphaInformations;
	public float DefaultAlpha;
	
	
	//使う奴
	private float now_alpha;
	
	//objectの型
	private UITexture	Txt;
	private UISprite	Spr;
	private UILabel		Lbl;
	
	//method
	void Start () {
		// More than one reference can end up set; ChangeAlphaValue uses the first non-null one in
		// texture, sprite, label order.
		Txt = this.gameObject.GetComponent< UITexture > ();
		if( Txt == null )
		{
			Spr = this.gameObject.GetComponent< UISprite > ();
		}
		if( Spr == null )
		{
			Lbl = this.gameObject.GetComponent< UILabel > ();
		}		
	}
	
	
	void Update () 
	{
		// Runs first so timer and No are current before alpha is computed.
		UpdateBase ();
		now_alpha = GetNowAlpha ();
		ChangeAlphaValue ( now_alpha );
	}
	
	//ChangeAlpha
	void ChangeAlphaValue( float alpha ) 
	{
		//objectの型の問題
		if ( Txt != null )
		{
			Txt.alpha = alpha;
		}else if( Spr != null )
		{
			Spr.alpha = alpha;
		}else if( Lbl != null )
		{
			Lbl.alpha = alpha;
		}
	}
	
	private float GetNowAlpha()
	{
		if ( AllChangeCount == 0 ){
			return DefaultAlpha;
		}		
		// Before Start the default alpha applies, between Start and End the alpha is eased, and
		// after End it holds After. e.g. Start 1, End 3, timer 2 with ROOT_X gives progress 0.5
		// and coefficient 0.75.
		if( timer < TimeInformations[ No ].Start )
			return DefaultAlpha;
		else if( timer < TimeInformations[ No ].End )
			return Mathf.Lerp( AlphaInformations[ No ].Start, AlphaInformations[ No ].End, GetAlphaCoefficient( ( timer - TimeInformations[ No ].Start ) / ( TimeInformations[ No ].End - TimeInformations[ No ].Start ) ) ) ;
		return AlphaInformations[ No ].After;
	
	}
	
	private float GetAlphaCoefficient( float progression )
	{	
		//変化の種類によっての計算
		switch( ( int )AlphaInformations[ No ].changing ){
			case ( int )OneAlpha.VARIATION.ROOT_X:
			return ( 2.0f - progression ) * progression;
			case ( int )OneAlpha.VARIATION.X:
			return progression;
			case ( int )OneAlpha.VARIATION.X_2:
			return progression * progression;
			default:
			return progression;
		}
	}
}
