/*
 * Keeps the object turned toward the main camera, either each frame from Update or from a
 * repeating invoke whose start time is staggered across instances. Turning happens only while
 * Unity reports the object visible, since the visibility callbacks toggle activeRotation. Smooth
 * mode eases toward the camera and then zeroes the Euler axes that are not allowed.
 */
using UnityEngine;

[System.Serializable]
public class IPBillboard : MonoBehaviour
{
    public bool AllowXrotation = true;
    public bool AllowYrotation = true;
    public bool AllowZrotation = true;
    public bool smoothRotation;
    public float rotationSpeed = 2f;
    public bool useNormalUpdate = true;
    public float updateFrequency = 0.1f;

    private Transform MyTransform;
    private Transform CameraMainTransform;
    private bool activeRotation;

    /// <summary>
    /// Shared by every instance and cycles through 0 to 9 to stagger the start offsets of timed
    /// instances.
    /// </summary>
    private static int count;
    private int numberOfDivisionsPerInterval = 10;
    public static float updateFrequencyInSeconds = 0.1f;

    public void AllowRotations(bool _allowX, bool _allowY, bool _allowZ)
    {
        AllowXrotation = _allowX;
        AllowYrotation = _allowY;
        AllowZrotation = _allowZ;
    }

    void Start()
    {
		CameraMainTransform = Camera.main.transform;
        MyTransform = transform;

        // Each Start writes its own updateFrequency into this field shared by every instance; the
        // invoke below reads it straight away.
        updateFrequencyInSeconds = updateFrequency;

        if (count >= numberOfDivisionsPerInterval) count = 0;

        if (!useNormalUpdate)
        {
            // With a 0.1 s interval and 10 divisions, instances start after 0, 0.01, 0.02 ... 0.09
            // s and then repeat every 0.1 s.
            InvokeRepeating("UpdateBillboard", count * (updateFrequencyInSeconds / numberOfDivisionsPerInterval), updateFrequencyInSeconds);
            count++;
        }
    }

    void Update()
    {
        if (useNormalUpdate) UpdateBillboard();
    }

    void UpdateBillboard()
    {
        // activeRotation starts false, so nothing turns until OnBecameVisible has run.
        if (!activeRotation) return;

        if (smoothRotation)
        {
            Vector3 targetPos = CameraMainTransform.position - MyTransform.position;

            // Closer than 0.1 units the direction is nearly zero, so the object snaps with LookAt
            // instead of easing.
            if (targetPos.magnitude < 0.1f)
            {
                MyTransform.LookAt(CameraMainTransform.position);
                return;
            }

            if (!AllowXrotation && !AllowYrotation && !AllowZrotation) return;

            // Each call covers rotationSpeed * deltaTime of the remaining angle; at 2 and a 0.016
            // s frame that is 3.2%.
            MyTransform.rotation = Quaternion.Slerp(MyTransform.rotation, Quaternion.LookRotation(targetPos), rotationSpeed * Time.deltaTime);
            if (AllowXrotation && AllowYrotation && AllowZrotation) return;

            // A locked axis is zeroed after the slerp, so with Z locked (30, 45, 10) becomes (30,
            // 45, 0).
            if (AllowXrotation && AllowYrotation && !AllowZrotation) MyTransform.eulerAngles = new Vector3(MyTransform.eulerAngles.x, MyTransform.eulerAngles.y, 0);
            else if (AllowXrotation && !AllowYrotation && AllowZrotation) MyTransform.eulerAngles = new Vector3(MyTransform.eulerAngles.x, 0, MyTransform.eulerAngles.z);
            else if (AllowXrotation && !AllowYrotation && !AllowZrotation) MyTransform.eulerAngles = new Vector3(MyTransform.eulerAngles.x, 0, 0);
            else if (!AllowXrotation && AllowYrotation && AllowZrotation) MyTransform.eulerAngles = new Vector3(0, MyTransform.eulerAngles.y, MyTransform.eulerAngles.z);
            else if (!AllowXrotation && AllowYrotation && !AllowZrotation) MyTransform.eulerAngles = new Vector3(0, MyTransform.eulerAngles.y, 0);
            else if (!AllowXrotation && !AllowYrotation && AllowZrotation) MyTransform.eulerAngles = new Vector3(0, 0, MyTransform.eulerAngles.z);
        }
        else
        {
            // This branch ignores the axis flags.
            MyTransform.LookAt(CameraMainTransform.position);
        } 
    }

    void OnBecameVisible()
    {
        activeRotation = true;
    }

    void OnBecameInvisible()
    {
        activeRotation = false;
    }
}
