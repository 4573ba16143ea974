/*
 * Wraps the TapProperties that GameManager samples for a move's tap point and timing.
 */
using UnityEngine;

public class Tap  {

	public TapProperties properties ;

	public Tap(TapProperties properties) {
		this.properties = properties ;
	}
}
