/*
 * Four components that tween their object a fixed distance in one direction with iTween on their
 * first TriggeredEffect message; the activated flag ignores later ones.
 */
using UnityEngine;

public class SlideDown : MonoBehaviour {
		
	//length of the object
	public float squaresDown;
	//time in seconds
	public float timeSec;
	
	private bool activated;
	
	/// <summary>
	/// Defaults of 5 units over 2 seconds, which Inspector values can replace.
	/// </summary>
	public SlideDown() {
		squaresDown = 5f;
		timeSec = 2f;
	}
	
	void Start () {
	
	}

	void TriggeredEffect() {
		// MoveBy is relative, so with defaults the object ends 5 units below where it stood when
		// triggered.
		if (!activated) iTween.MoveBy(gameObject, new Vector3(0,-squaresDown,0), timeSec);
		activated = true;
	}
}

public class SlideLeft : MonoBehaviour {
		
	//length of the object
	public float squaresLeft;
	//time in seconds
	public float timeSec;
	
	private bool activated;
	
	public SlideLeft() {
		squaresLeft = 5f;
		timeSec = 2f;
	}
	
	void Start () {
	
	}

	void TriggeredEffect() {
		if (!activated) iTween.MoveBy(gameObject, new Vector3(-squaresLeft,0,0), timeSec);
		activated = true;
	}
}

public class SlideRight : MonoBehaviour {
		
	//length of the object
	public float squaresRight;
	//time in seconds
	public float timeSec;
	
	private bool activated;
	
	public SlideRight() {
		squaresRight = 5f;
		timeSec = 2f;
	}
	
	void Start () {
	
	}

	void TriggeredEffect() {
		if (!activated) iTween.MoveBy(gameObject, new Vector3(squaresRight,0,0), timeSec);
		activated = true;
	}
}

public class SlideUp : MonoBehaviour {
		
	//length of the object
	public float squaresUp;
	//time in seconds
	public float timeSec;
	
	private bool activated;
	
	public SlideUp() {
		squaresUp = 5f;
		timeSec = 2f;
	}
	
	void Start () {
	}

	void TriggeredEffect() {
		// The flag is set even when already true, so only the first call starts a tween.
		if (!activated) iTween.MoveBy(gameObject, new Vector3(0,squaresUp,0), timeSec);
		activated = true;
	}
}
