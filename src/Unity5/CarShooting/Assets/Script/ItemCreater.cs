/*
 * Drops random items from WeaponsAndItemsDepot onto valid ground. Active starts a loop that, while
 * the game state is Start and the GameCamera object has been found, places one item 150 to 200
 * units from it and schedules the next drop. Ground points are found by random sampling inside the
 * X and Z bounds, one try per frame, until a downward cast hits a terrain tag from the list. The
 * public overload places a single item within a given radius of any position and schedules nothing
 * after it.
 */
using UnityEngine;
using System.Collections;

public class ItemCreater : MonoBehaviour
{
	[SerializeField]
	private Transform player;
	private RaycastHit rayHit;
	[SerializeField]
	private LayerMask layer;

	[SerializeField]
	private Vector2 instantiateRangeX=new Vector2(100,2900);
	[SerializeField]
	private Vector2 instantiateRangeZ=new Vector2(100,2900);

	private Vector3 instantiatePoint;
	private WeaponsAndItemsDepot weaponsAndItemsDepot;

	public void Active()
	{
		gameObject.SetActive(true);
		// The camera is searched for once a second until it is found; in the meantime
		// InstantiateItem keeps rescheduling itself.
		InvokeRepeating("FindPlayer",1,1);
		Invoke("InstantiateItem",1);
	}

	public void Reset()
	{
		gameObject.SetActive(false);
		CancelInvoke("InstantiateItem");
	}

	private void FindPlayer()
	{
		GameObject myPlayer=GameObject.FindWithTag("GameCamera");
		if(myPlayer!=null)
		{
			player=myPlayer.transform;
			CancelInvoke("FindPlayer");
		}
	}

	private void InstantiateItem()
	{
		if(GameManager.gameState==GameState.Start)
		{
			if(player)
			{
				StartCoroutine(InstantiateItem2());
			}else
			{
				// Random.Range with int arguments excludes the upper bound, so the next try comes
				// after 5 to 30 whole seconds.
				Invoke("InstantiateItem",Random.Range(5,31));
			}
		}else
		{
			Invoke("InstantiateItem",Random.Range(5,31));
		}
	}

	private IEnumerator InstantiateItem2()
	{
		yield return StartCoroutine(FindInstantiatePoint(player.position,150,200));
		if(!weaponsAndItemsDepot)
		{
			weaponsAndItemsDepot=GameObject.FindWithTag("WeaponsAndItemsDepot").GetComponent<WeaponsAndItemsDepot>();
		}
		GameObject items=weaponsAndItemsDepot.GetRandomWeaponsAndItems();

		Vector3 position=instantiatePoint;
		position.y+=1.5f;

		// Clamps x and z into the spawn bounds. For example, with the default range an x of 2950
		// becomes 2900.
		position.x=position.x<instantiateRangeX.x?instantiateRangeX.x:position.x>instantiateRangeX.y?instantiateRangeX.y:position.x;
		position.z=position.z<instantiateRangeZ.x?instantiateRangeZ.x:position.z>instantiateRangeZ.y?instantiateRangeZ.y:position.z;

		items.transform.position=position;

		Invoke("InstantiateItem",(Random.Range(5,31)));
	}

	public void InstantiateItem(Vector3 instantiatePosition,int maxRange)
	{
		StartCoroutine(InstantiateItem2(instantiatePosition,maxRange));
	}
	
	private IEnumerator InstantiateItem2(Vector3 instantiatePosition,int maxRange)
	{
		// A minRange of 0 lets the point land anywhere within maxRange of the position, including
		// on the position itself.
		yield return StartCoroutine(FindInstantiatePoint(instantiatePosition,0,maxRange));
		Vector3 position=instantiatePoint;

		if(!weaponsAndItemsDepot)
		{
			weaponsAndItemsDepot=GameObject.FindWithTag("WeaponsAndItemsDepot").GetComponent<WeaponsAndItemsDepot>();
		}
		GameObject item=weaponsAndItemsDepot.GetRandomWeaponsAndItems();
		position.y+=1.5f;
		item.transform.position=position;
	}

	private IEnumerator FindInstantiatePoint(Vector3 originPosition,int minRange,int maxRange)
	{
		Vector3 randomPosition=Vector3.zero;
		bool finish=false;
		while(!finish)
		{
			randomPosition=MyRandom.BetweenTwoSpheresRandomPoint2D(minRange,maxRange)+originPosition;
			if(!IsOutRange(randomPosition))
			{
				// The cast starts at height 100 and reaches 110 units down, to y -10. The sphere
				// cast checks that a 1-unit-wide area is terrain, and then a thin ray takes the
				// exact hit point.
				randomPosition.y=100;
				if(Physics.SphereCast(randomPosition,1f,Vector3.down,out rayHit,110f,layer))
				{
					switch(rayHit.collider.tag)
					{
					case "Lawn":
					case "Desert":
					case "Mountain":
					case "Road":
					case "Sandbeach":
						if(Physics.Raycast(randomPosition,Vector3.down,out rayHit,110f,layer))
						{
							randomPosition=rayHit.point;
							finish=true;
						}
						break;
					}
				}
			}
			// Yielding spreads the retries over frames; if no valid ground lies in range, the
			// search keeps retrying every frame.
			yield return null;
		}
		// The result is handed back through this field, and the calling coroutine reads it after
		// its yield returns.
		instantiatePoint=randomPosition;
	}

	private bool IsOutRange(Vector3 position)
	{
		if(position.x<instantiateRangeX.x||position.x>instantiateRangeX.y)
		{
			return true;
		}
		if(position.z<instantiateRangeZ.x||position.z>instantiateRangeZ.y)
		{
			return true;
		}
		return false;
	}
}
