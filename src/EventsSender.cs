/*
 * Survives scene loads and forwards Unity's level-loaded callback, with the level index, to
 * subscribers.
 */
using UnityEngine;

public class EventsSender :  MonoBehaviour {
	public delegate  void OnLevelWasLoadedDelegate( int level );
	public event OnLevelWasLoadedDelegate  OnLevelWasLoadedEvent;
	
	void  Start (){
		DontDestroyOnLoad ( gameObject );
	}
	
	void OnLevelWasLoaded ( int  level  ){
		// Raising a subscriberless event would throw.
		if( OnLevelWasLoadedEvent != null ){
			OnLevelWasLoadedEvent ( level ) ;
		}
	}	
}
