/*
 * Draws one heart per hit point under heartsRoot, set out in rows of numberPerLayer, and moves the
 * whole widget to its follow target's position on every LateUpdate. Every SetNowHp call destroys
 * the current hearts and rebuilds the layout from scratch. Initialize has to run first, because it
 * caches the transform that LateUpdate moves.
 */
using UnityEngine;

public class HpUI : MonoBehaviour {

	[SerializeField]
	private int nowHp;
	private bool updateInsideHp;
	private bool restoreHp;
	[SerializeField]
	private GameObject heartUI_Prefab;
	[SerializeField]
	private Transform[] hearts;
	[SerializeField]
	private Transform heartsRoot;
	[SerializeField]
	private float nowSliderValue=1;
	private float nowInsideSliderValue=1;
	[SerializeField]
	private int numberPerLayer=5;
	private Transform followTarget;
	private Transform myTransform;
	private int roundTimes;

	public void Initialize(int numberPerLayer,int nowHp,Transform followTarget)
	{
		this.numberPerLayer=numberPerLayer;
		this.nowHp=nowHp;
		this.followTarget=followTarget;
		myTransform=transform;
		SetNowHp(this.nowHp);
	}

	public void SetNowHp(int nowHp)
	{
		// Destroy only takes effect at the end of the frame, so the old hearts are still children
		// while the new ones are added; hearts refers only to the new ones.
		DestroyChildren();
		this.nowHp=nowHp;
		hearts=new Transform[nowHp];
		InitializeHeartUI();
		SetHeartUIPosition();
	}

	private void DestroyChildren()
	{
		for(int i=heartsRoot.childCount-1;i>=0;i--)
		{
			Destroy(heartsRoot.GetChild(i).gameObject);
		}
	}

	private void InitializeHeartUI()
	{
		for(int i=0;i<nowHp;i++)
		{
			hearts[i]=InstantiateHeartUI();
		}
	}

	private void SetHeartUIPosition()
	{
		int column;
		int layer;
		int pre_Layer;
		int spacing;
		int totalLayer;
		bool even;
		int side;

		column=0;
		layer=1;
		pre_Layer=0;
		side=1;
		even=false;
		spacing=0;
		// The row count rounds up. For example, 7 hearts at 5 per row gives 2 rows, and the last
		// row holds 7 - 5 = 2.
		totalLayer=Mathf.CeilToInt((float)nowHp/numberPerLayer);
		for(int i=0;i<nowHp;i++)
		{
			Transform heartTransform=hearts[i];
			if(layer!=pre_Layer)
			{
				pre_Layer=layer;
				column=0;
				int leftNumber;
				if(layer<totalLayer)
				{
					leftNumber=numberPerLayer;
				}else
				{
					leftNumber=nowHp-(totalLayer-1)*numberPerLayer;
				}
				if(leftNumber%2==0)
				{
					even=true;
				}else
				{
					even=false;
				}
				spacing=320;
				roundTimes=0;
				side=1;
			}
			// Rows with an even count place mirrored pairs at x 160, -160, 480, -480 and so on.
			// Rows with an odd count place the first heart at x 0, then pairs at 320, -320 and
			// 640, -640 and so on. Each row sits 320 above the one before it.
			if(even)
			{
				heartTransform.localPosition=new Vector3((160+spacing*column)*side,(layer-1)*320,0);
				if(IsRound())
				{
					column++;
				}
			}else
			{
				if(column==0)
				{
					heartTransform.localPosition=new Vector3(spacing*column*side,(layer-1)*320,0);
					column=1;
				}else
				{
					heartTransform.localPosition=new Vector3(spacing*column*side,(layer-1)*320,0);
					if(IsRound())
					{
						column++;
					}
				}
			}
			side=side==1?-1:1;
			// A new row begins after every numberPerLayer hearts.
			if(i+1==numberPerLayer*layer)
			{
				layer++;
			}
		}
	}

	private bool IsRound()
	{
		// Returns true on every second call, so the column moves out only after both hearts of a
		// pair have been placed.
		roundTimes++;
		if(roundTimes==2)
		{
			roundTimes=0;
			return true;
		}
		return false;
	}

	private Transform InstantiateHeartUI()
	{
		GameObject heartUI=Instantiate(heartUI_Prefab,heartsRoot.position,heartsRoot.rotation) as GameObject;
		heartUI.transform.parent=heartsRoot;
		heartUI.transform.localScale=Vector3.one;

		return heartUI.transform;
	}

	public void Recycle()
	{
		// The widget goes back to GamePool.hpUIPool for reuse and is not destroyed.
		GamePool.hpUIPool.Recycle(gameObject);
	}

	private void LateUpdate()
	{
		if(followTarget)
		{
			myTransform.position=followTarget.position;	
		}
	}

}
