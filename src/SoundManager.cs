using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;
using Assets.Scripts.Base;

/// <summary>
/// Persistent audio singleton: background music sequences plus pooled effect sources with a soft
/// cap on concurrent effects.
/// </summary>
public class SoundManager : MonoBehaviour{
	
	public static SoundManager SharedManager {get;set;}
	public AudioClip [] Clips;
	
	private int _currentEffects = 0;
	public int MaxEffects = 3;
	
	private float _effectVolume = 1;
	public float EffectVolume
	{
		get{return _effectVolume;}
		set{_effectVolume = value;}
	}

	private AudioSource _backgroundSource;
	public BackgroundSequence [] Backgrounds;
	private int _currentBackgroundSequenceIndex = 0;
	private string _currentSequence = null;
	private string [] _backgroundClips;
	private int _backgroundIndex = 0;

	private float _backgroundVolume = 1;
	public float BackgroundVolume
	{
		get
		{
			return _backgroundVolume;
		}
		set
		{
			_backgroundVolume = value;
			if(_backgroundSource != null)
			{
				_backgroundSource.volume = _backgroundVolume * _mainVolume;
			}
		}
	}
	
	private float _mainVolume = 1;
	public float MainVolume
	{
		get{ return _mainVolume;}
		set
		{
			_mainVolume = value;
			if(_backgroundSource != null)
			{
				_backgroundSource.volume = _backgroundVolume * _mainVolume;
			}
		}
	}

	public bool IsMute
	{
		get
		{
			return (Math.Abs(_mainVolume)<0.01f)?true:false;
		}
		set
		{
			if(value)MainVolume = 0; else MainVolume = 1;
		}
	}

	private void Start()
	{
		// A second instance removes only this component; its game object stays alive.
		if(SharedManager != null)
		{
			Destroy(this);

			return;
		}
		DontDestroyOnLoad(this);
		SharedManager = this;

		name = typeof(SoundManager).Name;
		_backgroundSource = gameObject.AddComponent<AudioSource>();

		// Setting MainVolume before the background source exists is harmless because the setters
		// null-check it.
		MainVolume = PlayerPrefs.GetFloat("Settings_MainVolume", 1);
		BackgroundVolume = PlayerPrefs.GetFloat("Settings_BackgroundVolume", 1);
		EffectVolume = PlayerPrefs.GetFloat("Settings_EffectVolume", 1);
		Debug.Log("Background volume" + _backgroundVolume);
	}
	
	private void OnLevelWasLoaded(int level)
	{
		// Scene change resets the effect counter since pooled sources from the old scene may never
		// report completion.
		_currentEffects = 0;
	}
	
	public void Initialize(AudioClip clip, int count)
	{
		GameObject [] objects = ObjectsCache.SharedObjectsCache.InitObjects(clip.name, count); 
		foreach(GameObject obj in objects)
		{
			AudioSource src = obj.AddComponent<AudioSource> ();
			src.clip = clip;
		}
	}
	
	public  void PlayEffect2D(string soundName, float volume = 1, bool isImportant = false, bool isLooped = false, Action onComplete = null)
	{
		AudioClip clip = GetClip(soundName);
		PlayEffect2D(clip, volume, isImportant, isLooped, onComplete);
	}
	
	public void PlayEffect2D(AudioClip clip, float volume = 1, bool isImportant = false, bool isLooped = false, Action onComplete = null)
	{
		// The check is strictly greater, so with MaxEffects 3 up to four non-important effects can
		// start before blocking.
		if(_currentEffects>MaxEffects && !isImportant)
		{
			return;
		}
		if(clip == null) 
		{
			return;
		}

		//Check is already play somethig
		if(CheckEffectState(clip))return;

		AudioSource source = CreateSource2D(clip, isLooped, onComplete);
		source.volume = _effectVolume * volume * _mainVolume; 
		source.loop = isLooped;
		source.Play ();

		_effectSources.Add(source);

		// Important effects bypass the cap and do not count toward it, yet their completion still
		// decrements the counter.
		if(!isImportant)_currentEffects++;
	}

	public  void PlayEffect3D(string soundName, Transform position, float volume = 1, bool isImportant = false, bool isLooped = false, Action onComplete = null)
	{
		AudioClip clip = GetClip(soundName);
		PlayEffect3D(clip, position, volume, isImportant, isLooped, onComplete);
	}
	
	public void PlayEffect3D(AudioClip clip, Transform position, float volume = 1, bool isImportant = false, bool isLooped = false, Action onComplete = null)
	{
		if(_currentEffects>MaxEffects && !isImportant)
		{
			return;
		}
		if(clip == null) return;
		
		//Check is already play somethig
		if(CheckEffectState(clip))return;

		AudioSource source = CreateSource3D(clip, position, isLooped, onComplete);
		source.volume = _effectVolume * volume * _mainVolume; 
		source.loop = isLooped;
		source.Play ();

		_effectSources.Add(source);
		
		if(!isImportant)_currentEffects++;
	}
	
	public void PlayEffect3D(AudioClip clip, Vector3 position, float volume = 1, bool isImportant = false, bool isLooped = false, Action onComplete = null)
	{
		if(_currentEffects>MaxEffects && !isImportant)
		{
			return;
		}
		if(clip == null) 
			return;
		
		//Check is already play somethig
		if(CheckEffectState(clip))return;

		AudioSource source = CreateSource3D(clip, position, isLooped, onComplete);
		source.volume = _effectVolume * volume * _mainVolume;
		source.loop = isLooped;
		source.Play ();

		_effectSources.Add(source);
		
		if(!isImportant)_currentEffects++;
	}
	
	public void StopEffect(AudioClip clip)
	{
		StopEffect(clip.name);
	}
	
	public void StopEffect(AudioClip clip, Transform parent)
	{
		StopEffect(clip.name, parent);
	}
	
	public void StopEffect(string soundName)
	{
		int count = _effectSources.Count;
		for(int i = 0; i<count; i++)
		{
			if(_effectSources[i] != null)
			{
				AudioSource src = (AudioSource)_effectSources[i];
				if(src != null)
				{
					if(src.name == soundName)
					{
						src.Stop();
						_currentEffects--;
						if(_currentEffects<0)_currentEffects=0;
					}
				}
			}
		}
	}
	
	public void StopEffect(string soundName, Transform parent)
	{
		int count = _effectSources.Count;
		for(int i = 0; i<count; i++)
		{
			if(_effectSources[i] != null)
			{
				AudioSource src = (AudioSource)_effectSources[i];
				if(src != null)
				{
					if(src.name == soundName)
					{
						if(src.transform.parent == parent)
						{
							src.Stop();
							_currentEffects--;
							if(_currentEffects<0)_currentEffects=0;
						}
					}
				}
			}
		}
	}

	private bool CheckEffectState(AudioClip clip)
	{
		foreach(AudioSource src in _effectSources)
		{
			// Stops the scan at the first null entry, so sources after it are not checked.
			if(src == null) return false;
			else if( (src.clip == clip) && (src.isPlaying)) 
			{
				if(CheckSourceState(src, 0.01f))
				{
					return true;
				}
			}
		}
		
		return false;
	}

	private bool CheckSourceState(AudioSource source, float offset)
	{
		if(source.time-offset>0)return false;
		else return true;
	}
	
	private readonly ArrayList _effectSources = new ArrayList();
	private AudioSource SearchAudioSource(string soundName)
	{
		int count = _effectSources.Count;
		AudioSource returnValue = null;
		
		try
		{
			for(int i = 0; i<count; i++)
			{
				if(_effectSources[i] != null)
				{
					AudioSource src = (AudioSource)_effectSources[i];
					// Matches by the pooled object's name, which CreateSource3D takes from
					// clip.name, not by clip reference.
					if(src.name == soundName)
					{
						// Keeps the last match, so the most recently added source with that name
						// wins.
						returnValue = src;
					}
				}
			}
		}
		catch(Exception e)
		{
			if(Application.isEditor)
				Debug.Log(e.Message);
		}
		
		return returnValue;
	}
	
	public  bool IsEffectPlaying(string soundName)
	{
		AudioSource src = SearchAudioSource(soundName);
		if(src == null)
		{
			return false;
		}
		
		return src.isPlaying;
	}
	
	public  void SetEffectTime(string soundName, float time)
	{
		AudioSource src = SearchAudioSource(soundName);
		if(src == null)
		{
			return;
		}

		src.time = time;
	}
	
	public void SetBackgroundTime(float time)
	{
		_backgroundSource.time = time;
	}
	
	public  void PlayBackground(string soundName, bool forcePlay = false)
	{
		Debug.Log("Start play " + soundName);
		AudioClip clip = GetClip(soundName);
		if(clip == null)return;
		
		if(_backgroundSource.clip == clip && !forcePlay)return;
		
		if(_backgroundSource.isPlaying)_backgroundSource.Stop();
		
		_backgroundSource.clip = clip;
		_backgroundSource.loop = true;
		_backgroundSource.volume = _backgroundVolume * _mainVolume;
		_backgroundSource.Play();

		// Schedules the next sequence item after one clip length, even though the source itself
		// loops.
		StartCoroutine(BackgroundCompleteChecker(clip, delegate
		{
			string item = GetNextBackgroundItem(_currentSequence);
			PlayBackground(item, true);
		}));
	}

	public  void PlayBackground(string soundName, float fadeTime, bool forcePlay = false)
	{
		StartCoroutine(PlayBackgroundCoroutine(soundName, fadeTime, forcePlay));
	}

	public IEnumerator PlayBackgroundCoroutine(string soundName, float fadeTime, bool forcePlay = false)
	{
		if(Mathf.Abs(fadeTime) < 0.01f)
		{
			PlayBackground(soundName, forcePlay);
			yield break;
		}

		float startTime = fadeTime;
		float currentVolume = _backgroundVolume;
		
		AudioClip clip = GetClip(soundName);
		if(clip == null) yield break;
		
		if(_backgroundSource.clip == clip && !forcePlay)yield break;
		
		if(_backgroundSource.isPlaying)
		{
			//Fade old source
			while(fadeTime>0)
			{
				fadeTime-=Time.deltaTime;
				// Volume falls linearly from the background level to zero; with fadeTime 2 and one
				// second elapsed it is half.
				currentVolume = Mathf.Lerp(0, _backgroundVolume, fadeTime/startTime);
				if(_backgroundSource != null)_backgroundSource.volume = currentVolume * _mainVolume;

				yield return null;
			}

			_backgroundSource.Stop();
		}
		else
		{
			currentVolume = 0;
			fadeTime = 0;
		}
		
		_backgroundSource.clip = clip;
		_backgroundSource.loop = true;
		_backgroundSource.volume = 0;
		_backgroundSource.Play();

		//Play new source
		while(fadeTime<=startTime)
		{
			fadeTime += Time.deltaTime;
			currentVolume = Mathf.Lerp(0, _backgroundVolume, fadeTime/startTime);

			if(_backgroundSource != null)_backgroundSource.volume = currentVolume * _mainVolume;
			
			yield return null;
		}

		//Background sequence...
		StartCoroutine(BackgroundCompleteChecker(clip, delegate
		{
			string item = GetNextBackgroundItem(_currentSequence);
			// Passes the overshot fadeTime, so the next fade lasts about as long as this one.
			StartCoroutine(PlayBackgroundCoroutine(item, fadeTime, forcePlay));
		}));
	}

	public  void StopBackground()
	{
		if(_backgroundSource.isPlaying)_backgroundSource.Stop();
	}
	
	public string GetNextBackgroundItem(string soundName)
	{
		_currentBackgroundSequenceIndex++;
		// Wraps to the first clip; the soundName argument is not used.
		if(_currentBackgroundSequenceIndex>=_backgroundClips.Length)
		{
			_currentBackgroundSequenceIndex = 0;
		}

		return _backgroundClips[_currentBackgroundSequenceIndex];
	}
	
	public  void PlayBackgroundSequence(string soundName, float fadeTime, float pause)
	{
		StartCoroutine(CoroutineHelper.PauseDo(delegate{
			PlayBackgroundSequence(soundName, fadeTime);
		}, pause));
	}
	
	public  void PlayBackgroundSequence(string soundName, float fadeTime)
	{
		if(_currentSequence == soundName)
		{
			return;
		}

		// Stops every running fade and completion checker so an older sequence cannot switch the
		// track later.
		StopAllCoroutines();
		
		//Create sequence array
		_currentSequence = soundName;
		// At most 32 clips per sequence; extra matching entries are ignored.
		_backgroundClips = new string[32];
		int index = 0;
		for(int i = 0; i<Backgrounds.Length; i++)
		{
			if(index>=32)break;
			
			BackgroundSequence seq = Backgrounds[i];
			if(seq.SequenceName == soundName)
			{
				_backgroundClips[index] = seq.ClipName;
				index++;
			}
		}
		
		Array.Resize(ref _backgroundClips, index);
		
		// Starts at a random clip; an empty sequence leaves no clip to index.
		_currentBackgroundSequenceIndex = UnityEngine.Random.Range(0, _backgroundClips.Length);
		PlayBackground(_backgroundClips[_currentBackgroundSequenceIndex], fadeTime, true);
	}
	
	public  void PlayBackgroundSequence(string soundName)
	{
		PlayBackgroundSequence(soundName, 1f);
	}
	
	private IEnumerator BackgroundCompleteChecker(AudioClip clip, Action onComplete)
	{
		yield return new WaitForSeconds(clip.length);
		
		onComplete();
	}

	public AudioClip GetClip(string soundName)
	{
		// Inspector clips take priority; only unmatched names fall back to localized resources.
		for(int i = 0, count = Clips.Length; i<count; i++)
		{
			AudioClip clip = Clips[i];
			if(clip == null) 
			{
				Debug.LogError("Null element at SoundManager !!!");
				continue;
			}
			
			if(clip.name == soundName) return clip;
		}
		
		switch(LanguageManager.GetApplicationSystemLanguage())
		{
		// Localized clips load from Sounds/<language>/<name>, with English for any other language.
		case SystemLanguage.Russian: soundName = "ru/" + soundName; break;
		case SystemLanguage.Spanish: soundName = "es/" + soundName; break;
		case SystemLanguage.German: soundName = "de/" + soundName; break;
		case SystemLanguage.French: soundName = "fr/" + soundName; break;
		default: soundName = "en/" + soundName; break;
		}

		return Resources.Load<AudioClip>("Sounds/" + soundName);
	}

	public AudioSource CreateSource2D(AudioClip clip, bool looped, Action onComplete = null)
	{
		// Passing null to the Transform overload plays the clip where the pooled object already
		// is.
		return CreateSource3D(clip, null, looped, onComplete);
	}

	public AudioSource CreateSource3D(AudioClip clip, Vector3 position, bool looped, Action onComplete = null)
	{
		GameObject obj = ObjectsCache.SharedObjectsCache.GetGameObject(clip.name);
		obj.transform.position = position;

		AudioSource src = obj.GetComponent<AudioSource>();
		if(src == null)src = obj.AddComponent<AudioSource>();

		src.clip = clip;

		//Dispose effect if not looped
		if(!looped)ObjectsCache.SharedObjectsCache.DisableObject(obj, clip.length, delegate{
			_currentEffects--;
			if(_currentEffects<0)_currentEffects = 0;
			
			if(onComplete != null)onComplete();
		});

		return src;
	}

	public AudioSource CreateSource3D(AudioClip clip, Vector3 position, Action onComplete = null)
	{
		return CreateSource3D(clip, position, false, onComplete);
	}

	public AudioSource CreateSource3D(AudioClip clip, Transform position, Action onComplete = null)
	{
		return CreateSource3D(clip, position, false, onComplete);
	}

	public AudioSource CreateSource3D(AudioClip clip, Transform position, bool looped, Action onComplete = null)
	{
		GameObject obj = ObjectsCache.SharedObjectsCache.GetGameObject(clip.name);
		// With a transform the effect follows it as a child at its origin.
		if(position != null)
		{
			obj.transform.parent = position;
			obj.transform.localPosition = new Vector3(0,0,0);
		}

		AudioSource src = obj.GetComponent<AudioSource>();
		if(src == null)src = obj.AddComponent<AudioSource>();
		
		src.clip = clip;

		//Dispose effect if not looped
		if(!looped)ObjectsCache.SharedObjectsCache.DisableObject(obj,  clip.length, delegate{
			_currentEffects--;
			if(_currentEffects<0)_currentEffects = 0;
			
			if(onComplete != null)onComplete();
		});

		return src;
	}

	[Serializable]
	public class BackgroundSequence
	{
		[SerializeField]
		public string ClipName;
		
		[SerializeField]
		public string SequenceName;
		
		[SerializeField]
		public int SequenceIndex;
	}
}
