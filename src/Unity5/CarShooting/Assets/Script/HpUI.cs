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
		int dec ;
		int j;
		int pre_Layer;
		int numberPerLayer2;
		int totalLayer;
		bool even;
		int square;

		dec=0;
		j=1;
		pre_Layer=0;
		square=1;
		even=false;
		numberPerLayer2=0;
		totalLayer=Mathf.CeilToInt((float)nowHp/(float)numberPerLayer);
		for(int i=0;i<nowHp;i++)
		{
			Transform heartTransform=hearts[i];
			if(j!=pre_Layer)
			{
				pre_Layer=j;
				dec=0;
				int leftNumber=0;
				leftNumber=nowHp-numberPerLayer*(pre_Layer-1);
				if(j<totalLayer)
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
				numberPerLayer2=320;
				dec=0;
				roundTimes=0;
				square=1;
			}
			if(even)
			{
				heartTransform.localPosition=new Vector3((160+numberPerLayer2*dec)*square,(j-1)*320,0);
				if(IsRound())
				{
					dec++;
				}
			}else
			{
				if(dec==0)
				{
					heartTransform.localPosition=new Vector3(numberPerLayer2*dec*square,(j-1)*320,0);
					dec=1;
				}else
				{
					heartTransform.localPosition=new Vector3(numberPerLayer2*dec*square,(j-1)*320,0);
					if(IsRound())
					{
						dec++;
					}
				}
			}
			square=square==1?-1:1;
			if((float)(i+1)/(float)(numberPerLayer*j)==1)
			{
				j++;
			}
		}
	}

	private bool IsRound()
	{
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
