/*
 * Makes an arrow bob back and forth along the direction it points, in step with a TweenScale on
 * the same object. Start, and then Update until a TweenScale is found, looks it up, sets its
 * duration to the bob cycle, enlarges its start scale and records the resting position. After
 * that, each frame advances a timer and reads the arrow's direction from its z rotation. It then
 * computes an offset along that direction and places the object at the rest position plus that
 * offset. If the object has been moved elsewhere, the rest position is re-based first.
 */
using UnityEngine;

public class CArrowBobbing : MonoBehaviour {

    private TweenScale friendScript;
    /// <summary>
    /// Tolerance in degrees used when matching the z rotation to 0, 90, 180 or 270.
    /// </summary>
    private const float errorNum = 0.0625f;
    private Vector2 scale;
    private Vector2 firstScale = new Vector2(1.05f, 1.05f);
    public Vector3 position;

    private float jumpScale = 1.2f;
    private float bobbingDistance = 50f;
    private float cycle = 0.4f;//必ず0ではないこと。
    /// <summary>
    /// When true, one period is two cycles, out and back. When false, the offset rises over one
    /// cycle and then snaps back to zero.
    /// </summary>
    private bool turn = true;

    private EVENT.SPECIAL direction = EVENT.SPECIAL.NONE;
    private float timer = 0;


    private Vector3 Coordinate
    {
        get{ return gameObject.transform.localPosition; }
        set{ gameObject.transform.localPosition = value; }
    }


    void Start ()
    {
        //自分にTweenScaleがあるか？
        TryGetFriendScript();
    }
	
	void Update ()
    {                
        if(friendScript != null)
        {
            //タイミングを取る
            timer += Time.deltaTime;
            // Wraps by subtracting one period so leftover time carries into the next period; with
            // turn set and cycle 0.4 the period is 0.8 seconds.
            if(timer > (turn?cycle*2:cycle))
                timer -= (turn?cycle*2:cycle);
            //矢印の方向を検出
            GetDirection();
            //変移した位置を取得
            Vector3 moved = MovedPosition();
            //position初期化ゾーン
            Check();
            //座標を代入
            Coordinate = moved + position;
        }
        else
        {
            //なかったらもう一度取ってみる
            TryGetFriendScript();
        }
	}

    /// <summary>探します</summary>
    private void TryGetFriendScript()
    {
        friendScript = gameObject.GetComponent("TweenScale") as TweenScale;
        if (friendScript != null)
        {
            friendScript.duration = cycle;
            // Taken before the start scale is enlarged, so the bob distance follows the tween's
            // original start scale.
            scale = new Vector2(friendScript.from.x, friendScript.from.y);
            friendScript.from = new Vector3(firstScale.x * scale.x, firstScale.y * scale.y, friendScript.from.z);
            //取った瞬間の座標
            position = new Vector3(gameObject.transform.localPosition.x, gameObject.transform.localPosition.y, gameObject.transform.localPosition.z);
        }
    }

    /// <summary>0、90、180、270で判定するよ、誤差あるけど大体当たる。</summary>
    private void GetDirection()
    {
        float angle;
        angle = gameObject.transform.localEulerAngles.z;

        //誤差ゾーン
        if (  -errorNum <= angle && angle <= errorNum)
            direction = EVENT.SPECIAL.ARROW_D;
        else if (90-errorNum <= angle && angle <= 90+errorNum)
            direction = EVENT.SPECIAL.ARROW_R;
        else if (180-errorNum <= angle && angle <= 180+errorNum)
            direction = EVENT.SPECIAL.ARROW_U;
        else if (270-errorNum <= angle && angle <= 270+errorNum)
            direction = EVENT.SPECIAL.ARROW_L;
        else//ならないはず
            direction = EVENT.SPECIAL.NONE;
    }

    /// <summary>タイマーに対応した座標を返す。</summary>
    private Vector3 MovedPosition()
    {
        if (cycle != 0)
        {
            // With turn set, the value rises from 0 to 1 over the first cycle and falls back over
            // the second; e.g. timer 0.6 with cycle 0.4 gives 1 - (1.5 - 1) = 0.5.
            float valueNum = turn?((timer / cycle < 1f) ? timer / cycle : 1f - (timer / cycle - 1f)) : timer / cycle;
            // Offset along the arrow's direction times 50 times the stored scale; e.g. ARROW_D,
            // value 0.5 and scale.y 1 give y = -25. NONE gives no offset.
            Vector3 distance = (direction == EVENT.SPECIAL.ARROW_D) ? new Vector3(0f, -valueNum * bobbingDistance * scale.y, 0f) : ((direction == EVENT.SPECIAL.ARROW_R) ? new Vector3(valueNum * bobbingDistance * scale.x, 0f, 0f) : ((direction == EVENT.SPECIAL.ARROW_U) ? new Vector3(0f, valueNum * bobbingDistance * scale.y, 0f) : ((direction == EVENT.SPECIAL.ARROW_L) ? new Vector3(-valueNum * bobbingDistance * scale.x, 0f, 0f) : new Vector3(0f, 0f, 0f))));
            return distance;
        }
        return new Vector3(0f ,0f ,0f);
    }

    /// <summary>念のためしとくよ、確か昔は問題あったんだけどな・と。</summary>
    private void Check()
    {
        //現在の座標
        Vector3 now = Coordinate;
        // Coordinate still holds last frame's placement. A gap of a full bobbing distance or more
        // on either axis means something else moved the object, so its current spot becomes the
        // new rest position.
        Vector2 temp = new Vector2(now.x - position.x, now.y - position.y);
        if (Mathf.Abs(temp.x) < bobbingDistance * scale.x && Mathf.Abs(temp.y) < bobbingDistance * scale.y)
        {
            return;
        }

        //初期化ゾーン
        position = new Vector3(now.x, now.y, now.z);
    }

    public void SetOriginPosition(Vector2 vector)
    {
        if (position.x != vector.x || position.y != vector.y)
        {
            // Keeps the current z and jumps the object straight to the new origin.
            position = new Vector3(vector.x, vector.y, Coordinate.z);
            //現在の座標
            Coordinate = position;
        }
    }
}
