/*
 * Plays an array of BGTween items one after another from a coroutine, waiting the shared delay
 * before each item and that item's timeDuration after it, and raising onQueueNextItemStarted as
 * each item begins. With loopQueue off, one pass runs and then onQueueFinished fires; with it on,
 * passes repeat until the coroutine is stopped. PlayQueue starts a run, from Start when
 * playOnStart is set or when called directly.
 */
using UnityEngine;
using System.Collections;
using System;

public class BGTweenQueue : MonoBehaviour {
	public float delay = 0.0f;
	public bool playOnStart = true;
	public bool loopQueue = true;
	public BGTween[] tweens;
	public delegate void QueueFinished();
	public event QueueFinished onQueueFinished;
	public delegate void QueueNextItemStarted();
	public event QueueNextItemStarted onQueueNextItemStarted; 
	
	void Start() {
		if(playOnStart)
			PlayQueue();
	}

	/// <summary>
	/// Example: delay 0.5 with durations 1 and 2 starts the items at 0.5 s and 2.0 s and ends the
	/// pass at 4.0 s.
	/// </summary>
	IEnumerator PlayQueueC() {

		if(!loopQueue) {
			for(int i = 0; i < tweens.Length; i++) {
				OnQueueItemStarted();
				yield return new WaitForSeconds(delay);

				tweens[i].Play();

				yield return new WaitForSeconds(tweens[i].timeDuration);
			}
			OnQueueTweenFinished();
		} else {
			while(true) {
				for(int i = 0; i < tweens.Length; i++) {
					OnQueueItemStarted();
					yield return new WaitForSeconds(delay);

					tweens[i].Play();

					yield return new WaitForSeconds(tweens[i].timeDuration);
				}
				
				// Gives the endless loop a yield even when tweens is empty, which would otherwise
				// spin without ever returning control to the engine.
				yield return new WaitForEndOfFrame();
			}
		}
	}
	
	public void PlayQueue() {
		if(!gameObject.activeInHierarchy) {
			Debug.LogError("Cannot play tween. Inactive Object!");
			return;
		}

		// Started by name, so it can also be stopped by name; each call starts another concurrent
		// run.
		StartCoroutine("PlayQueueC");
	}
	
	
	public void ClearAllTweenStartingEvents() {
		if(onQueueNextItemStarted != null) {
			var delegates = onQueueNextItemStarted.GetInvocationList();
			
			if(delegates != null) {
				for(int i = 0; i < delegates.Length; i++) {
					onQueueNextItemStarted -= delegates[i] as QueueNextItemStarted;
				}
			}
		}
	}
	
	public void ClearAllFinishEvents() {
		if(onQueueFinished != null) {
			var delegates = onQueueFinished.GetInvocationList();
			
			if(delegates != null) {
				for(int i = 0; i < delegates.Length; i++) {
					onQueueFinished -= delegates[i] as QueueFinished;
				}
			}
		}
	}
	
	void OnQueueTweenFinished() {
		if(onQueueFinished != null) {
			onQueueFinished();
		}
	}

	void OnQueueItemStarted() {
		if(onQueueNextItemStarted != null) {
			onQueueNextItemStarted();
		}
	}
}
