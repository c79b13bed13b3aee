/*
 * Plays the toggleYes or toggleNo animation for the boolean condition and, only in Start, invokes
 * the matching Yes or No event; touchToggle flips condition and plays the new state's animation.
 */
using UnityEngine;
using UnityEngine.UI ;
using UnityEngine.Events ;

public class ToggleController : MonoBehaviour {
	
	public bool condition ;

	public UnityEvent Yes ;
	public UnityEvent No ;

	void Start(){
		if (!condition) {
			GetComponent<Animator>().Play ("toggleNo") ;
			No.Invoke () ;
		}
		else if(condition){
			GetComponent<Animator>().Play ("toggleYes") ;
			Yes.Invoke () ;
		}
	}

	public void touchToggle(){
		if (!condition) {
			GetComponent<Animator>().Play ("toggleYes") ;
			condition = true ;
		}
		else if(condition){
			GetComponent<Animator>().Play ("toggleNo") ;
			condition = false ;
		}
	}
}
