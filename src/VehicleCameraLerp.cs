/*
 * While the static flag isPos is set, each frame eases the main camera's grandparent transform
 * toward CameraPosition's position and rotation.
 */
using UnityEngine;
using UnityEngine.UI;

public class VehicleCameraLerp : MonoBehaviour
{

    public Transform CameraPosition;
    /// <summary>
    /// Static, so one flag is shared by every instance.
    /// </summary>
    public static bool isPos;
    public float Camspeed = 1f;

    // Use this for initialization
    void Start()
    {

    }



    // Update is called once per frame
    void Update()
    {
        if (isPos == true)
        {
            // Each frame covers deltaTime times Camspeed of the remaining gap, so at 0.02 s and
            // speed 1 it closes 2% and slows near the target.
            Camera.main.transform.parent.parent.position = Vector3.Lerp(Camera.main.transform.parent.parent.position, CameraPosition.position, Time.deltaTime * Camspeed);
            Camera.main.transform.parent.parent.rotation = Quaternion.Lerp(Camera.main.transform.parent.parent.rotation, CameraPosition.rotation, Time.deltaTime * Camspeed);
        }
    }
}
