/*
 * Remembers the player's last district and, only when it changes, posts an entry broadcast built
 * from the enum name; Reset sets None so that the next entry is always announced.
 */
using UnityEngine;

public class DistrictSystem : MonoBehaviour {
    [SerializeField]
    private BroadcastSystem broadcastSystem;
    private DistrictName oldPlayerDistrict;

    public void Reset()
    {
        oldPlayerDistrict = DistrictName.None;
    }

    public void PlayerEnterNewDistrict(DistrictName newPlayerDistrict)
    {
        if(oldPlayerDistrict != newPlayerDistrict)
        {
            oldPlayerDistrict = newPlayerDistrict;

            broadcastSystem.AddNewBroadcastMessage("你已进入" + newPlayerDistrict + "地区");
        }
    }
}
