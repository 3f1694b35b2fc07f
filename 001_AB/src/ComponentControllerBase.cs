/*
 * Provides a shared timeline for controller components. Each UpdateBase call advances the timer
 * and removes the component once FinishTime has passed. It moves No to the next TimeInformations
 * entry when the current End has passed and the next Start has been reached. Subclasses call it
 * from Update before reading timer and No.
 */
using UnityEngine;


[System.Serializable]
public class OneTime
{
	public float Start;
	public float End;
}

public class ComponentControllerBase : MonoBehaviour
{

	public float FinishTime;
	
	public OneTime[] TimeInformations;
	
	//こいつでobjectを編集する
	protected float timer ;
	//どが変更した情報の配列番号
	protected int	No = 0;
	//総変更未回数
	public int	AllChangeCount = 1;
	

	
	//method
	//objectの変更はこいつの方で対応してください
	//----再定義する際にはかならずbase.UpdateBase() で親のUpdateを呼び出してください。
	protected void UpdateBase ()
	{
		//今のカウンター
		timer += Time.deltaTime;
		
		//objectを破棄する時間になったら 破棄
		if (FinishTime < timer) {
			// Destroy takes effect after this frame, so the rest of this update still runs.
			Destroy (this);
		}
		
		//変更情報がないならcomponentを更新しない。
		if (AllChangeCount == 0) {
			return;
		}
		
		//変更する側のプロセスは抜けている状態なので、変更する側にする必要があるかどうか調べる
		if (TimeInformations [No].End < timer) {
			//まだ変更する情報が残っている 
			if ((No + 1 != AllChangeCount) && TimeInformations [No + 1].Start <= timer) {
				// Advances at most one entry per frame.
				No++;
			}
		}
	}
	
	//カウンター0に
	public void ResetTimer ()
	{
		timer = 0;
	}
	
	
}
