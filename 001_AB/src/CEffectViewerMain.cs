/*
 * Effect viewer scene. It loads monster model 1 and a textured ground, and keeps the main camera
 * orbiting the origin using inspector values. It lists effect IDs with Play buttons for either
 * world or UI playback. The mode decides which ID range is listed and whether the model and ground
 * are shown. The camera preset picks the orthographic size. ResetCamera runs in Start and again in
 * every Update, so inspector edits to angle and distance take effect live.
 */
using UnityEngine;

public class CEffectViewerMain : MonoBehaviour {

	/// <summary>
	/// Orthographic sizes that ResetCamera indexes by the CAMERA value, so their order must match
	/// the enum order.
	/// </summary>
	public const float DEFAULT_CAMERA_SIZE	= 3.5f;
	public const float FAR_CAMERA_SIZE	    = 5.5f;
    public const float VERY_FAR_CAMERA_SIZE = 12.5f;
	public float	cameraRotationX;
	public float	cameraRotationY;
	public float	cameraDistance;

	private Vector3	cameraOffset;
	private enum CAMERA {
		NORMAL,
		FAR,
        VERY_FAR,
		NUM
	}
	private enum MODE {
		NORMAL,
		UI,
		NUM
	}
	public GUISkin skin;
	private MODE mode;
	private CAMERA viewerCamera;
	/// <summary>
	/// Button captions indexed by enum value, so the array lengths are tied to the NUM members.
	/// </summary>
	private static	string[]	modeName = new string[(int)MODE  .NUM] {"通常", "UI"};
	private static  string[]    cameraName  = new string[(int)CAMERA.NUM]{"通常カメラ", "遠距離カメラ","超遠距離カメラ(forTEST)"};
	private bool	visible = true;
	private CModel model;
	/// <summary>
	/// One scroll position per MODE, so switching mode restores that list's own position.
	/// </summary>
	private Vector2[]	scroll		= new Vector2[2];
	/// <summary>
	/// Inclusive first and last EFFECT_ID for each mode: NORMAL lists 0 to 91 and UI lists 92 to
	/// 134.
	/// </summary>
	private static	int[,] startEnd	= new int[2,2] { {  0,  91},
													 { 92, 134},
													};
	private GameObject ground;
	// Use this for initialization
	void Start () {
		CGameData.Initialize();
		ResetCamera();

		// モンスターモデルのロード（CreateMonsterModelはロード済みのプレハブを使う）
		CMonsterModelLoader.Initialize();
		CMonsterModelLoader.Add(1);
		// Load returns true while work remains, so this loop loads the prefab synchronously before
		// CreateMonsterModel needs it.
		while(CMonsterModelLoader.Load()) {}
		model=CSingleton<CModelManager>.Instance.CreateMonsterModel(1);
		model.model.transform.SetLocalRotXY(0, 270);

		var instance = Resources.Load("Quest/Ground",typeof(GameObject)) as GameObject;
		// The ground ID is formatted to four digits, so 1 gives the path Quest/Ground/0001/Ground.
		var texture = (Texture)Resources.Load(string.Format("Quest/Ground/{0:0000}/Ground",(System.UInt32)1),typeof(Texture));
		// The ground is turned 90 degrees about X and by the starting camera yaw about Y.
		ground = GameObject.Instantiate(instance,Vector3.zero,Quaternion.Euler(90,cameraRotationY,0)) as GameObject;
		ground.renderer.material.mainTexture = texture;

	}
	
	// Update is called once per frame
	void Update () {
		ResetCamera();
	}
	void OnGUI() {
		GUI.skin=skin;
		if(GUILayout.Button("visible", GUILayout.ExpandWidth(false))) {
			visible = !visible;
		}
		if(!visible) {
			return;
		}
		GUILayout.BeginHorizontal();
		for(int i=0;i<(int)MODE.NUM;i++) {
			if(GUILayout.Button(modeName[i])) {
				mode = (MODE)i;
			}
		}
		GUILayout.EndHorizontal();

		// The model and ground are hidden in UI mode, so only UI effects are visible.
		model.model.SetActive( mode==MODE.NORMAL );
		ground.SetActive( mode==MODE.NORMAL );
		GUILayout.BeginArea(new Rect(0,100, Screen.width, Screen.height-100));
		GUILayout.BeginHorizontal();
		GUILayout.Label(modeName[(int)mode] + "エフェクト");
		if(mode == MODE.NORMAL) {
			if(GUILayout.Button(cameraName[(int)viewerCamera])) {
				// The preset cycles and wraps: VERY_FAR (2) plus 1 is 3, and 3 mod 3 gives NORMAL.
				viewerCamera = (CAMERA)(((int)viewerCamera + 1) % (int)CAMERA.NUM);
			}
		}
		GUILayout.EndHorizontal();
		// Stop removes only the effects that belong to the current mode.
		if(GUILayout.Button("Stop")) {
			if(mode == MODE.NORMAL) {
				CSingleton <CEffectManager>.Instance.DestroyEffectAll();
			}
			if(mode == MODE.UI) {
				CSingleton <CEffectManager>.Instance.DestroyEffectUIAll();
			}
		}
		scroll[(int)mode] = GUILayout.BeginScrollView (scroll[(int)mode]);
		for(int i=startEnd[(int)mode,0];i<=startEnd[(int)mode,1];i++) {
			GUILayout.BeginHorizontal();
			GUILayout.Label(i.ToString());
			GUILayout.Label(CSingleton<CEffectManager>.Instance.GetPrefabPath((EFFECT_ID)i));
			
			if(GUILayout.Button("Play")) {
				if( mode == MODE.NORMAL ) 
				{
					CSingleton <CEffectManager>.Instance.CreateEffect( (EFFECT_ID)i,
																		   Vector3.zero,
																		   Quaternion.identity );
				}
				if(mode == MODE.UI)
				{
					CSingleton <CEffectManager>.Instance.CreateEffectUI( (EFFECT_ID)i,
																			  Vector2.zero,
																			  true );
				}
				
				
			}
			GUILayout.EndHorizontal();
		}
		GUILayout.EndScrollView ();
		GUILayout.EndArea();
	}
	/// <summary>
	/// カメラ位置のリセット
	/// </summary>
	private void ResetCamera()
	{
		Quaternion rot = Quaternion.Euler(new Vector3(cameraRotationX, cameraRotationY, 0.0f));
		Camera.main.transform.rotation = rot;
		Camera.main.transform.position = Vector3.zero;
		
		// カメラ位置のオフセットを計算する。
		var rad0 = cameraRotationX * Mathf.PI / 180.0f;
		var rad1 = cameraRotationY * Mathf.PI / 180.0f;
		var dis = cameraDistance * Mathf.Cos(rad0);
		
		cameraOffset = new Vector3(-dis * Mathf.Sin(rad1), cameraDistance * Mathf.Sin(rad0), -dis * Mathf.Cos(rad1));
		Camera.main.transform.position += cameraOffset;

		float[] fs = {DEFAULT_CAMERA_SIZE, FAR_CAMERA_SIZE, VERY_FAR_CAMERA_SIZE};
		// The current preset indexes the sizes table.
		Camera.main.orthographicSize = fs[(int)viewerCamera];
	}
}
