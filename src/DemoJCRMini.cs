/*
 * Drives two hinged parts by keyboard. Each part keeps a stored signed Euler angle, which held key
 * pairs step up or down at a rate in degrees per second scaled by frame time, clamp to that part's
 * min/max, and write back as the part's local rotation. Start must run first, because it seeds
 * both stored angles from the starting pose. Holding Arrow1's keys moves Arrow1 and moves Arrow2
 * the opposite way, while Arrow2's own keys move only Arrow2. LateUpdate then turns each piston
 * pair to face each other, so they follow the parts moved this frame.
 */
using UnityEngine;

[ExecuteInEditMode]
public class DemoJCRMini : MonoBehaviour {
   public Transform Arrow1;
    public KeyCode KeyFOR_Arrow1;
    public KeyCode KeyAB_Arrow1;
    public KeyCode KeyBAK_Arrow1;
    public float speedRear_Arrow1;
    public float minValue_Arrow1;
    public float maxValue_Arrow1;

    /// <summary>
    /// Angles are kept here rather than read back from the transform, since localEulerAngles
    /// returns values wrapped to 0..360 and would break the min/max clamp; the start pose is read
    /// once, as signed angles in -180..180.
    /// </summary>
    Vector3 myRotation_Arrow1;
    /// <summary>
    /// Picks the one axis Arrow1 turns about; the other two stored components keep their start
    /// values.
    /// </summary>
    public enum RotAxis_Arrow1 { XAxis, YAxis, ZAxis };
    public RotAxis_Arrow1 myRotAxis_Arrow1;


    /// <summary>
    /// Second part, with fields that mean the same as Arrow1's but have their own keys, speed and
    /// limits.
    /// </summary>
    public Transform Arrow2;
    public KeyCode KeyFOR_Arrow2;
    public KeyCode KeyAB_Arrow2;
    public KeyCode KeyBAK_Arrow2;
    public float speedRear_Arrow2;
    public float minValue_Arrow2;
    public float maxValue_Arrow2;

    Vector3 myRotation_Arrow2;
    public enum RotAxis_Arrow2 { XAxis, YAxis, ZAxis };
    public RotAxis_Arrow2 myRotAxis_Arrow2;

    /// <summary>
    /// Two piston pairs; LateUpdate aims each end at its partner.
    /// </summary>
    public Transform Pis1T;
    public Transform Pis2T;

    public Transform Pis1J;
    public Transform Pis2J;

    // Use this for initialization
    void Start () {
        // DeltaAngle(0, a) maps a wrapped angle into -180..180, so a start of 350 is stored as -10
        // and a min of -20 still permits it.
        myRotation_Arrow1 = new Vector3(Mathf.DeltaAngle(0f, Arrow1.localEulerAngles.x), Mathf.DeltaAngle(0f, Arrow1.localEulerAngles.y), Mathf.DeltaAngle(0f, Arrow1.localEulerAngles.z));
        myRotation_Arrow2 = new Vector3(Mathf.DeltaAngle(0f, Arrow2.localEulerAngles.x), Mathf.DeltaAngle(0f, Arrow2.localEulerAngles.y), Mathf.DeltaAngle(0f, Arrow2.localEulerAngles.z));
    }
	
	// Update is called once per frame
	void Update () {
        // KeyAB_Arrow1 acts as a modifier. Holding it with the forward key raises Arrow1 and
        // lowers Arrow2 in the same frame, and the back key does the reverse. If both direction
        // keys are held, the up and down steps cancel unless a clamp cut one short.
        if (Input.GetKey(KeyAB_Arrow1) && Input.GetKey(KeyFOR_Arrow1))
        {
            Arrow1up();
            Arrow2dowen();
            
        }
        if (Input.GetKey(KeyAB_Arrow1) && Input.GetKey(KeyBAK_Arrow1))
        {
            Arrow1dowen();
            Arrow2up();
        }

        // These checks run after Arrow1's. Arrow2 can therefore take two steps in one frame, and
        // opposite steps cancel except at a limit.
        if (Input.GetKey(KeyAB_Arrow2) && Input.GetKey(KeyFOR_Arrow2))
        {
            Arrow2up();
        }
        if (Input.GetKey(KeyAB_Arrow2) && Input.GetKey(KeyBAK_Arrow2))
        {
            Arrow2dowen();
        }

    }
    void LateUpdate()
    {
        // Each end looks at the other using its own current up as the hint, which keeps its roll.
        // The null check skips a pair that is not assigned.
        if (Pis1T != null && Pis2T != null)
        {
            Pis1T.LookAt(Pis2T.position, Pis1T.up);
            Pis2T.LookAt(Pis1T.position, Pis2T.up);
        }

        if (Pis1J != null && Pis2J != null)
        {
            Pis1J.LookAt(Pis2J.position, Pis1J.up);
            Pis2J.LookAt(Pis1J.position, Pis2J.up);
        }
    }




        

    /// <summary>
    /// Adds speed * deltaTime on the chosen axis and clamps. With speed 30 and deltaTime 0.02, the
    /// step is 0.6, so 44.8 with max 45 becomes 45, not 45.4. The whole rotation is then rebuilt
    /// from the stored vector, never read back from the transform.
    /// </summary>
    public void Arrow1up()
    {
        switch (myRotAxis_Arrow1)
        {
            case RotAxis_Arrow1.XAxis:
                myRotation_Arrow1.x = Mathf.Clamp(myRotation_Arrow1.x + speedRear_Arrow1 * Time.deltaTime, minValue_Arrow1, maxValue_Arrow1);
                break;
            case RotAxis_Arrow1.YAxis:
                myRotation_Arrow1.y = Mathf.Clamp(myRotation_Arrow1.y + speedRear_Arrow1 * Time.deltaTime, minValue_Arrow1, maxValue_Arrow1);
                break;
            case RotAxis_Arrow1.ZAxis:
                myRotation_Arrow1.z = Mathf.Clamp(myRotation_Arrow1.z + speedRear_Arrow1 * Time.deltaTime, minValue_Arrow1, maxValue_Arrow1);
                break;
        }
        Arrow1.transform.localRotation = Quaternion.Euler(myRotation_Arrow1);
    }
    /// <summary>
    /// Mirror of Arrow1up that subtracts the step. Values below minValue_Arrow1 clamp to it.
    /// </summary>
    public void Arrow1dowen()
    {
        switch (myRotAxis_Arrow1)
        {
            case RotAxis_Arrow1.XAxis:
                myRotation_Arrow1.x = Mathf.Clamp(myRotation_Arrow1.x - speedRear_Arrow1 * Time.deltaTime, minValue_Arrow1, maxValue_Arrow1);
                break;
            case RotAxis_Arrow1.YAxis:
                myRotation_Arrow1.y = Mathf.Clamp(myRotation_Arrow1.y - speedRear_Arrow1 * Time.deltaTime, minValue_Arrow1, maxValue_Arrow1);
                break;
            case RotAxis_Arrow1.ZAxis:
                myRotation_Arrow1.z = Mathf.Clamp(myRotation_Arrow1.z - speedRear_Arrow1 * Time.deltaTime, minValue_Arrow1, maxValue_Arrow1);
                break;
        }
        Arrow1.transform.localRotation = Quaternion.Euler(myRotation_Arrow1);
    }

    /// <summary>
    /// Same stepping as Arrow1up, using Arrow2's axis, speed and limits. Update also calls it for
    /// Arrow1's back-key pair.
    /// </summary>
    public void Arrow2up()
    {
        switch (myRotAxis_Arrow2)
        {
            case RotAxis_Arrow2.XAxis:
                myRotation_Arrow2.x = Mathf.Clamp(myRotation_Arrow2.x + speedRear_Arrow2 * Time.deltaTime, minValue_Arrow2, maxValue_Arrow2);
                break;
            case RotAxis_Arrow2.YAxis:
                myRotation_Arrow2.y = Mathf.Clamp(myRotation_Arrow2.y + speedRear_Arrow2 * Time.deltaTime, minValue_Arrow2, maxValue_Arrow2);
                break;
            case RotAxis_Arrow2.ZAxis:
                myRotation_Arrow2.z = Mathf.Clamp(myRotation_Arrow2.z + speedRear_Arrow2 * Time.deltaTime, minValue_Arrow2, maxValue_Arrow2);
                break;
        }
        Arrow2.transform.localRotation = Quaternion.Euler(myRotation_Arrow2);
    }
    /// <summary>
    /// Lowers Arrow2 by speed * deltaTime, clamped. Update also calls it from Arrow1's forward-key
    /// pair.
    /// </summary>
    public void Arrow2dowen()
    {
        switch (myRotAxis_Arrow2)
        {
            case RotAxis_Arrow2.XAxis:
                myRotation_Arrow2.x = Mathf.Clamp(myRotation_Arrow2.x - speedRear_Arrow2 * Time.deltaTime, minValue_Arrow2, maxValue_Arrow2);
                break;
            case RotAxis_Arrow2.YAxis:
                myRotation_Arrow2.y = Mathf.Clamp(myRotation_Arrow2.y - speedRear_Arrow2 * Time.deltaTime, minValue_Arrow2, maxValue_Arrow2);
                break;
            case RotAxis_Arrow2.ZAxis:
                myRotation_Arrow2.z = Mathf.Clamp(myRotation_Arrow2.z - speedRear_Arrow2 * Time.deltaTime, minValue_Arrow2, maxValue_Arrow2);
                break;
        }
        Arrow2.transform.localRotation = Quaternion.Euler(myRotation_Arrow2);
    }

}
