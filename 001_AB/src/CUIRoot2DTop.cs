/*
 * Lazily creates one persistent top-layer UI root from a prefab and hands out that root, its top
 * panel and the loading controller beneath it. The Instance getter first searches for an existing
 * clone by name and instantiates the prefab only when none is found. It then reuses or attaches
 * the CUIRoot2DTop component on that root.
 */
using UnityEngine;

// 常時存在させたい時以外使わないでください
public class CUIRoot2DTop : MonoBehaviour
{
	static GameObject goUIRoot2DTop;    // UI Root (2D)Top への参照
	static GameObject goPanelTop;       // U PanelTop への参照

	static CUILoadingController ctrlLoading;	// ロード用コントローラ

	private static CUIRoot2DTop instance = null;
    public static CUIRoot2DTop Instance
	{
		get
		{
			// create unified object
			if(goUIRoot2DTop == null)
			{
				// This is the name Unity gives an instantiated prefab. When the object is found
				// this way, goPanelTop and ctrlLoading are not looked up here and keep their
				// current values.
				goUIRoot2DTop = GameObject.Find("UI Root (2D)Top(Clone)");
				if(goUIRoot2DTop == null)
				{
					GameObject prefab = Resources.Load("UI/Root2D/UI Root (2D)Top") as GameObject;
					goUIRoot2DTop = Instantiate(prefab) as GameObject;
					Global.Assert(goUIRoot2DTop != null);
					// Keeps the root alive across scene loads, so the static reference stays valid
					// after later scene changes.
					DontDestroyOnLoad(goUIRoot2DTop);

					goPanelTop = goUIRoot2DTop.transform.FindChild("CameraTop/AnchorTop/PanelTop").gameObject;
					Global.Assert(goPanelTop != null);

					ctrlLoading = goPanelTop.transform.FindChild("Loading").GetComponent<CUILoadingController>();
					Global.Assert(ctrlLoading != null);
				}
			}

			if(instance == null)
			{
				instance = goUIRoot2DTop.GetComponent<CUIRoot2DTop>();
				if(instance == null)
				{
					instance = goUIRoot2DTop.AddComponent<CUIRoot2DTop>();
					Global.Assert(instance != null);
				}
			}
			return instance;
		}
	}

	//=====================================================================================================
	// 汎用処理
	//=====================================================================================================
	//! UI Root (2D)Top へのアクセス
	public GameObject GetGoUIRoot2DTop()
	{
		return goUIRoot2DTop;
	}

	//! Panel Top へのアクセス
	public GameObject GetGoUIRoot2DTopPanel()
	{
		return goPanelTop;
	}

	//! ロード用コントローラへのアクセス
	public CUILoadingController GetUILoading()
	{
		return ctrlLoading;
	}
}
