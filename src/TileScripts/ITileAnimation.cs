/*
 * Base for tile animations. Play starts the coPlay coroutine, and UpdateAnimation does nothing
 * until Start has set IsInit. Subclasses override both and use isPlaying to skip overlapping
 * plays.
 */
using UnityEngine;
using System.Collections;

public class ITileAnimation : MonoBehaviour {

	protected bool isPlaying;
	protected bool IsInit;

	void Start() {
		IsInit = false;
		IsInit = true;
	}

	protected void Play() {
		StartCoroutine (coPlay ());
	}

	protected virtual IEnumerator coPlay() {
		isPlaying = true;
		yield return new WaitForSeconds (0.01f);
		isPlaying = false;
	}

	public virtual void UpdateAnimation(Transform trans) {
		if (IsInit == false) {
			return;
		}
		
		Play ();
	}
}
