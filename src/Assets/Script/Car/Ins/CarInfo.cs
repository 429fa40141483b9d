using UnityEngine;

/// <summary>
/// Per-car store data. carName and stunt are localization keys, not display text.
/// </summary>
public class CarInfo : MonoBehaviour
{
    public string carName;// 车名
    public int hp;//血量
    public int hitRate;//撞人倍率
    public string stunt;//特技表演
    public int money;//金币价钱
    public float cash;//美金价钱
}
