/*
 * A thrown grenade. Active stores the owner id and damage, launches the grenade forward with a
 * spin, colours its particles by id, and starts a flash loop and a lifetime timer. It goes off
 * when the timer ends or when it touches a car body with a different id. Going off spawns an
 * AreaDamage object carrying the same damage and id and then destroys the grenade. beDestroy makes
 * sure this runs at most once.
 */
using UnityEngine;

public class Grenade : MonoBehaviour {

	public int id;

	[SerializeField]
	private GameObject areaDamage;
	[SerializeField]
	private GameObject crashAudioTrigger;
	[SerializeField]
	private ParticleSystem particleSystem;
	private int damage;
	private bool beDestroy;
	private ParticleControl particleControl;
	[SerializeField]
	private AudioClip crashSound;
	[SerializeField]
	private MeshRenderer myMeshRenderer;
	private Material originMaterial;
	private Material self_Illumin_Diffuse_Material;
	[SerializeField]
	private Texture2D whiteTexture1;
	private int textureNum;
	[SerializeField]
	private int moveSpeed=30;
	[SerializeField]
	private int duration=10;


	public void Active(int id,int damage)
	{
		this.id=id;
		this.damage=damage;

		beDestroy=false;

		// The current material is kept so that Flicker can switch between it and a new white
		// self-illuminated material.
		originMaterial=myMeshRenderer.material;
		self_Illumin_Diffuse_Material=new Material(Shader.Find("Self-Illumin/Diffuse"));

		self_Illumin_Diffuse_Material.mainTexture=whiteTexture1;

		GetComponent<Rigidbody>().velocity=transform.forward*moveSpeed;

		GetComponent<Rigidbody>().angularVelocity=transform.right*360;

		Flicker();


		if(id==0)
		{
			// Id 0 gets blue particles and every other id gets red.
			particleSystem.startColor=new Color(0,0,1);
		}else
		{
			particleSystem.startColor=new Color(1,0,0);
		}
		particleSystem.Play();

		Invoke("ActiveCrashAudioTrigger",0.1f);

		CancelInvoke("GrenadeDestroy");
		Invoke("GrenadeDestroy",duration);
	}

	private void GrenadeDestroy()
	{
		if(!beDestroy)
		{
			// Cancelling the timer covers the case where a collision sets the grenade off before
			// its lifetime runs out.
			CancelInvoke("GrenadeDestroy");
			beDestroy=true;

			GameObject areaDamageGameObject=Instantiate(areaDamage,transform.position,areaDamage.transform.rotation) as GameObject;
			areaDamageGameObject.GetComponent<AreaDamage>().Active(damage,id);

			Destroy(gameObject);
		}
	}

	private void ActiveCrashAudioTrigger()
	{
		crashAudioTrigger.SetActive(true);
	}

	private void Flicker()
	{
		// The white material is shown for 0.1 s and the normal one for 0.2 s, so the grenade
		// blinks once every 0.3 s until it is destroyed.
		if(textureNum==0)
		{
			textureNum=1;
			myMeshRenderer.material=self_Illumin_Diffuse_Material;
			Invoke("Flicker",0.1f);
		}else
		{
			textureNum=0;
			myMeshRenderer.material=originMaterial;
			Invoke("Flicker",0.2f);
		}
	}

	private void OnTriggerEnter(Collider other)
	{
		if(!beDestroy)
		{
			switch(other.tag)
			{
			case "CarBody":
				Car car=other.attachedRigidbody.GetComponent<Car>();
				// Cars that share the grenade's id are ignored.
				if(id!=car.id)
				{
					AudioManager.PlayAudioClip_OneShot(crashSound,transform.position,150,1,1);
					GrenadeDestroy();
				}
				break;
			}
		}
	}

}
