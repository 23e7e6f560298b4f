// A small replacement for the Audio Toolkit's AudioController and AudioObject: an item plays as an object.
using System.Collections;
using UnityEngine;

public class AudioController {
	public static AudioObject Play(string audioID, Transform parentObj) {
		var audioObject = (AudioObject)new GameObject(audioID).AddComponent(typeof(AudioObject));
		audioObject.audioID = audioID;
		audioObject.transform.position = parentObj.position;
		return audioObject;
	}
}

public class AudioObject : MonoBehaviour {
	public string audioID;

	public void Stop(float fadeOutLength) => StartCoroutine(FadeOut(fadeOutLength));

	// It plays on while it fades out, then is gone.
	IEnumerator FadeOut(float fadeOutLength) {
		yield return new WaitForSeconds(fadeOutLength);
		Destroy(gameObject);
	}
}
