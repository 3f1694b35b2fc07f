/*
 * Shows temporary on-screen text messages in Unity. Toast.Show creates a GameObject with a
 * ToastObj, sets its text, style and position, calls ShowToast to size and place it, and schedules
 * its destruction after the duration. ToastObj draws its label on every OnGUI pass once shown, and
 * destroys itself when the application pauses. Toast keeps the most recent toast so the next one
 * can be stacked below it.
 */
using UnityEngine;

namespace Ixdalor.UnitySDK.Sample {
    public class ToastObj : MonoBehaviour
    {
	
        /// <summary>
        /// Shared by all toasts; each ShowToast raises it, and Show reads it to decide whether to
        /// stack.
        /// </summary>
        public static int displayingCount;
        private bool displayed;

        public Rect toastRect { get; private set; }
        public string Text { get; set; }
        public GUIStyle TextGUIStyle{ get; set; }
        public Vector2 TextPosition{ get; set; }

        void OnGUI(){
            if (displayed) {
                GUI.Label (toastRect, new GUIContent (Text), TextGUIStyle);
            }

        }

        void OnDestroy () {
        }

        /// <summary>
        /// Text, TextGUIStyle and TextPosition must be set first, because GetTextRect reads them;
        /// OnGUI draws nothing before this call.
        /// </summary>
        public void ShowToast() {
            displayed = true;
            toastRect = GetTextRect();
            displayingCount++;
        }

        /// <summary>
        /// Pads the measured text and caps it to the screen. For a 200x30 text: 260 wide and 54
        /// high, or 66 high past 60 characters. A zero x centres it (on a 1000-wide screen, x =
        /// 370), and a zero y becomes 5.
        /// </summary>
        protected Rect GetTextRect() {
            Rect result = new Rect();
            Vector2 textSize = this.TextGUIStyle.CalcSize(new GUIContent(Text));

            result.width = textSize.x * 1.3f;
            result.height = textSize.y * 1.8f;
            if (Text.Length > 60) {
                result.height = textSize.y * 2.2f;
            }

            if(result.width > Screen.width) {
                result.width = Screen.width;
            }
            if(result.height > Screen.height * 0.8f) {
                result.height = Screen.height * 0.8f;
            }

            float x = TextPosition.x;
            if(x == 0) {
                x = (Screen.width - result.width) / 2;
            }
            result.x = x;

            float y = TextPosition.y;
            if(y == 0) {
                y = 5;
            }
            result.y = y;

            return result;
        }

        void OnApplicationPause(bool pauseStatus){
            if (pauseStatus) {
                Object.DestroyObject (gameObject);
            }
        }
		
    }


    public class Toast
    {
        static Vector2 defaultPosition = Vector2.zero;
        static GUIStyle defaultStyle;
        static ToastObj lastToastObj;

        static Toast(){
            defaultStyle = new GUIStyle();
            defaultStyle.normal.textColor = Color.white;
            defaultStyle.fontSize = 24;
            defaultStyle.alignment = TextAnchor.MiddleCenter;
        }

        /* Sample toast */
        public static void Show(string text)
        {
            if (string.IsNullOrEmpty(text))
                return;
            Show(text, defaultPosition, defaultStyle);
        }


        /*Customable toast
         text: text will express
         position: toast appear position in the screen
         style: style for text
         duration: duration time
         overlapMode: if true , the toast is placed below the last toast still shown
        */
        public static void Show(string text, Vector2 position, GUIStyle style, float duration = 5.0f, bool overlapMode = true)
        {
            // A destroyed last toast compares equal to null under Unity's object equality, so it
            // is not stacked under.
            if (overlapMode && lastToastObj != null && ToastObj.displayingCount >= 1) {
                // x is zero, so the stacked toast is centred; it sits 3 pixels below the last one.
                position = new Vector2 (0.0f, lastToastObj.toastRect.y + lastToastObj.toastRect.height + 3.0f);
            }

            ToastObj t = new GameObject().AddComponent<ToastObj>();
            t.name = "Toast" + t.GetHashCode();
            t.Text = text;

            // This changes the passed GUIStyle itself, so the caller's style and the shared
            // default keep this font size.
            if (text.Length > 100) {
                style.fontSize = 16;
            } else {
                style.fontSize = 24;
            }

            t.TextGUIStyle = style;
            t.TextPosition = position;
            t.ShowToast ();

            lastToastObj = t;
            
            Object.DestroyObject (t.gameObject, duration);
        }
    }
}
