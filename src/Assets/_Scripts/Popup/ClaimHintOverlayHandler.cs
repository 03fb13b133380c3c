/*
 * Entering the overlay raises its camera above the popups, grants 5 hints and plays a slide of bg.
 * The slide moves down to y = -3 over 1 second, holds for 2 seconds, then moves back to the origin
 * over 1 second, so it runs for 4 seconds in all.
 */
using PriveLio;
using PriveLio.Diagnostics;
using UnityEngine;
using Holoville.HOTween;
using Holoville.HOTween.Core;
using Debug = UnityEngine.Debug;

public class ClaimHintOverlayHandler : MonoBehaviour, IHandlerBase, IUIOverlay {
    
	[SerializeField]
	private Camera cam;
	[SerializeField]
	private GameObject curtain;

	public Transform bg;

	public void DoDataExchange() {
	}
	
	public void OnEnterUIOveray(object param) {

		cam.depth = 10; //pagestack popup보다 앞으로 나오게

		Wallet.Gain("hint", 5);

		Sequence sq = new Sequence();
		// HOTween finds the tweened property by its name, so the string must stay "localPosition".
		sq.Append(HOTween.To(bg, 1.0f, "localPosition", new Vector3(0,-3,0)) );
		sq.AppendInterval(2.0f);
		sq.Append(HOTween.To(bg, 1, "localPosition", new Vector3(0,0,0)));
		sq.Play();
	}
	
	public void OnLeaveUIOveray() {
	}
}
