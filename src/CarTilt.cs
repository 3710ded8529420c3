/*
 * Pitches the vehicle from left/right input in the main game, while the player is alive and input
 * is active. On the ground it rotates around the back or front wheel pivot; in the air it rotates
 * in place. Each tilt step also adds a fixed torque. When input is released, a resting phase keeps
 * rotating at a speed that fades to zero over tiltRestingTime and then stops the spin. The wheel
 * pivots are found by name at Start, so objects with those names must exist.
 */
using UnityEngine;

public class CarTilt : MonoBehaviour
{
    public float maxAngularSpeed = 300.0f;
    public float minAngularSpeed = 60.0f;
    public float angularSpeed = 180.0f;
    public float tiltRestingTime = 0.5f;

    private Transform backWheelPivotXform;
    private Transform frontWheelPivotXform;
    private bool isTriggered = false;
    private bool isResting = false;
    private float currentRestingTime = 0.0f;
    private float tiltDirection = 0.0f;

    // Use this for initialization
    void Start()
    {
        backWheelPivotXform = GameObject.Find("backWheelPivot").transform;
        frontWheelPivotXform = GameObject.Find("frontWheelPivot").transform;

        // Mathf.Lerp clamps the sensitivity to 0–1; for example, 0.5 with the defaults gives 60 +
        // 0.5 × 240 = 180 degrees per second.
        angularSpeed = Mathf.Lerp(minAngularSpeed, maxAngularSpeed, ApplicationManager.instance.GetOptions().TiltSensitivity);

    }

    void FixedUpdate()
    {
        if (ApplicationManager.instance.LoadedLevel == ApplicationManager.eLoadedLevel.MAIN_GAME)
        {

            if ( (GameManager.instance.GetGamePlayerManager().LifeStatus() == GamePlayerManager.eLifeStatus.ALIVE) &&
                 (GameInput.instance.isInputActive) )
            {
                if (GameInput.instance.RightLeft != 0.0f)
                {
                    // Any change in the input value, including a reversal, re-arms the trigger, so
                    // the next block clears leftover angular velocity before tilting the new way.
                    if (tiltDirection != GameInput.instance.RightLeft)
                        isTriggered = false;

                    if (isTriggered == false)
                    {
                        isTriggered = true;
                        rigidbody.angularVelocity = Vector3.zero;
                    }

                    tiltDirection = GameInput.instance.RightLeft;

                    float value = GameInput.instance.RightLeft * angularSpeed * Time.deltaTime;
                    bool isLeft = GameInput.instance.RightLeft < 0.0f;

                    if (GroundDetection.isAllWheelOnGround)
                    {
                        // tilt forward
                        if (isLeft)
                        {
                            transform.RotateAround(backWheelPivotXform.position, Vector3.right, value);
                        }
                        // tilt backward
                        else
                        {
                            transform.RotateAround(frontWheelPivotXform.position, Vector3.right, value);
                        }

                        rigidbody.AddTorque(Vector3.right * tiltDirection * 1000.0f, ForceMode.Force);
                    }
                    else
                    {
                        transform.Rotate(Vector3.right * value);
                        rigidbody.AddTorque(Vector3.right * tiltDirection * 1000.0f, ForceMode.Force);
                    }


                }
                else
                {
                    // Releasing input starts the rest only if a tilt was in progress; clearing
                    // isTriggered makes this run once per release.
                    if (isTriggered == true)
                    {
                        isTriggered = false;
                        currentRestingTime = 0.0f;
                        isResting = true;
                    }
                }
            }

            // The rest is checked outside the alive and input test, so it still finishes if the
            // player dies or input is turned off partway through.
            if (isResting == true)
            {
                DoResting();
            }
        }
    }

    private void DoResting()
    {
        currentRestingTime += Time.deltaTime;
        if (currentRestingTime < tiltRestingTime)
        {
            // Snaps the direction to ±1, so the fade depends only on restFactor and not on how far
            // the input was last pushed.
            if (tiltDirection > 0.0f)
            {
                tiltDirection = 1.0f;
            }
            else if (tiltDirection < 0.0f)
            {
                tiltDirection = -1.0f;
            }

            // Falls linearly from 1 to 0; for example, 0.25 s into a 0.5 s rest gives (0.5 − 0.25)
            // / 0.5 = 0.5, which is half speed.
            float restFactor = (tiltRestingTime - currentRestingTime) / tiltRestingTime;
            float value = tiltDirection * angularSpeed * restFactor * Time.deltaTime;
            transform.Rotate(Vector3.right * value);
            rigidbody.AddTorque(Vector3.right * tiltDirection * 1000.0f, ForceMode.Force);


        }
        else
        {
            // When the rest time is over, the spin is cancelled, one last torque is applied in the
            // old direction, and then the direction and timer reset.
            isResting = false;
            rigidbody.angularVelocity = Vector3.zero;
            rigidbody.AddTorque(Vector3.right * tiltDirection * 1000.0f, ForceMode.Force);
            tiltDirection = 0.0f;
            currentRestingTime = 0.0f;
        }
    }
}
