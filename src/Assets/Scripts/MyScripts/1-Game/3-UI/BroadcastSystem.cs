/*
 * Keeps a stack of on-screen broadcast labels. Each message is instantiated from a label prefab
 * under this object and added to messageList, then all labels are repositioned so the newest sits
 * lowest. A message arrives either as plain text or as an event type plus name, which
 * CombineContent turns into Chinese or English text according to Localization.language. Labels
 * destroyed elsewhere leave null entries that ClearNull drops before each add, and Reset destroys
 * them all.
 */
using UnityEngine;
using System.Collections;

public class BroadcastSystem : MonoBehaviour 
{
	[SerializeField]
	private UILabel broadcastMessage_Prefab;

	private GameManager gameManager;
	private ArrayList messageList = new ArrayList();

	void Start () 
	{
		gameManager = GameObject.FindWithTag("GameManager").GetComponent<GameManager>();
	}

	public void Welcome()
	{
	}

	void Welcome1()
	{
		if(Localization.language == "简体中文")
		{
			AddNewBroadcastMessage("游戏目标：拾取武器，逃避毒气，成为最后一个幸存者");
		}
		else
		{
			AddNewBroadcastMessage("Goal: Pickup Arms, away from Gas, Become the last Survivor");
		}
	}

	public void AddNewBroadcastMessage(GameBroadcastEventType gameBroadcastEventType, string whoOrWhere)
	{
		// Pruning first keeps destroyed labels from taking a slot or being positioned below.
		ClearNull();
		messageList.Add(InstantiateBroadcastMessage(CombineContent(gameBroadcastEventType, whoOrWhere)));
		SetBroadcastMessagePosition();
	}
	
	public void AddNewBroadcastMessage(string message)
	{
		ClearNull();
		messageList.Add(InstantiateBroadcastMessage(message));
		SetBroadcastMessagePosition();
	}
	
	
	private Transform InstantiateBroadcastMessage(string message)
	{
		UILabel broadcastMessage = Instantiate(broadcastMessage_Prefab) as UILabel;
		broadcastMessage.text = message;
		// Deactivating and reactivating runs the label's OnDisable and OnEnable again after its
		// text is set.
		broadcastMessage.gameObject.SetActive(false);
		broadcastMessage.gameObject.SetActive(true);

        broadcastMessage.transform.parent = transform;
        // Unit scale is set again after parenting, since assigning transform.parent keeps the
        // world scale.
        broadcastMessage.transform.localScale = Vector3.one;
		
		return broadcastMessage.transform;
	}
	
	private void ClearNull()
	{
		if(messageList.Count > 0)
		{
			// Walking backwards keeps RemoveAt from shifting entries not yet checked.
			for(int i = messageList.Count - 1; i >= 0; i--)
			{
				Transform t = messageList[i] as Transform;
				// Unity's equality makes a destroyed Transform compare equal to null, which is how
				// expired messages are found.
				if(t == null)
				{
					messageList.RemoveAt(i);
				}
			}
		}
	}
	
	private void ClearAll()
	{
		if(messageList.Count > 0)
		{
			for(int i = messageList.Count - 1; i >= 0; i--)
			{
				Transform t = messageList[i] as Transform;
				if(t)
                {
                    Destroy(t.gameObject);
                }
				messageList.RemoveAt(i);
			}
		}
	}
	
	private void SetBroadcastMessagePosition()
	{
		if(messageList.Count > 0)
		{
			int j = 0;
            // The last-added message gets y 0 and each older one sits 40 units higher: with three
            // messages, indices 2, 1 and 0 go to 0, 40 and 80.
            for (int i = messageList.Count - 1; i >= 0; i--)
			{
				Transform t = messageList[i] as Transform;
                t.localPosition = new Vector3(0, j * 40, 0);
                j ++;
			}
		}
	}

	public void Reset()
	{
		ClearAll();
	}


	/// <summary>
	/// An unmatched event type returns an empty string, so the label shows blank.
	/// </summary>
	string CombineContent(GameBroadcastEventType gameBroadcastEventType, string whoOrWhere)
	{
		switch (gameBroadcastEventType)
		{
			case GameBroadcastEventType.SurvivorBeKilledWithGunDown:
				if(Localization.language == "简体中文")
				{
					// The survivor count is read as it stands and lowered by one: with
					// leftSurvivorCount 5 the message reports 4 left.
					return "一名幸存者被击毙了，剩余" + (GameManager.leftSurvivorCount - 1) + "名";
				}
				else
				{
					return "1 Survivor been shot，"+ (GameManager.leftSurvivorCount-1) +" Survivors left";
				}
			case GameBroadcastEventType.SurvivorBeKilledWithExplosion:
				if(Localization.language == "简体中文")
				{
					return "一名幸存者被炸死了，剩余" + (GameManager.leftSurvivorCount - 1) + "名";
				}
				else
				{
					return "1 Survivor been blow-up，"+ (GameManager.leftSurvivorCount-1) +" Survivors left";
				}
			case GameBroadcastEventType.SurvivorDrowningBeKilledWithPoison:
				if(Localization.language == "简体中文")
				{
					return "一名幸存者被毒气毒死了，剩余" + (GameManager.leftSurvivorCount - 1) + "名";
				}
				else
				{
					return "1 Survivor ran into gas，"+ (GameManager.leftSurvivorCount-1) +" Survivors left";
				}
			
			case GameBroadcastEventType.SurvivorDrowned:
				if(Localization.language == "简体中文")
				{
					return "一名幸存者溺水了，剩余" + (GameManager.leftSurvivorCount - 1) + "名";
				}
				else
				{
					return "1 Survivor been drown，"+ (GameManager.leftSurvivorCount-1) +" Survivors left";
				}
				
				case GameBroadcastEventType.ACertainAreaIsFierceFighting:
					if(Localization.language == "简体中文")
					{
						return "某地区正在发生激烈战斗";
					}
					else
					{
						return "Somewhere is battling";
					}
					
					case GameBroadcastEventType.SuppliesHaveBeenPutToTheSafetyPoint:
						if(Localization.language == "简体中文")
						{
							return "补给品已投放";
						}
						else
						{
							return "Supplies have been drop";
						}
						
						case GameBroadcastEventType.SupplyPlaneCrashedInACertainAreaALargeNumberOfScatteredSupplies:
							if(Localization.language == "简体中文")
							{
								return "补给飞机坠毁，大量补给品散落";
							}
							else
							{
								return "Plane crash lots of supplies been drop";
							}
		}
		return string.Empty;
	}
}
