/*
 * Base controller whose virtual start and clear hooks only log a message unless a subclass
 * overrides them.
 */
using UnityEngine;

public class CommonGameController : MonoBehaviour {
	
	public virtual void StartGame(){
		Debug.Log("StartGame is not implemented");
	}
	
	public virtual void ClearBeforeStartGame(){
		Debug.Log("ClearBeforeStartGame is not implemented");
	}
}
