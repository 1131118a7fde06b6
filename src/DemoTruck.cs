/*
 * Animates a truck body. A ladle steps about one axis within clamped limits, and a cover toggles
 * open or shut on a key press and eases toward its target every frame. Start seeds the ladle's
 * signed angles and takes the cover's starting rotation as its target. After the frame's updates,
 * LateUpdate turns the two pistons to face each other.
 */
using UnityEngine;

[ExecuteInEditMode]
public class DemoTruck : MonoBehaviour {


    public Transform cover;
    public KeyCode key_cover;
    public float angelFB_cover;
    /// <summary>
    /// Target rotation the cover eases toward; only key presses change it.
    /// </summary>
    private Quaternion tRotation_cover;
    public Transform Piston1;
    public Transform Piston2;

    public Transform Ladle;
    public KeyCode KeyFOR_Ladle;
    public KeyCode KeyAB_Ladle;
    public KeyCode KeyBAK_Ladle;
    public float speedRear_Ladle;
    public float minValue_Ladle;
    public float maxValue_Ladle;

    Vector3 myRotation_Ladle;
    public enum RotAxis_Ladle { XAxis, YAxis, ZAxis };
    public RotAxis_Ladle myRotAxis_Ladle;


    /// <summary>
    /// Gives a Lerp factor of 10 * 0.3 * deltaTime, so at 60 fps each frame closes about 5 % of the
    /// remaining gap.
    /// </summary>
    private float smooth = 0.3f;
    /// <summary>
    /// Decides which way the next key press turns the target.
    /// </summary>
    private bool coverClosed = true;
    // Use this for initialization
    void Start () {
        myRotation_Ladle = new Vector3(Mathf.DeltaAngle(0f, Ladle.localEulerAngles.x), Mathf.DeltaAngle(0f, Ladle.localEulerAngles.y), Mathf.DeltaAngle(0f, Ladle.localEulerAngles.z));
        // The target starts equal to the current pose, so the cover does not move until the key is
        // pressed.
        tRotation_cover = cover.transform.localRotation;

    }
	
	// Update is called once per frame
	void Update () {
        if (Input.GetKey(KeyAB_Ladle) && Input.GetKey(KeyFOR_Ladle))
        {
            Ladleup();
        }
        if (Input.GetKey(KeyAB_Ladle) && Input.GetKey(KeyBAK_Ladle))
        {
            Ladledowen();
        }

        // GetKeyDown is true for a single frame only, so one press flips the state once.
        if (Input.GetKeyDown(key_cover) && coverClosed == true)
        {
            // Multiplying on the right turns the target about the cover's local left axis.
            tRotation_cover *= Quaternion.AngleAxis(angelFB_cover, Vector3.left);
            coverClosed = false;
        }
        else if(Input.GetKeyDown(key_cover) && coverClosed == false)
        {
            // Applies the opposite turn, so opening then closing returns the target to where it
            // started.
            tRotation_cover *= Quaternion.AngleAxis(-angelFB_cover, Vector3.left);
            coverClosed = true;
        }
        
        // Lerp clamps t at 1, so if deltaTime exceeds one third of a second the cover snaps
        // straight to the target.
        cover.transform.localRotation = Quaternion.Lerp(cover.transform.localRotation, tRotation_cover, 10.0f * smooth * Time.deltaTime);
    }

    void LateUpdate()
    {
        // Skipped unless both pistons are assigned. Each piston keeps its own up to hold its roll.
        if (Piston1 != null && Piston2 != null)
        {
            Piston1.LookAt(Piston2.position, Piston1.up);
            Piston2.LookAt(Piston1.position, Piston2.up);
        }
    }


    /// <summary>
    /// Steps the chosen axis by speed * deltaTime, clamps it, and rebuilds the rotation from the
    /// stored vector.
    /// </summary>
    public void Ladleup(){
        switch(myRotAxis_Ladle)
        {
            case RotAxis_Ladle.XAxis:
                myRotation_Ladle.x = Mathf.Clamp(myRotation_Ladle.x + speedRear_Ladle * Time.deltaTime, minValue_Ladle, maxValue_Ladle);
                break;
            case RotAxis_Ladle.YAxis:
                myRotation_Ladle.y = Mathf.Clamp(myRotation_Ladle.y + speedRear_Ladle * Time.deltaTime, minValue_Ladle, maxValue_Ladle);
                break;
            case RotAxis_Ladle.ZAxis:
                myRotation_Ladle.z = Mathf.Clamp(myRotation_Ladle.z + speedRear_Ladle * Time.deltaTime, minValue_Ladle, maxValue_Ladle);
                break;
        }
        Ladle.transform.localRotation = Quaternion.Euler(myRotation_Ladle);
    }
    /// <summary>
    /// Same as Ladleup, but subtracts the step.
    /// </summary>
    public void Ladledowen()
    {
        switch (myRotAxis_Ladle)
        {
            case RotAxis_Ladle.XAxis:
                myRotation_Ladle.x = Mathf.Clamp(myRotation_Ladle.x - speedRear_Ladle * Time.deltaTime, minValue_Ladle, maxValue_Ladle);
                break;
            case RotAxis_Ladle.YAxis:
                myRotation_Ladle.y = Mathf.Clamp(myRotation_Ladle.y - speedRear_Ladle * Time.deltaTime, minValue_Ladle, maxValue_Ladle);
                break;
            case RotAxis_Ladle.ZAxis:
                myRotation_Ladle.z = Mathf.Clamp(myRotation_Ladle.z - speedRear_Ladle * Time.deltaTime, minValue_Ladle, maxValue_Ladle);
                break;
        }
        Ladle.transform.localRotation = Quaternion.Euler(myRotation_Ladle);
    }
}
