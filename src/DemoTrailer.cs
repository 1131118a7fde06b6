/*
 * Tilts one trailer part about a single chosen local axis while a modifier key and a direction key
 * are held. The angle lives in a stored vector that Start seeds from the starting pose. Each step
 * changes it by speed * deltaTime, clamps it to min/max and rebuilds the local rotation from it.
 * Start must run before any step.
 */
using UnityEngine;

public class DemoTrailer : MonoBehaviour {

    public Transform trailer;
    public KeyCode KeyFOR_trailer;
    public KeyCode KeyAB_trailer;
    public KeyCode KeyBAK_trailer;
    public float speedRear_trailer;
    public float minValue_trailer;
    public float maxValue_trailer;
    /// <summary>
    /// Stored angle taken from the start pose as signed angles in -180..180 and clamped here, not
    /// read from the transform each frame, so wrapped Euler values cannot pass the limits.
    /// </summary>
    Vector3 myRotation_trailer;
    /// <summary>
    /// Only the selected component of myRotation_trailer ever changes.
    /// </summary>
    public enum RotAxis_trailer { XAxis, YAxis, ZAxis };
    public RotAxis_trailer myRotAxis_trailer;

    // Use this for initialization
    void Start () {
        // Converts wrapped angles such as 300 to -60 so the clamp compares signed values.
        myRotation_trailer = new Vector3(Mathf.DeltaAngle(0f, trailer.localEulerAngles.x), Mathf.DeltaAngle(0f, trailer.localEulerAngles.y), Mathf.DeltaAngle(0f, trailer.localEulerAngles.z));
    }
	
	// Update is called once per frame
	void Update () {
        // With both direction keys held, Treiup and Treidowen both run and cancel out unless a
        // limit is hit.
        if (Input.GetKey(KeyAB_trailer) && Input.GetKey(KeyFOR_trailer))
        {
            Treiup();
        }
        if (Input.GetKey(KeyAB_trailer) && Input.GetKey(KeyBAK_trailer))
        {
            Treidowen();
        }
        
    }

    /// <summary>
    /// For example, speed 20 at deltaTime 0.05 adds 1 degree per frame, stopping at
    /// maxValue_trailer.
    /// </summary>
    public void Treiup()
    {
        switch (myRotAxis_trailer)
        {
            case RotAxis_trailer.XAxis:
                myRotation_trailer.x = Mathf.Clamp(myRotation_trailer.x + speedRear_trailer * Time.deltaTime, minValue_trailer, maxValue_trailer);
                break;
            case RotAxis_trailer.YAxis:
                myRotation_trailer.y = Mathf.Clamp(myRotation_trailer.y + speedRear_trailer * Time.deltaTime, minValue_trailer, maxValue_trailer);
                break;
            case RotAxis_trailer.ZAxis:
                myRotation_trailer.z = Mathf.Clamp(myRotation_trailer.z + speedRear_trailer * Time.deltaTime, minValue_trailer, maxValue_trailer);
                break;
        }
        trailer.transform.localRotation = Quaternion.Euler(myRotation_trailer);
    }
    /// <summary>
    /// Subtracts the step, and the result stays at or above minValue_trailer.
    /// </summary>
    public void Treidowen()
    {
        switch (myRotAxis_trailer)
        {
            case RotAxis_trailer.XAxis:
                myRotation_trailer.x = Mathf.Clamp(myRotation_trailer.x - speedRear_trailer * Time.deltaTime, minValue_trailer, maxValue_trailer);
                break;
            case RotAxis_trailer.YAxis:
                myRotation_trailer.y = Mathf.Clamp(myRotation_trailer.y - speedRear_trailer * Time.deltaTime, minValue_trailer, maxValue_trailer);
                break;
            case RotAxis_trailer.ZAxis:
                myRotation_trailer.z = Mathf.Clamp(myRotation_trailer.z - speedRear_trailer * Time.deltaTime, minValue_trailer, maxValue_trailer);
                break;
        }
        trailer.transform.localRotation = Quaternion.Euler(myRotation_trailer);
    }
}
