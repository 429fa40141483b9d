/*
 * Tilts a separate body model to fake suspension. Pitch follows the change in
 * SimpleCarController.CurrentSpeed between physics steps, and roll follows CurrentSteerAngle. Each
 * is clamped and eased toward its target in FixedUpdate. Once a second, CheckVisible disables the
 * component while the car's screen point is outside the screen, which stops FixedUpdate, and
 * enables it again when the point is back on screen.
 */
using UnityEngine;

public class CarPhysicsSimulationAnimation : MonoBehaviour
{
    [SerializeField]
    private Transform carBodyModel;
    private SimpleCarController simpleCarController;
    
    /// <summary>
    /// Cached angles that both Simulation methods write in full, so each keeps the other axis's
    /// latest value; y stays 0.
    /// </summary>
    private Vector3 carBodyModelLocalEulerAngles;

    private float lastSpeed;
    private float speedFluctuationDifference;

    [SerializeField]
    private float maxX = 5;
    [SerializeField]
    private float minX = -5;

    [SerializeField]
    private float maxZ = 10;
    [SerializeField]
    private float minZ = -10;

    //摄像机的检测
    private bool visible = true;
    private Transform myTransform;
    private Camera mainCam;
    private bool reset = true;

    // Use this for initialization
    private void Start()
    {
        simpleCarController = GetComponent<SimpleCarController>();
        myTransform = transform;
        mainCam = Camera.main;

        InvokeRepeating("CheckVisible", 1, 1);
    }

    // Use this for FixedUpdate
    private void FixedUpdate()
    {
        //X轴的模拟
        SimulationX();

        //Z轴的模拟
        SimulationZ();
    }

    private void SimulationX()
    {
         //计算速度波动变化量
        speedFluctuationDifference = (simpleCarController.CurrentSpeed - lastSpeed);
        lastSpeed = simpleCarController.CurrentSpeed;

        //对变化量进行处理
        float _x = 2 * speedFluctuationDifference * maxX;

        // Clamps to [minX,maxX]. Example: a speed rise of 0.5 in one step gives 2*0.5*5 = 5, which
        // is already at maxX, so the target pitch is -5.
        _x = _x > maxX ? maxX : _x < minX ? minX : _x;

        //开使模拟车身前后傾斜
        carBodyModelLocalEulerAngles.x = Mathf.LerpAngle(carBodyModelLocalEulerAngles.x, -_x, Time.deltaTime * 5);
        carBodyModel.localEulerAngles = carBodyModelLocalEulerAngles;
    }
    private void SimulationZ()
    {
        //对转向角进行处理
        float _z = 2 * simpleCarController.CurrentSteerAngle * maxZ;

        // Example: a steer angle of 0.3 gives 2*0.3*10 = 6, which lies within ±10 and is kept.
        _z = _z > maxZ ? maxZ : _z < minZ ? minZ : _z;
        
        //开使模拟车身左右傾斜
        carBodyModelLocalEulerAngles.z = Mathf.LerpAngle(carBodyModelLocalEulerAngles.z, _z, Time.deltaTime * 5);
        carBodyModel.localEulerAngles = carBodyModelLocalEulerAngles;
    }
    
    private void CheckVisible()
    {
        Rect _rect = new Rect(0, 0, Screen.width, Screen.height);
        // Rect.Contains with a Vector3 tests only x and y, so the depth of the screen point is
        // ignored.
        Vector3 _pos = mainCam.WorldToScreenPoint(myTransform.position);

        if (!_rect.Contains(_pos))
        {
            visible = false;
            enabled = false;//关闭脚本:物体在镜头范围外
        }
        else
        {
            visible = true;
            enabled = true;//开启脚本:物体在镜头范围内
        }
    }
}
