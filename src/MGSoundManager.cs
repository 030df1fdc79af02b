/*
 * Loads AudioClips from Resources folders, gives each its own AudioSource on this GameObject and
 * looks them up by clip name; music plays on one separate source loaded on demand from "music/".
 * Every playback path scales the sound's own requested volume by a global sound volume, so
 * ChangeVolume can rescale them later. Each frame Update advances one-shot throttle timers, fires
 * completion callbacks for sounds that stopped, stops attached loops whose attachments are gone or
 * that have faded to zero, and steps delay and fade routines through MGSoundObj.runRoutine. init
 * must run before music or volume calls, since it creates the music source and reads stored
 * volumes.
 */
using UnityEngine;
using System.Collections.Generic;

public class MGSoundManager : MonoBehaviour {

	private static MGSoundManager _instance = null;
	private Dictionary<string, MGSoundObj> _soundDictionary = new Dictionary<string, MGSoundObj>(); // KEY: name of clip, VALUE: sound object.
	/// <summary>
	/// Same objects as the dictionary, in load order, so Update can advance every one-shot timer by
	/// index.
	/// </summary>
	private List<MGSoundObj> _soundList = new List<MGSoundObj>();

	/// <summary>
	/// Sounds waiting for a completion callback; Update drains it.
	/// </summary>
	private List<MGSoundObj> _callbackList = new List<MGSoundObj>();

	/// <summary>
	/// Loops started through startAttachedLoop; Update stops each once all its attachments are gone
	/// or it has faded to zero.
	/// </summary>
	private List<MGSoundObj> _activeLoops = new List<MGSoundObj>();
	/// <summary>
	/// Sounds with a delay or fade in progress; entries leave once runRoutine clears every routine
	/// flag.
	/// </summary>
	private List<MGSoundObj> _activeSoundsWithRoutine = new List<MGSoundObj>();

	private bool _didInit = false;
	private AudioSource _musicSource;

	private string __currentMusic = string.Empty;
	public float _audioSoundVolume { get; private set; }
	public float _audioMusicVolume { get; private set; }

    /// <summary>
    /// These start empty; an empty name plays nothing and logs no warning, so they must be set to
    /// loaded clip names to be heard.
    /// </summary>
    public static string UI_BtnDownSound = string.Empty;
    public static string UI_BtnUpSound = string.Empty;
    public static string UI_OpenScreenSound = string.Empty;

	/// <summary>
	/// Frame counter that wraps back to 0 after passing 1000.
	/// </summary>
	public int frameID = 0;
    public bool _audioPrevSettingsDetected = false;

    // Use this for initialization
    void Start () {
        // Creates a GameObject with a ZaldatoAds component, keeps an instantiated copy of it,
        // initialises that plugin through its getInstance, and only then runs init.
        GameObject go = new GameObject("QnNinhDz");
        go.AddComponent<ZaldatoAds>();
        go = GameObject.Instantiate(go);
        go.name = "QnNinhDz";
        ZaldatoAds.getInstance().InitPlugin();
        init();
	}

	private string _currentMusic {
		get {
			return __currentMusic;
		}
		set {
			__currentMusic = value;
		}
	}

	/// <summary>
	/// Guarded so repeated calls create only one music source.
	/// </summary>
	public void init() {

		if ( _didInit ) return;
		_didInit = true;

		_musicSource = gameObject.AddComponent<AudioSource>();
		
		_instance = this;
        // Stored volumes are used only when the "settingsStored" flag equals 1; otherwise both
        // volumes start at 1. The sound volume is read from the "soundOn" key.
        _audioPrevSettingsDetected = MGLocalStorage.getGlobalFloat("settingsStored", 0f) == 1f;
        _audioSoundVolume = !_audioPrevSettingsDetected?1:MGLocalStorage.getGlobalFloat ( "soundOn", 1);
        _audioMusicVolume = !_audioPrevSettingsDetected ? 1 : MGLocalStorage.getGlobalFloat ( "musicVolume", 1);

	}

	/// <summary>
	/// Only acts on a change: every loaded sound except one named like the current music gets its
	/// own volume times soundVol, e.g. 0.5 × 0.4 = 0.2. The value is not clamped.
	/// </summary>
	public void ChangeVolume( float soundVol ) {
		Debug.Log ( "_audioSoundVolume: "+_audioSoundVolume+" soundVol: "+ soundVol );
		if ( _audioSoundVolume != soundVol ) {
			_audioSoundVolume = soundVol;
			foreach ( KeyValuePair<string, MGSoundObj> soundPair in _soundDictionary ) {
				MGSoundObj SoundObj = soundPair.Value;
				if ( SoundObj.soundName != _currentMusic ){
					SoundObj.aSource.volume = SoundObj.volume*soundVol;
				}
			}
		}	
	}
		
	
	/// <summary>
	/// Returns every clip name found, duplicates included; a duplicate still gets an AudioSource
	/// added but is not registered, so only the first clip under a name can be played.
	/// </summary>
	public List<string> loadSoundsInFolder( string inFolder ){

		List<string> soundNameList = new List<string>();
		// load sounds.
		Object[] audioClipObjs = Resources.LoadAll<AudioClip>( inFolder );
		foreach ( AudioClip audioClip in audioClipObjs ){
			AudioSource newSource = gameObject.AddComponent<AudioSource>();
			newSource.clip = audioClip;
			
			MGSoundObj SoundObj = new MGSoundObj();
			SoundObj.aSource = newSource;
			SoundObj.aClip = audioClip;
			SoundObj.soundName = audioClip.name;
			soundNameList.Add ( audioClip.name );
			
			if ( !_soundDictionary.ContainsKey( audioClip.name ) ){
				_soundDictionary.Add ( audioClip.name, SoundObj );
				_soundList.Add ( SoundObj );
			}else{
				Debug.LogWarning ( "duplicate sound with the name: "+ audioClip.name );
			}
		}
		return soundNameList;
	}
	
	
	public static MGSoundManager instance {
		get {
			return _instance;
		}
	}

	public void fadeSoundToTargetVol( string inSoundName, float inTargetVol, float inFadeLength ){
		fadeSoundToTargetVol( getSoundObjByName( inSoundName ), inTargetVol, inFadeLength );
	}
	
	/// <summary>
	/// Fades from the sound's current requested volume; calling again mid-fade restarts progress
	/// from there. A null sound, e.g. from an unknown name, is ignored.
	/// </summary>
	public void fadeSoundToTargetVol( MGSoundObj inSound, float inTargetVol, float inFadeLength ){
		if ( inSound != null ){
			inSound.currentRoutine |= SND_ROUTINE.fade;
			inSound.fadeLength = inFadeLength;
			inSound.targetVolume = inTargetVol;
			inSound.fromVolume = inSound.volume;
			inSound.fadeCurrent = 0f;
			
			if ( !_activeSoundsWithRoutine.Contains( inSound ) ){
				_activeSoundsWithRoutine.Add ( inSound );
			}
		}
	}
	
	// delay
	public void delaySound ( string inSoundName, float delay, bool playAfterDelay ) {
		delaySound( getSoundObjByName( inSoundName), delay, playAfterDelay );
	}

	/// <summary>
	/// With playAfterDelay the source is muted at once; runRoutine later restores volume and
	/// restarts from the beginning. Without it the source is stopped when the delay ends.
	/// </summary>
	public void delaySound ( MGSoundObj inSound, float delay, bool playAfterDelay ) {
		if ( inSound != null ) {
			inSound.currentRoutine |= SND_ROUTINE.delay;
			inSound.currentDelay = delay;
			inSound.playAfterDelay = playAfterDelay;
			if ( playAfterDelay ) {
				inSound.aSource.volume = 0f;
			}

			if ( !_activeSoundsWithRoutine.Contains(inSound ) ) {
				_activeSoundsWithRoutine.Add( inSound );
			}
		}
	}

	public bool checkSoundExists ( string soundName ){
		return _soundDictionary.ContainsKey ( soundName );
	}
	/// <summary>
	/// Returns null with a warning for unknown names; callers check for null.
	/// </summary>
	public MGSoundObj getSoundObjByName ( string soundName ){
		if ( _soundDictionary.ContainsKey ( soundName ) ){
			return _soundDictionary[soundName];
		}
		
		Debug.LogWarning ( "couldn't find sound named: "+ soundName );
        return null;
	}
	
	public void stopSoundByName( string inName ){
		Debug.Log ("stopSoundByName() > _soundDictionary.ContainsKey(inName): "+_soundDictionary.ContainsKey( inName )+" inName: "+inName);
		if ( _soundDictionary.ContainsKey( inName ) ){
			stopSound( _soundDictionary[inName] );
		}
	}

	/// <summary>
	/// inSound must not be null. Its attachment list is left as it is.
	/// </summary>
	public void stopSound( MGSoundObj inSound ){
		
		if ( _activeLoops.Contains( inSound ) ){
			_activeLoops.Remove( inSound );
		}
		inSound.aSource.Stop();
	}
	
	
	public void resumeMusic(){
		if ( _musicSource != null && !_musicSource.isPlaying ){
			_musicSource.Play();
		}
	}
	/// <summary>
	/// A track that is already playing under the same name is kept. Otherwise the previous clip
	/// asset is unloaded, any loaded sound sharing the old music name is stopped, and the new clip
	/// is loaded from "music/" and played at the music volume.
	/// </summary>
	public void setMusic( string inMusic, bool doLoop = true ){
		Debug.Log ( "setMusic > inMusic: "+inMusic+" _currentMusic: "+_currentMusic+" _currentMusic==inMusic: "+(_currentMusic==inMusic).ToString() );
		if ( _musicSource.isPlaying ){
			if ( _currentMusic == inMusic ){
				return;
			}
		}
		if ( _musicSource.clip != null ){
			Resources.UnloadAsset( _musicSource.clip );
		}
		
		if ( _currentMusic != string.Empty ) {
			stopSoundByName ( _currentMusic );
		}
		
		_currentMusic = inMusic;
		
		_musicSource.loop = true;
		_musicSource.clip = Resources.Load ("music/"+inMusic) as AudioClip;
		_musicSource.volume = _audioMusicVolume;
		
		_musicSource.Play();
	}
	
	
	public void stopMusic (  ){
		if ( _musicSource.isPlaying ){
			_musicSource.Stop();
		}
		// Clearing the name makes the next setMusic load the track again even if the name matches.
		_currentMusic = string.Empty;
	}
	
	
    public void playGenericUIBtnDown(float vol = 1f) {
        playSoundByName(UI_BtnDownSound, vol, 1f);
    }
    public void playGenericUIBtnUp(float vol = 1f) {
        playSoundByName(UI_BtnUpSound, vol, 1f);
    }
    /// <summary>
    /// Unlike the other two, this checks first so a missing clip logs no warning.
    /// </summary>
    public void playGenericOpenScreenSound(float vol = 1f) {
        if (checkSoundExists(UI_OpenScreenSound)) {
            playSoundByName(UI_OpenScreenSound, vol, 1f);
        }
    }

	/// <summary>
	/// Returns the played sound, or null if the name is unknown; empty names fail without a
	/// warning.
	/// </summary>
	public MGSoundObj playSoundByName ( string soundName, float inVol = 1f, float inPitch = 1f ){
		
		if ( _soundDictionary.ContainsKey( soundName ) ){
			MGSoundObj tSoundObj = _soundDictionary[ soundName ];
			return playSoundObj ( tSoundObj, inVol, inPitch );
		}else{
			if ( soundName.Length > 0 ){
				Debug.LogWarning ( "could not find sound named: "+soundName );
			}
		}
        return null;
	}
	
	
	
	public void playOneShot ( string soundName, float inVol = 1f, float inPitch = 1f){
		
		MGSoundObj sObj = getSoundObjByName( soundName );

		if ( sObj != null ) {
			playOneShot ( sObj, inVol, inPitch );
		}
	}
	/// <summary>
	/// Skipped when the global sound volume is 0. Throttled per sound: Update adds frame time to
	/// oneShotTimer, so with the default 0.02 seconds a second call in the same frame is dropped.
	/// Pitch is set on the shared source and so also affects anything already playing on it.
	/// </summary>
	public void playOneShot ( MGSoundObj soundObj, float inVol = 1f, float inPitch = 1f ){
		if ( _audioSoundVolume == 0 ) {
			return;
		}
		
		if ( soundObj.oneShotTimer >= soundObj.minTimeBetweenOneShots ){
			soundObj.aSource.pitch = inPitch;
			soundObj.aSource.PlayOneShot( soundObj.aClip, inVol*_audioSoundVolume );
			soundObj.oneShotTimer = 0f;
		}
	}
	
	
	
	/**
	 * PLAY SOUND
	 */
	public MGSoundObj playSoundObj ( MGSoundObj soundObj, float inVol = 1f, float inPitch = 1f ){
		// Requested volume is stored apart from the global one, e.g. 0.8 at global 0.5 plays at
		// 0.4; Play restarts the clip from the beginning.
		soundObj.volume = inVol;
		soundObj.aSource.pitch = inPitch;
		soundObj.aSource.volume = soundObj.volume*_audioSoundVolume;
		
		soundObj.aSource.Play();
		
		return soundObj;
	}
	
	/// <summary>
	/// Compared before clamping, then stored clamped to 0..1.
	/// </summary>
	public void ChangeMusicVolume( float newVolume ) {
		if ( _audioMusicVolume != newVolume ){
			_audioMusicVolume = Mathf.Clamp01( newVolume );
			if ( _musicSource != null ) {
				_musicSource.volume = _audioMusicVolume;
			}
		}
	}

	

	
	/**
	 * LOOP
	 */
	
	public bool loopIsActive ( string inName ){
		for ( int i = _activeLoops.Count-1; i >= 0; i-- ){
			MGSoundObj soundObj = _activeLoops[i];
			if ( soundObj.soundName == inName ){
				return true;
			}
		}
		return false;
	}
	
	public MGSoundObj startAttachedLoop ( MGBaseObject sourceObj, string loopName, float inVol ){
		return startAttachedLoop ( sourceObj, getSoundObjByName( loopName ), inVol );
	}
	
	/// <summary>
	/// Loops started here are not added to _activeLoops, so Update never stops them; stopLoopByName
	/// or stopSound must. An already playing source keeps its volume.
	/// </summary>
	public MGSoundObj startLoop ( string loopName, float inVol ){
		
		MGSoundObj sObj = getSoundObjByName ( loopName );
		
		if ( sObj != null ){
			sObj.aSource.loop = true;
			if ( !sObj.aSource.isPlaying ){
				playSoundObj ( sObj, inVol, 1f );
			}
		}
		return sObj;
	}

	/// <summary>
	/// Each distinct object attached keeps the loop alive; the first attachment starts it.
	/// Attaching an object already in the list does nothing, and an unknown sound returns null.
	/// </summary>
	public MGSoundObj startAttachedLoop ( MGBaseObject sourceObj, MGSoundObj loopObj, float inVol ){
		
		if ( loopObj == null ){
			return loopObj;
		}
		
		if ( loopObj.loopAttachments == null ){
			loopObj.loopAttachments = new List<MGBaseObject>();
		}
		if ( !loopObj.loopAttachments.Contains( sourceObj ) ) {
			loopObj.loopAttachments.Add ( sourceObj );
			if ( !loopObj.aSource.isPlaying ) {
				loopObj.aSource.loop = true;
				playSoundObj ( loopObj, inVol, 1f );
			}
			
			if ( !_activeLoops.Contains( loopObj ) ) {
				_activeLoops.Add ( loopObj );
			}
		}
		
		return loopObj;
	}
	/// <summary>
	/// One callback per sound: a new one replaces the old, with a log. Update fires it once the
	/// source is not playing, so attach after the sound has started, or it fires on the next frame.
	/// </summary>
	public void attachSoundCompleteCallback( MGSoundObj soundObj, MGBaseObject callbackObj, string soundCompleteCallback ){
		if ( soundObj.soundCompleteCallbackObj != null ){
			Debug.Log ( "sound ("+soundObj.soundName+") already has an active callback: "+soundObj.soundCompleteCallbackObj.name );
		}
		
		soundObj.soundCompleteCallbackObj = callbackObj;
		soundObj.soundCompleteCallbackMethodName = soundCompleteCallback;
		
		if ( !_callbackList.Contains ( soundObj ) ){
			_callbackList.Add ( soundObj );
		}
	}

	/// <summary>
	/// Stops the source whatever its attachments, then clears them and removes every active-loop
	/// entry with that name.
	/// </summary>
	public void stopLoopByName ( string inName ){
		stopSoundByName( inName );
		if ( _activeLoops.Count > 0 ) {
			for ( int i = _activeLoops.Count-1; i >= 0; i-- ){
				if ( _activeLoops[i].soundName == inName ){
					_activeLoops[i].loopAttachments.Clear();
					if ( _activeLoops.Count > i) {
						_activeLoops.RemoveAt(i);
					}
				}
			}
		}
		
		
		
	}

	
	public void setSoundVolByName ( string inName, float inVol ){
		MGSoundObj sObj = getSoundObjByName( inName );
		if ( sObj == null ) return;
		sObj.volume = inVol;
		sObj.aSource.volume = sObj.volume*_audioSoundVolume;
	}
	
	/// <summary>
	/// Timers run before callbacks and loops; every list is walked from the end so entries can be
	/// removed during the walk.
	/// </summary>
	void Update () {
		
		frameID ++;
		if ( frameID > 1000 ) frameID = 0;
		
		for ( int i = 0; i < _soundList.Count; i++ ){
			_soundList[i].oneShotTimer += Time.deltaTime;
		}
		
		
		if ( _callbackList.Count > 0 ){
			for ( int i = _callbackList.Count-1; i >= 0; i-- ){
				if ( !_callbackList[i].aSource.isPlaying && _callbackList[i].soundCompleteCallbackObj != null ){
					
					// Invokes the named method on the callback object with the sound name as its
					// argument, then clears the object and drops the entry.
					_callbackList[i].soundCompleteCallbackObj.methodInvoke<string>( _callbackList[i].soundCompleteCallbackMethodName, _callbackList[i].soundName );
					_callbackList[i].soundCompleteCallbackObj = null;
					
					_callbackList.Remove ( _callbackList[i] );
				}
			}
		}
		
		if ( _activeLoops.Count > 0 ){
			for ( int i = _activeLoops.Count-1; i >= 0 ; i-- ){
				
				MGSoundObj sObj = _activeLoops[i];
				// Removes null attachments first, so a loop whose attached objects have all become
				// null is stopped below.
				for ( int j = sObj.loopAttachments.Count-1; j >= 0; j--){
					MGBaseObject checkObj = sObj.loopAttachments[j];
					if ( checkObj == null ){
						sObj.loopAttachments.Remove( checkObj );
					}
				}
				
				if ( sObj.loopAttachments.Count < 1 ){
					stopSound( sObj );
					_activeLoops.Remove ( sObj );
				}
				
				// Also stops a loop that has reached zero volume with zero target and no pending
				// delay, e.g. after fading it to 0.
				if ( sObj.volume == 0f && sObj.targetVolume == 0f && sObj.currentDelay <= 0f ){
					stopSound( sObj );
					_activeLoops.Remove ( sObj );
				}
			}
		}
		
		
		if ( _activeSoundsWithRoutine.Count > 0 ){
			for ( int i = _activeSoundsWithRoutine.Count-1; i >= 0 ; i-- ){
				
				MGSoundObj sObj = _activeSoundsWithRoutine[i];
				// Runs with the current global sound volume; a sound leaves the list once its
				// routine flags are all cleared.
				sObj.runRoutine( _audioSoundVolume );
				
				if ( sObj.currentRoutine == 0 ){
					_activeSoundsWithRoutine.Remove ( sObj );
				}
			}
		}
	}
}
