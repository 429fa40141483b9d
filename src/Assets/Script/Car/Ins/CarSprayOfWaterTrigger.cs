/*
 * Shows a spray effect and a looping sound as children of this object while at least one collider
 * overlaps its trigger. enterCount counts the overlaps. Play creates both only when the count is 0
 * before the increment, and Stop removes them only when the decrement brings it back to 0.
 */
using UnityEngine;

public class CarSprayOfWaterTrigger : MonoBehaviour
{
    [SerializeField]
    private GameObject sprayOfWater_Prefab;
    [SerializeField]
    private AudioClip audioClip2;
    
    private int enterCount;
    
    private Transform sprayOfWater;
    private Transform myTransform;
   
    private bool isPlaying;

    private AudioController audioController;

    private void Awake()
    {
        myTransform = transform;
    }

    private void OnTriggerEnter()
    {
        Play();
        // Incremented after Play, so Play sees 0 only for the first overlapping collider.
        enterCount++;
    }

    private void OnTriggerExit()
    {
        // Decremented before Stop, so only the last exit removes the effect.
        enterCount--;
        Stop();
    }

    private void Play()
    {
        if (enterCount == 0)
        {
            //播放漩涡
            GameObject _go = Instantiate(sprayOfWater_Prefab, myTransform.position, myTransform.rotation) as GameObject;
            sprayOfWater = _go.transform;
            sprayOfWater.parent = myTransform;

            //播放音乐
            audioController = AudioManager.PlayAudioClip_LoopAsChild(audioClip2, transform, 10, 1, 1).gameObject.AddComponent<AudioController>();


        }
    }

    private void Stop()
    {
        if (enterCount == 0)
        {//停止漩涡
            // Detached first so the effect stays where it is during its 1-second delayed destroy.
            sprayOfWater.parent = null;
            Destroy(sprayOfWater.gameObject, 1);

            //停止音乐
            Destroy(audioController.gameObject);
           
        }
    }
}
