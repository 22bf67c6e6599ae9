/*
 * Makes the scene object named "Hand" blink by switching it on and off every half second in a
 * coroutine, for as long as StartAnimation stays true. OnStopHandAnimation stops the coroutine and
 * hides the object.
 */
using UnityEngine;
using System.Collections;

public class Hand : MonoBehaviour {
	
	private bool _startAnimation;
	private bool _hide = false;
	GameObject _handInstance = null;
	IEnumerator _animation;

	public Hand() {
		
	}

	public bool StartAnimation{
		get{
			return _startAnimation;
		}
		
		set{
			_startAnimation = value;
		}
	}
	
	// Use this for initialization
	void Start () {
		_handInstance = GameObject.Find ("Hand");
		if (null != _handInstance) {
			// _hide starts false, so the hand is hidden when the scene begins.
			_handInstance.SetActive(_hide);
		}
	}
	
	// Update is called once per frame
	void Update () {
		
	}
	
	public void OnStartHandAnimation() {
		_startAnimation = true;
		_animation = Animate ();
		StartCoroutine(_animation);
	}
	
	public void OnStopHandAnimation() {
		// Stops the coroutine that OnStartHandAnimation stored in _animation, so that method has
		// to run before this one.
		StopCoroutine (_animation);
		_startAnimation = false;
		if (null != _handInstance) {
			_handInstance.SetActive(false);
		}
	}
	
	IEnumerator Animate() {
		while (_startAnimation == true && null != _handInstance) {
			_handInstance.SetActive(_hide);
			_hide = !_hide;
			// The loop ends once _startAnimation turns false, and the object is left in whichever
			// state it was last set to.
			yield return new WaitForSeconds (0.5f);
		}
	}
	
}
