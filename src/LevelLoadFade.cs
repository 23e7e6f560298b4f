/*
 * Fades the screen to a texture or solid colour, loads a level by name or index, then fades back
 * in. Each static entry point creates a holder object carrying a GUITexture and this component,
 * then starts DoFade on it. The holder survives the load so the fade-in can finish.
 */
using UnityEngine;
using System.Collections;

public class LevelLoadFade : MonoBehaviour {
	public static void FadeAndLoadLevel(object level, Texture2D fadeTexture, float fadeLength) {
		if(fadeTexture == null) {
			// A null texture falls back to a plain white fade.
			FadeAndLoadLevel(level, Color.white, fadeLength);
			return;
		}
		
		var fadeHolder = new GameObject("Fade");
		fadeHolder.AddComponent(typeof(LevelLoadFade));
		fadeHolder.AddComponent(typeof(GUITexture));
		// GUITexture positions are in viewport units, so 0.5, 0.5 centres it, and the large z
		// draws it in front of other GUI textures.
		fadeHolder.transform.position = new Vector3(0.5f, 0.5f, 1000f);
		fadeHolder.guiTexture.texture = fadeTexture;
		
		((LevelLoadFade)fadeHolder.GetComponent(typeof(LevelLoadFade))).StartCoroutine(((LevelLoadFade)fadeHolder.GetComponent(typeof(LevelLoadFade))).DoFade(level, fadeLength, false));
	}
	
	public static void FadeAndLoadLevel(object level, Color color, float fadeLength) {
		var fadeTexture = new Texture2D(1, 1);
		fadeTexture.SetPixel(0, 0, color);
		fadeTexture.Apply();
		
		var fadeHolder = new GameObject("Fade");
		fadeHolder.AddComponent(typeof(LevelLoadFade));
		fadeHolder.AddComponent(typeof(GUITexture));
		fadeHolder.transform.position = new Vector3(0.5f, 0.5f, 1000f);
		fadeHolder.guiTexture.texture = fadeTexture;
		
		// The generated texture must outlive the level load. DoFade destroys it at the end because
		// destroyTexture is passed as true.
		DontDestroyOnLoad(fadeTexture);
		((LevelLoadFade)fadeHolder.GetComponent(typeof(LevelLoadFade))).StartCoroutine(((LevelLoadFade)fadeHolder.GetComponent(typeof(LevelLoadFade))).DoFade(level, fadeLength, true));
	}
	
	public IEnumerator DoFade(object level, float fadeLength, bool destroyTexture) {
		DontDestroyOnLoad(gameObject);
		Color color = guiTexture.color;
		color.a = 0;
		guiTexture.color = color;
		
		float time = 0;
		while (time < fadeLength) {
			time += Time.deltaTime;
			color = guiTexture.color;
			// Alpha rises from 0 to 1. For example, with fadeLength 0.5 and 0.25 seconds elapsed,
			// alpha is 0.5.
			color.a = Mathf.InverseLerp(0, fadeLength, time);
			guiTexture.color = color;
			yield return null;
		}

		color = guiTexture.color;
		color.a = 1;
		guiTexture.color = color;
		
		// Waiting one frame lets the fully opaque overlay draw before the level loads.
		yield return null;
		
		// A string is treated as a scene name; any other value is cast to a scene index.
		if (level is string)
			Application.LoadLevel((string)level);
		else
			Application.LoadLevel((int)level);
		
		time = 0;
		while (time < fadeLength) {
			time += Time.deltaTime;
			color = guiTexture.color;
			// Swapping the bounds makes alpha fall from 1 to 0.
			color.a = Mathf.InverseLerp(fadeLength, 0, time);
			guiTexture.color = color;
			yield return null;
		}

		color = guiTexture.color;
		color.a = 0;
		guiTexture.color = color;
		
		yield return null;
		Destroy(gameObject);
		
		// Only a texture generated by the Color overload is destroyed; a texture supplied by the
		// caller is kept.
		if(destroyTexture) Destroy(guiTexture.texture);
	}
}
