/*
 * Steers a helicopter toward the object tagged GameCamera on every physics step. It yaws toward
 * the target, eases its speed up or down, tilts the model to show pitch and bank, and bobs its
 * height around flyHeight with Perlin noise. It always moves along its own forward axis, so it
 * closes on the target by turning toward it.
 */
using UnityEngine;

public class Helicopter : MonoBehaviour {

	public Transform target;
	public Transform followPointRoot;
	public Transform followPoint;
	private Transform myTransform;
	public float currentSpeed;
	public float targetSpeed;
	public float maxSpeed=30;
	public float stopMoveMinDistance=10;
	public float rotateSpeed=30;
	private Vector3 direction;
	private float distance;
	public float heightScale=1;
	public float xScale=1;
	public float flyHeight;
	public bool reverse;
	public Transform model;

	public void Active()
	{
		gameObject.SetActive(true);
		myTransform.position=target.position+MyRandom.SpheresSideRandomPoint2D(100);
	}

	public void Unactive()
	{
		gameObject.SetActive(false);
	}

	private void Awake()
	{
		myTransform=transform;
		// Detaching followPointRoot keeps it from moving with the helicopter.
		followPointRoot.parent=null;
		FindTarget();
	}

	private void FindTarget()
	{
		target=GameObject.FindWithTag("GameCamera").transform;
	}

	private void UpDown()
	{
		// Perlin noise sampled along time gives a smooth value of about 0 to 1, which heightScale
		// then scales; reverse mirrors it as 1 minus the value.
		float curveValue=heightScale*Mathf.PerlinNoise(Time.time*xScale,0);
		if(reverse)
		{
			curveValue=1-curveValue;
		}
		Vector3 position=transform.position;
		position.y=flyHeight+curveValue;
		transform.position=position;
	}

	public void MoveToTarget()
	{
		if(target)
		{
			Vector3 myPosition=myTransform.position;
			myPosition.y=0;
			Vector3 targetPosition=target.position;
			targetPosition.y=0;
			direction=(targetPosition-myPosition).normalized;
			distance=(targetPosition-myPosition).magnitude;
			// The target speed rises linearly from 0 at stopMoveMinDistance to maxSpeed at twice
			// that distance. With the defaults 10 and 30, a distance of 15 gives 30/10*5 = 15.
			targetSpeed=maxSpeed/stopMoveMinDistance*(distance-stopMoveMinDistance<0?0:distance-stopMoveMinDistance);
			targetSpeed=targetSpeed>maxSpeed?maxSpeed:targetSpeed<0?0:targetSpeed;
			if(currentSpeed<targetSpeed)
			{
				// The speed changes by 50 per second toward targetSpeed and is then clamped to the
				// range 0 to maxSpeed.
				currentSpeed+=Time.deltaTime*50;
			}else
			{
				currentSpeed-=Time.deltaTime*50;
			}
			
			currentSpeed=currentSpeed>maxSpeed?maxSpeed:currentSpeed<0?0:currentSpeed;
			myTransform.position+=myTransform.forward*currentSpeed*Time.deltaTime;
		}
	}

	public void LookAtTarget()
	{
		// The sign of the cross product's y part shows which side the target is on, and that sets
		// the direction of the yaw.
		Vector3 playerDirection=Vector3.Cross(myTransform.forward,target.position-myTransform.position).normalized;
		myTransform.Rotate(0,playerDirection.y*Time.deltaTime*rotateSpeed,0);
	}

	public void SimulationAnimation()
	{
		Vector3 playerDirection=Vector3.Cross(model.forward,target.position-model.position).normalized;

		Vector3 rotation=Vector3.zero;

		// rotation starts from zero on every call, so each angle is the clamped value scaled by
		// the lerp factor Time.deltaTime*25 and does not build up across frames.
		rotation.x=Mathf.LerpAngle(rotation.x,Mathf.Clamp(currentSpeed,-30,30),Time.deltaTime*25);
		rotation.z=Mathf.LerpAngle(rotation.z,playerDirection.y*Mathf.Clamp(-currentSpeed,-30,30),Time.deltaTime*25);

		model.localEulerAngles=rotation;
	}
	private void FixedUpdate()
	{
		this.LookAtTarget();
		MoveToTarget();
		SimulationAnimation();
		UpDown();
	}

}
