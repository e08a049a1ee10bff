/*
 * Rotates this object about the z axis for rouletteTime seconds along an inspector animation
 * curve. It announces start and stop on a static dispatcher that every Roulette shares.
 * rotateRoulette starts the DoSpin coroutine, which picks a random speed multiplier, moves the
 * wheel once per frame and then sets a final angle.
 */
using UnityEngine;
using System.Collections;
using UnionAssets.FLE;

public class Roulette : MonoBehaviour {
	public const string ROULETTE_STARTED = "gt_roulette_started";
	public const string ROULETTE_STOPPED = "gt_roulette_stopped";

	private static EventDispatcherBase _dispatcher = new EventDispatcherBase();
	public static EventDispatcherBase dispatcher{
		get{ return _dispatcher; }
	}

	[SerializeField]
	private AnimationCurve ac;

	private bool spinning;

	[SerializeField]
	private float minSpeed = 5;
	[SerializeField]
	private float maxSpeed = 20;

	[SerializeField]
	private float rouletteTime = 30;
	[SerializeField]
	private float maximumAngle = 360;

	public void rotateRoulette(){

		StartCoroutine(DoSpin(rouletteTime, maximumAngle));

	}

	private void FixedUpdate(){ }

	private IEnumerator DoSpin(float time, float maxAngle){
		
		spinning = true;
		float timer = 0f;
		float startAngle = transform.eulerAngles.z;
		float speed = Random.Range( minSpeed, maxSpeed );
		dispatcher.dispatch(ROULETTE_STARTED);
		while( timer < time ){

			// The turn is the curve value times maxAngle times speed: a curve value of 0.5 with
			// maxAngle 360 and speed 10 puts the wheel 1800 degrees past its start.
			float angle = ac.Evaluate(timer / time) * maxAngle * speed;
			transform.eulerAngles = new Vector3( 0, 0, angle + startAngle );
			timer += Time.deltaTime;
			yield return null;

		}
		transform.eulerAngles = new Vector3( 0, 0, ( maxAngle * speed) + startAngle );
		spinning = false;
		dispatcher.dispatch(ROULETTE_STOPPED);
	}

}
