/*
 * Plays BGM, one-shot and looping SE, and per-character voice through four AudioSources that Awake
 * adds to this object. SE and voice clips live in static storage filled by a three-step load:
 * start loading, poll the wait method until it returns false, then call the finish method to copy
 * the loader's contents. BGM is loaded from Resources on demand, and Update drives its delayed
 * start and linear fade. Each channel keeps a volume step, scaled to 0..1 by GetRate, read from
 * PlayerPrefs in Awake and written by SaveVolume.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// サウンド管理
/// BGM、SE、ボイスを鳴らす。SEはCSEAssetBundleLoader、ボイスはキャラクタ毎にCVoiceAssetBundleLoaderで読み込む。
/// 音量はVOLUMEの段階で持ち、SaveVolumeでPlayerPrefsに保存する。
/// </summary>
public class CSoundManager : MonoBehaviour
{
	// ボイステーブル(キャラクタID)
	public enum E_VOICE_TABLE
	{
		/// <summary>
		/// DisposeCharacterVoice keeps only this character's clips and removes every other loaded
		/// character.
		/// </summary>
		ID_0 = 0,		// 常駐ボイス
	}

	// ボイスIDのキャラクタ毎のブロック幅
	private const int VOICE_ID_BLOCK = 10000;

	/// <summary>
	/// Awake reads these keys and SaveVolume writes them, so both must use the same strings.
	/// </summary>
	private const string PP_KEY_VOLUME_BGM		= "VolumeBGM";
	private const string PP_KEY_VOLUME_SE		= "VolumeSE";
	private const string PP_KEY_VOLUME_VOICE	= "VolumeVoice";

	private static CSoundManager instance = null;

	// 読込み中のローダー
	private static CSEAssetBundleLoader seLoader = null;
	/// <summary>
	/// Only one voice load is tracked at a time, so starting another replaces this reference.
	/// </summary>
	private static CVoiceAssetBundleLoader voiceLoader = null;

	// 読み込んだSE(SE_ID順)
	private static AudioClip[] seClips = new AudioClip[(int)SE_ID.NUM];
	// 読み込んだボイス(キャラクタID -> ボイス番号順)
	private static Dictionary<int, AudioClip[]> voiceClips = new Dictionary<int, AudioClip[]>();

	private VOLUME volumeBGM	= VOLUME.MAX;
	private VOLUME volumeSE		= VOLUME.MAX;
	private VOLUME volumeVoice	= VOLUME.MAX;

	private AudioSource bgmSource;
	private AudioSource seSource;
	private AudioSource loopSESource;
	private AudioSource voiceSource;

	/// <summary>
	/// BGM_ID.NUM means no BGM is current, which lets PlayBGM restart any id.
	/// </summary>
	private BGM_ID currentBGM = BGM_ID.NUM;
	private float bgmFadeTime;		// フェードにかかる時間
	private float bgmFadeTimer;		// フェードの残り時間
	private float bgmDelay;			// 鳴らし始めるまでの時間
	private bool  bgmFadeOut;		// フェードアウト中か

	/// <summary>SoundManagerを取得する</summary>
	public static CSoundManager Instance
	{
		get {
			if( null == instance )
			{
				instance = (CSoundManager)FindObjectOfType( typeof(CSoundManager) );

				if( null == instance )
				{
					instance = CEternalGameObject.GetEternalGameObject().AddComponent<CSoundManager>();
				}
			}
			return instance;
		}
	}

	void Awake()
	{
		// Separate sources let BGM, one-shot SE, looping SE and voice be stopped and set to
		// different volumes independently.
		bgmSource		= gameObject.AddComponent<AudioSource>();
		bgmSource.loop	= true;
		seSource		= gameObject.AddComponent<AudioSource>();
		loopSESource	= gameObject.AddComponent<AudioSource>();
		loopSESource.loop = true;
		voiceSource		= gameObject.AddComponent<AudioSource>();

		// 保存されている音量
		volumeBGM	= (VOLUME)PlayerPrefsManager.GetPPInt( PP_KEY_VOLUME_BGM, (int)VOLUME.MAX );
		volumeSE	= (VOLUME)PlayerPrefsManager.GetPPInt( PP_KEY_VOLUME_SE, (int)VOLUME.MAX );
		volumeVoice	= (VOLUME)PlayerPrefsManager.GetPPInt( PP_KEY_VOLUME_VOICE, (int)VOLUME.MAX );
		bgmSource.volume	= GetRate( volumeBGM );
		seSource.volume		= GetRate( volumeSE );
		loopSESource.volume	= GetRate( volumeSE );
		voiceSource.volume	= GetRate( volumeVoice );
	}

	void Update()
	{
		// While a delay is pending, the fade does not advance. With fadeTime 2 and delay 1, the
		// music stays silent for 1 second, then starts and rises over the next 2 seconds.
		if( bgmDelay > 0f ) {
			bgmDelay -= Time.deltaTime;
			if( bgmDelay <= 0f ) {
				bgmSource.Play();
			}
			return;
		}
		if( bgmFadeTimer <= 0f ) {
			return;
		}
		bgmFadeTimer -= Time.deltaTime;
		// This is the fraction of fade time left. With fadeTime 2 and 0.5 seconds remaining, rate
		// is 0.25, so a fade-out plays at 25% and a fade-in at 75% of the set level. The timer is
		// only positive after a positive fadeTime was stored, so the divisor is not zero.
		float rate = Mathf.Clamp01( bgmFadeTimer / bgmFadeTime );
		if( bgmFadeOut ) {
			bgmSource.volume = GetRate( volumeBGM ) * rate;
			// Clearing currentBGM at the end of a fade-out lets PlayBGM start the same id again.
			if( bgmFadeTimer <= 0f ) {
				bgmSource.Stop();
				currentBGM = BGM_ID.NUM;
			}
		} else {
			bgmSource.volume = GetRate( volumeBGM ) * (1f - rate);
		}
	}

	// 音量段階を0～1の音量にする
	private static float GetRate( VOLUME volume )
	{
		// A step whose value is half of VOLUME.MAX gives 0.5, and MAX gives 1.0.
		return (float)volume / (float)VOLUME.MAX;
	}

	//----------------------------------------------------------------
	// SE
	//----------------------------------------------------------------

	// SEのファイル名
	public static string GetNameSE( SE_ID id )
	{
		return id.ToString();
	}

	// SEのローディング開始
	public static void StartLoading()
	{
		// Replaces any SE loader still in progress.
		seLoader = new CSEAssetBundleLoader();
		seLoader.StartLoading();
	}

	// SEのローディング待ち(読込み中はtrue)
	public static bool WaitLoading()
	{
		// Returns false when nothing is pending, so a polling loop ends.
		if( seLoader == null ) {
			return false;
		}
		return seLoader.WaitLoading();
	}

	// SEのローディング終了
	public static void FinishLoading()
	{
		if( seLoader == null ) {
			Global.Warn();
			return;
		}
		// Slot i matches SE_ID order. Content that is not an AudioClip becomes null, and PlaySE
		// skips null clips.
		for( int i = 0; i < seClips.Length; i++ ) {
			seClips[i] = seLoader.GetContent( i ) as AudioClip;
		}
		// Clearing the loader marks the load done, so a second FinishLoading only warns.
		seLoader = null;
	}

	public void PlaySE( SE_ID id )
	{
		if( id < 0 || id >= SE_ID.NUM ) {
			Global.Warn();
			return;
		}
		AudioClip clip = seClips[(int)id];
		if( clip == null ) {
			return;
		}
		seSource.PlayOneShot( clip, GetRate( volumeSE ) );
	}

	public void PlayLoopSE( SE_ID id )
	{
		// Replaces the current loop, because all looping SE share one source.
		loopSESource.clip = seClips[(int)id];
		loopSESource.volume = GetRate( volumeSE );
		loopSESource.Play();
	}

	public void StopLoopSE()
	{
		loopSESource.Stop();
	}

	public void StopAllSE()
	{
		seSource.Stop();
		loopSESource.Stop();
	}

	//----------------------------------------------------------------
	// BGM
	//----------------------------------------------------------------

	// fadeTime : フェードインにかかる時間 / delay : 鳴らし始めるまでの時間
	public void PlayBGM( BGM_ID id, float fadeTime, float delay = 0f )
	{
		// 同じ曲が鳴っているならそのまま
		if( id == currentBGM && !bgmFadeOut ) {
			// Only the same id that is not fading out is left alone; one that is fading out gets
			// restarted.
			return;
		}
		currentBGM		= id;
		// The clip is loaded by the enum's name on every switch.
		bgmSource.clip	= Resources.Load( "Sound/BGM/" + id.ToString(), typeof(AudioClip) ) as AudioClip;
		bgmFadeOut		= false;
		bgmFadeTime		= fadeTime;
		bgmFadeTimer	= fadeTime;
		bgmDelay		= delay;
		// With a fade, playback starts silent and Update raises the volume. Without one, the timer
		// is 0, so Update leaves the full level alone.
		bgmSource.volume = fadeTime > 0f ? 0f : GetRate( volumeBGM );
		// With a delay, Update calls Play once the delay runs out.
		if( delay <= 0f ) {
			bgmSource.Play();
		}
	}

	// fadeTime : フェードアウトにかかる時間
	public void StopBGM( float fadeTime )
	{
		if( currentBGM == BGM_ID.NUM ) {
			return;
		}
		// Cancels a pending delayed start; otherwise Update would call Play after this stop.
		bgmDelay = 0f;
		if( fadeTime <= 0f ) {
			bgmSource.Stop();
			currentBGM = BGM_ID.NUM;
			// A zero timer also cancels any fade-in in progress.
			bgmFadeTimer = 0f;
			return;
		}
		bgmFadeOut		= true;
		bgmFadeTime		= fadeTime;
		bgmFadeTimer	= fadeTime;
	}

	public void StopAll()
	{
		StopBGM( 0f );
		StopAllSE();
		voiceSource.Stop();
	}

	//----------------------------------------------------------------
	// ボイス
	//----------------------------------------------------------------

	// キャラクタのボイス数(VOICE_IDの"名前_NUM")
	private static int GetVoiceNum( int characterID )
	{
		// Gets the name of the member whose value is characterID * VOICE_ID_BLOCK, cuts it at its
		// last underscore, and returns the value of the member named with that prefix plus "_NUM".
		// If either member is missing, it returns 0.
		string name = System.Enum.GetName( typeof(VOICE_ID), characterID * VOICE_ID_BLOCK );
		if( name == null ) {
			return 0;
		}
		string numName = name.Substring( 0, name.LastIndexOf( '_' ) ) + "_NUM";
		if( !System.Enum.IsDefined( typeof(VOICE_ID), numName ) ) {
			return 0;
		}
		return (int)System.Enum.Parse( typeof(VOICE_ID), numName );
	}

	// ボイスのローディング開始
	public static void StartLoadingVoice( int characterID )
	{
		int num = GetVoiceNum( characterID );
		if( num <= 0 ) {
			Global.Warn( "voice not found : " + characterID );
			// A null loader makes WaitLoadingVoice return false and FinishLoadingVoice do nothing.
			voiceLoader = null;
			return;
		}
		voiceLoader = new CVoiceAssetBundleLoader( characterID, num );
		voiceLoader.StartLoading( characterID );
	}

	// ボイスのローディング待ち(読込み中はtrue)
	public static bool WaitLoadingVoice()
	{
		if( voiceLoader == null ) {
			return false;
		}
		return voiceLoader.WaitLoading();
	}

	// ボイスのローディング終了
	public static void FinishLoadingVoice()
	{
		if( voiceLoader == null ) {
			return;
		}
		// Content order is voice-number order, which PlayVoice uses as the index.
		UnityEngine.Object[] contents = voiceLoader.GetContents();
		AudioClip[] clips = new AudioClip[contents.Length];
		for( int i = 0; i < contents.Length; i++ ) {
			clips[i] = contents[i] as AudioClip;
		}
		// Replaces any clips loaded earlier for the same character.
		voiceClips[voiceLoader.GetCharacterID()] = clips;
		voiceLoader = null;
	}

	// 常駐以外のキャラクタボイスを破棄
	public void DisposeCharacterVoice()
	{
		// Copies the keys first, because removing entries while enumerating the dictionary itself
		// would throw.
		List<int> characterIDs = new List<int>( voiceClips.Keys );
		foreach( int characterID in characterIDs ) {
			if( characterID != (int)E_VOICE_TABLE.ID_0 ) {
				voiceClips.Remove( characterID );
			}
		}
	}

	public void PlayVoice( VOICE_ID id )
	{
		// For example, id 30005 splits into character 3 and index 5.
		int characterID = (int)id / VOICE_ID_BLOCK;
		int index = (int)id % VOICE_ID_BLOCK;
		AudioClip[] clips;
		// A voice whose character is not loaded, or whose slot is empty, is silently skipped.
		if( !voiceClips.TryGetValue( characterID, out clips ) || index >= clips.Length || clips[index] == null ) {
			return;
		}
		// Stopping first makes a new voice cut off the previous one.
		voiceSource.Stop();
		voiceSource.clip = clips[index];
		voiceSource.volume = GetRate( volumeVoice );
		voiceSource.Play();
	}

	//----------------------------------------------------------------
	// 音量
	//----------------------------------------------------------------

	public VOLUME GetVolumeBGM()	{ return volumeBGM; }
	public VOLUME GetVolumeSE()		{ return volumeSE; }
	public VOLUME GetVolumeVoice()	{ return volumeVoice; }

	/// <summary>
	/// Setting a volume does not persist it; SaveVolume must be called for that.
	/// </summary>
	public void SetVolumeBGM( VOLUME volume )
	{
		volumeBGM = volume;
		bgmSource.volume = GetRate( volume );
	}

	public void SetVolumeSE( VOLUME volume )
	{
		volumeSE = volume;
		seSource.volume = GetRate( volume );
		// The looping source shares the SE level.
		loopSESource.volume = GetRate( volume );
	}

	public void SetVolumeVoice( VOLUME volume )
	{
		volumeVoice = volume;
		voiceSource.volume = GetRate( volume );
	}

	// 音量を保存
	public void SaveVolume()
	{
		PlayerPrefsManager.SetPPInt( PP_KEY_VOLUME_BGM, (int)volumeBGM );
		PlayerPrefsManager.SetPPInt( PP_KEY_VOLUME_SE, (int)volumeSE );
		PlayerPrefsManager.SetPPInt( PP_KEY_VOLUME_VOICE, (int)volumeVoice );
		// Commits all three writes together.
		PlayerPrefsManager.PPSave();
	}
}
