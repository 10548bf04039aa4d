/*
 * Plays a slideshow of comic panels. Each entry's sprite, caption and sound fade in over 0.8
 * seconds, stay for that entry's Time or until the object is clicked, then fade out before the
 * next entry starts. Once the index passes the end of Comics, NextLevel is stored as the target,
 * and the LevelLoader scene is loaded.
 */
using UnityEngine;
using System.Collections;

public class ComicsController : MonoBehaviour {
	public Comics[] Comics;
	public string NextLevel;
	public int CurrentSprite;
	public tk2dTextMesh Text;
	
	private tk2dUIItem item;
	private tk2dSprite _sprite;
	
	private bool _nextSprite;
	
	void Start () {
		item = GetComponent<tk2dUIItem>();
		_sprite = GetComponent<tk2dSprite>();
		// A click only sets a flag, which the hold loop checks once per frame.
		item.OnClick += ()=>
		{
			_nextSprite = true;
		};
		
		StartCoroutine(GetNextSprite());
	}
	
	private IEnumerator GetNextSprite () {
		// Clears clicks made during the previous fade-out. A click during Show stays set and ends
		// the hold on its first frame.
		_nextSprite = false;
		if (Comics.Length <= CurrentSprite)
		{
			TemporaryInformation.SharedInformation.TargetLevelName = NextLevel;
			Application.LoadLevel("LevelLoader");
			yield break;
		}
		
		Comics comics = Comics[CurrentSprite];
		_sprite.SetSprite(comics.Sprite);
		Text.text = comics.Text;
		CurrentSprite++;
		SoundManager.SharedManager.PlayEffect2D(comics.Audio, 1);
		
		Debug.Log("Prev show");
		yield return StartCoroutine(Show());
		Debug.Log("Post show");
		float time = 0;
		while(time < comics.Time)
		{
			if (_nextSprite)
			{
				yield return StartCoroutine(Hide());
				SoundManager.SharedManager.StopEffect(comics.Audio);
				// Each panel runs in a fresh coroutine, so this one stops here rather than
				// looping.
				StartCoroutine(GetNextSprite());
				yield break;
			}
			time += Time.deltaTime;
			yield return null;
		}
		
		yield return StartCoroutine(Hide());
		SoundManager.SharedManager.StopEffect(comics.Audio);
		StartCoroutine(GetNextSprite());
	}
	
	private IEnumerator Hide () {
		Debug.Log("Hide");
		float fadeTime = 0;
		while(fadeTime < 0.8f)
		{
			// Alpha falls linearly with elapsed time; at fadeTime 0.4 it is 0.5.
			Color color = new Color(1,1,1, Mathf.Lerp(1.0f, 0.0f, fadeTime / 0.8f));
			_sprite.color = color;
			Text.color = color;
			
			fadeTime += Time.deltaTime;
			yield return null;
		}
	}
	
	private IEnumerator Show () {
		Debug.Log("Show");
		float fadeTime = 0;
		while(fadeTime < 0.8f)
		{
			Color color = new Color(1,1,1, Mathf.Lerp(0.0f, 1.0f, fadeTime / 0.8f));
			_sprite.color = color;
			Text.color = color;
			fadeTime += Time.deltaTime;
			yield return null;
		}
	}	
}

[System.Serializable]
public class Comics {
	public string Sprite;
	public string Text;
	public float Time;
	public string Audio;	
}
