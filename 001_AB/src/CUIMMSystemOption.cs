/*
 * Option screen with sliders for BGM, sound-effect and voice volume. Create reads the three
 * current volumes from CSoundManager, positions each slider and fills its value label. Update runs
 * every frame, converts each slider back to a volume step and, only when the step changed, updates
 * the label and applies the new volume to CSoundManager. Volumes are saved once, when the header's
 * return button (user ID -1) is clicked.
 */
using UnityEngine;

//オプションUI.
public class CUIMMSystemOption : CUIParts
{
	/// <summary>
	/// Holds the last applied step for each channel; Update compares the slider-derived value
	/// against it so an unchanged volume is not reapplied every frame.
	/// </summary>
	private VOLUME bgmVolume;
	private UILabel bgmValueLabel;
	private UISlider bgmVolumeSlider;

	private VOLUME seVolume;
	private UILabel seValueLabel;
	private UISlider seVolumeSlider;
	
	private VOLUME voiceVolume;
	private UILabel voiceValueLabel;
	private UISlider voiceVolumeSlider;

	public CUIMMSystemOption()
	{
	}
	
	/// <summary>
	/// ボタンタッチ
	/// </summary>
	/// <param name="userId">COMMAND</param>
	public override void OnClick(int userId)
	{
		// Only the header return button uses a negative ID (set in Create), so volumes are saved
		// once on leaving rather than on every slider move.
		if (userId < 0) {
			// 戻る場合は保存する
			CSoundManager.Instance.SaveVolume();
		}
	}
	public override void InitSub()
	{
	}

	/// <summary>
	/// in演出が開始する直前に実行される.
	/// </summary>
	public override void ExecuteAnimIn()
	{
		base.ExecuteAnimIn();
		// uiPartsList[1] is the body holding BaseSprite; the header at index 0 is not slid.
		SetAnimationSlideRight(true, new GameObject[]{uiPartsList[1]});
	}
	
	/// <summary>
	/// out演出が開始する直前に実行される.
	/// </summary>
	public override void ExecuteAnimOut()
	{
		base.ExecuteAnimOut();
		SetAnimationSlideRight(false, new GameObject[]{uiPartsList[1]});
	}

	public class Description
	{
	}

	public virtual void Create(Description description)
	{
		//①メインヘッダー.
		CUIMainHeader header = uiPartsList[0].GetComponent<CUIMainHeader>();
		
		// The -1 user ID sends the return button into OnClick's save branch.
		CUIMainHeader.Description hdel = new CUIMainHeader.Description("オプション")
			.AddReturn(CUIManager.UI_PARTS_ID.MM_SYSTEM_OPTION, -1)
				.SetPosition(new Vector3(0f, 314f, 0f));
		
		header.Create(hdel);
		
		bgmVolume = CSoundManager.Instance.GetVolumeBGM();
		seVolume = CSoundManager.Instance.GetVolumeSE();
		voiceVolume = CSoundManager.Instance.GetVolumeVoice();
		
		Transform child = uiPartsList[1].transform.FindChild("BaseSprite"); 
		
		Transform trans = null;
		
		trans = child.FindChild("BGMLabel");
		UILabel lbl = trans.GetComponent<UILabel>();
		lbl.color = FontColor.Normal;
		
		trans = child.FindChild("BGMVolumeSlider");
		bgmVolumeSlider = trans.GetComponent<UISlider>();
		// The volume's integer value divided by 10 gives the slider position, so 7 gives 0.7;
		// Update reverses this conversion.
		bgmVolumeSlider.value = (int)bgmVolume / 10f; 

		trans = child.FindChild("BGMValueLabel");
		bgmValueLabel = trans.GetComponent<UILabel>();

		// Zero shows as "OFF", and any other value shows as its number.
		bgmValueLabel.text = (int)bgmVolume > 0 ? ((int)bgmVolume).ToString() : "OFF";
		bgmValueLabel.color = FontColor.Normal;
		
		trans = child.FindChild("SELabel");
		lbl = trans.GetComponent<UILabel>();
		lbl.color = FontColor.Normal;
		
		trans = child.FindChild("SEVolumeSlider");
		seVolumeSlider = trans.GetComponent<UISlider>();
		seVolumeSlider.value = (int)seVolume / 10f;
		
		trans = child.FindChild("SEValueLabel");
		seValueLabel = trans.GetComponent<UILabel>();
		seValueLabel.text = (int)seVolume > 0 ? ((int)seVolume).ToString() : "OFF";
		seValueLabel.color = FontColor.Normal;
		
		trans = child.FindChild("VoiceLabel");
		lbl = trans.GetComponent<UILabel>();
		lbl.color = FontColor.Normal;

		trans = child.FindChild("VoiceVolumeSlider");
		voiceVolumeSlider = trans.GetComponent<UISlider>();
		voiceVolumeSlider.value = (int)voiceVolume / 10f; 
		
		trans = child.FindChild("VoiceValueLabel");
		voiceValueLabel = trans.GetComponent<UILabel>();

		voiceValueLabel.text = (int)voiceVolume > 0 ? ((int)voiceVolume).ToString() : "OFF";
		voiceValueLabel.color = FontColor.Normal;
	}

	/// <summary>
	/// 各サウンドの音量更新
	/// </summary>
	public override void Update() {
		// Adding 0.05 before scaling rounds to the nearest step, because the cast truncates. A
		// slider at 0.6999 gives 7.499, which becomes 7. A slider at 0.46 gives 5.1, which becomes
		// 5. A slider at 1.0 gives 10.5, which becomes 10.
		VOLUME newBgmVolume = (VOLUME)(10f * (bgmVolumeSlider.value + 0.05f));
		if (bgmVolume != newBgmVolume) {
			bgmVolume = newBgmVolume;
			bgmValueLabel.text = (int)bgmVolume > 0 ? ((int)bgmVolume).ToString() : "OFF";
			CSoundManager.Instance.SetVolumeBGM(bgmVolume);
		}
			
		VOLUME newSeVolume = (VOLUME)(10f * (seVolumeSlider.value + 0.05f));
		if (seVolume != newSeVolume) {
			seVolume = newSeVolume;
			seValueLabel.text = (int)seVolume > 0 ? ((int)seVolume).ToString() : "OFF";
			CSoundManager.Instance.SetVolumeSE(seVolume);
		}
			
		VOLUME newVoiceVolume = (VOLUME)(10f * (voiceVolumeSlider.value + 0.05f));
		if (voiceVolume != newVoiceVolume) {
			voiceVolume = newVoiceVolume;
			voiceValueLabel.text = (int)voiceVolume > 0 ? ((int)voiceVolume).ToString() : "OFF";
			CSoundManager.Instance.SetVolumeVoice(voiceVolume);
		}
	} 
}
