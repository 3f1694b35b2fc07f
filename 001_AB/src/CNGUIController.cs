/*
 * Animates alpha, scale and position of an NGUI widget on this object from inspector-set keyframe
 * lists. Each keyframe turns the elapsed timer into 0 to 1 progress through its time window,
 * shapes that with a curve, and lerps from begin to end. Outside the window it gives its before or
 * after value. Every frame, Update applies the value from the first keyframe in each list that has
 * started, then advances the timer. LateUpdate restarts the timer when looping, or removes this
 * component once the timer passes finish.
 */
using UnityEngine;
using System.Collections.Generic;

public class CNGUIController : MonoBehaviour {

    public float finish = 0;
    public bool isLoop;

    //型:移動開始時間からの開始比率
    [System.Serializable]
    public class Ctime
    {
        public float begin = 0;
        public float end = 0;

        /// <summary>
        /// Example: begin 1, end 3, now 2 gives 0.5. Any time before begin gives 0 and any time
        /// after end gives 1.
        /// </summary>
        public float Progression(float now)
        {
            return (now < begin)? 0 :
            (now > end)? 1 :
                (now - begin) / (end - begin);
        }
    }
    [System.Serializable]
    public class Ctype
    {

        public enum TYPE{
            NORMAL,
            SQUARE,
            BAR_SQUARE,
        }
        public TYPE type;

        /// <summary>
        /// At progress 0.5, NORMAL gives 0.5, SQUARE gives 0.25 (eases in) and BAR_SQUARE gives
        /// 0.75 (eases out); all three map 0 to 0 and 1 to 1.
        /// </summary>
        public float Coefficient(float progression){
            float ret;
            switch(type){
            case TYPE.NORMAL:
                ret = progression;
                break;
            case TYPE.SQUARE:
                ret = progression * progression;
                break;
            case TYPE.BAR_SQUARE:
                ret = (2f - progression) * progression;
                break;
            default:
                ret = 0;
                break;
            }
            return ret;
        }
    }

    [System.Serializable]
    public class Calpha
    {
        public Ctime time;
        public Ctype type;
        public float before = 0;
        public float begin = 0;
        public float end = 0;
        public float after = 0;

        public float Alpha(float now)
        {
            float pro = time.Progression(now);
            // Progress of exactly 0 or 1 returns before or after rather than begin or end, so the
            // value jumps at the window edges when these differ.
            return (pro == 0) ? before :
            (pro == 1) ? after :
                Mathf.Lerp(begin, end, type.Coefficient(pro));
        }
    }
    public List<Calpha> alpha;


    [System.Serializable]
    public class Cscale
    {
        public Ctime time;
        public Ctype type;
        public Vector2 before;
        public Vector2 begin;
        public Vector2 end;
        public Vector2 after;

        public Vector2 Scale(float now)
        {
            float pro = time.Progression(now);
            float coe = type.Coefficient(pro);
            return (pro == 0) ? before :
            (pro == 1) ? after :
                new Vector2(
                    Mathf.Lerp(begin.x, end.x, coe),
                    Mathf.Lerp(begin.y, end.y, coe)
                    );
        }
    }
    public List<Cscale> scale;


    [System.Serializable]
    public class Cposition
    {
        public Ctime time;
        public Ctype type;
        public Vector2 before;
        public Vector2 begin;
        public Vector2 end;
        public Vector2 after;

        public Vector2 Position(float now)
        {
            float pro = time.Progression(now);
            float coe = type.Coefficient(pro);
            return (pro == 0) ? before :
            (pro == 1) ? after :
                new Vector2(
                    Mathf.Lerp(begin.x, end.x, coe),
                    Mathf.Lerp(begin.y, end.y, coe)
                );
        }
    }
    public List<Cposition> position;



    //GameObjectのNGUIコンポーネントの種類に応じて値を変更するクラス
    class CNGUIchanger
    {
        enum TYPE
        {
            LABEL,
            SPRITE,
            TEXTURE,
            NUM
        }
        private GameObject target;
        private UILabel label;
        private UISprite sprite;
        private UITexture texture;
        private TYPE type = TYPE.NUM;

        /// <summary>
        /// Only one widget type is used. It is looked up in label, sprite, texture order. Sprite
        /// and texture are still null at the first test, so the label is always looked for first.
        /// With no widget, alpha changes are ignored, but scale and position still apply.
        /// </summary>
        public CNGUIchanger(GameObject target)
        {
            this.target = target;
            if(target != null){
                label = (sprite == null && texture == null)? target.GetComponent("UILabel") as UILabel : null;
                sprite = (label == null && texture == null)? target.GetComponent("UISprite") as UISprite : null;
                texture = (sprite == null && label == null)? target.GetComponent("UITexture") as UITexture : null;
                type = (label != null)? TYPE.LABEL :
                    (sprite != null)? TYPE.SPRITE :
                        (texture != null)? TYPE.TEXTURE : 
                        TYPE.NUM;
            }
        }
        public void ChangeAlpha(float alpha){
            switch(type){
            case TYPE.LABEL:
                label.alpha = alpha;
                break;
            case TYPE.SPRITE:
                sprite.alpha = alpha;
                break;
            case TYPE.TEXTURE:
                texture.alpha = alpha;
                break;
            }
        }
        public void ChangeScale(Vector2 scale){
            // Keeps the current z; the same holds for ChangePosition.
            target.transform.localScale = new Vector3(scale.x, scale.y, target.transform.localScale.z);
        }
        public void ChangePosition(Vector2 position){
            target.transform.localPosition = new Vector3(position.x, position.y, target.transform.localPosition.z);
        }
    }
    CNGUIchanger target;
    class Cnow
    {
        /// <summary>
        /// -1 means unset. The value comes from the first keyframe in list order whose begin is
        /// strictly before time, so list order decides which keyframe wins. A computed alpha of
        /// exactly -1 is treated as unset and skipped by Update.
        /// </summary>
        public float GetAlpha(List<Calpha> alphas, float time){
            float alpha = -1f;
            alphas.ForEach(
                (Calpha a)=>{
                    // The strict less-than means a keyframe with begin 0 is skipped on the first
                    // frame, while the timer is still 0.
                    if(alpha == -1f && a.time.begin < time)
                        alpha = a.Alpha(time);
                }
            );
            return alpha;
        }
        public Vector2 GetScale(List<Cscale> scales, float time){
            Vector2 scale = new Vector2(-1f,-1f);
            scales.ForEach(
                (Cscale s)=>{
                    if(scale.x == -1f && scale.y == -1f && s.time.begin < time)
                        scale = s.Scale(time);
                }
            );
            return scale;
        }
        public Vector2 GetPosition(List<Cposition> positions, float time){
            Vector2 position = new Vector2(-1f,-1f);
            positions.ForEach(
                (Cposition p)=>{
                    if(position.x == -1f && position.y == -1f && p.time.begin < time)
                        position = p.Position(time);
                }
            );
            return position;
        }

    }
    Cnow now = new Cnow();

    float timer = 0;

	void Start () {
        target = new CNGUIchanger(gameObject);
        timer = 0;
    }
	
	void Update () {

        // Values are read at the current timer, which is advanced only afterwards.
        float nowAlpha = now.GetAlpha(alpha, timer);
        Vector2 nowScale = now.GetScale(scale, timer);
        Vector2 nowPosition = now.GetPosition(position, timer);

        if(nowAlpha != -1f)
            target.ChangeAlpha(nowAlpha);
        if(nowScale.x != -1f && nowScale.y != -1f)
            target.ChangeScale(nowScale);
        if(nowPosition.x != -1f && nowPosition.y != -1f)
            target.ChangePosition(nowPosition);

        timer += Time.deltaTime;
    }

    void LateUpdate(){
        // With finish left at 0, a non-looping controller removes itself after its first frame.
        // Destroy(this) removes only this component, not the GameObject.
        if(finish < timer){
            if(isLoop){
                timer = 0;
            }else{
                Destroy(this);
            }
        }
    }
}
