/*
 * Plays the opening dive cutscene as one timed coroutine. The diver is pushed away from camera1's
 * second child, the water effects are enabled, the view switches to camera2, and the screen fades.
 * Once the scene has faded back in, the player is placed, the controls and timer are enabled, and
 * the diver object switches itself off.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
public class ScubaDiverMovement : MonoBehaviour {

	public GameObject camera1,camera2,scubaPath;
	public float timeToReachPlayer;
	public float timeToReachDestination;
	Animator anim;
	// Use this for initialization
	void Start () {
		camera1.SetActive (true);
		anim = GetComponent<Animator> ();
		StartCoroutine(StartCutScene());
	}
	
	// Update is called once per frame
	void Update () {
		
	}
	IEnumerator StartCutScene()
	{
		yield return new WaitForSeconds (timeToReachPlayer);
		anim.SetBool ("Dive", true);
		// The impulse of -7 pushes the diver away from camera1's second child along the normalised
		// direction.
		Vector3 resultingVector = (camera1.transform.GetChild (1).position - transform.position).normalized;
		GetComponent<Rigidbody> ().AddForce (resultingVector * -7f, ForceMode.Impulse);
		yield return new WaitForSeconds (1.35f);
		LevelManager.instance.ScreenFading (false, 14f);
        // Gravity is turned off after the jump so the diver does not keep falling once it is
        // underwater.
        GetComponent<Rigidbody>().useGravity = false;
		scubaPath.SetActive (true);
		yield return new WaitForSeconds (0.7f);
		GetComponent<Collider> ().enabled = false;
		LevelManager.instance.EnableWaterEffect ();
		LevelManager.instance.EnableUnderWaterEnv ();

        camera1.SetActive (false);
		camera2.SetActive (true);
		yield return new WaitForSeconds (timeToReachDestination);
		LevelManager.instance.ScreenFading (true, 1f);	
		// A one-second wait gives the fade-out time to finish before the player is repositioned
		// behind the fade-in.
		yield return new WaitForSeconds(1f);
		LevelManager.instance.ScreenFading (false, 5f);
		anim.SetBool ("Dive", false);
		LevelManager.instance.SetPlayerPosition ();
		LevelManager.instance.EnableGameControls ();
        LevelManager.instance.timerFlag = true;
        camera2.SetActive (false);
		// Deactivating the diver also stops this coroutine, so the cutscene runs once.
		gameObject.SetActive (false);
	}
}
