/*
 * Every frame, sets the world rotation back to the fixed Euler angles in rotationToLockTo.
 */
using UnityEngine;

public class ClampRotation : MonoBehaviour
{

    public Vector3 rotationToLockTo = Vector3.zero;

    void Start()
    {

    }

    void Update()
    {

        transform.rotation = Quaternion.Euler(rotationToLockTo);
    }
}
