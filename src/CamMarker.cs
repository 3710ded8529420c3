/*
 * Registers itself on GameManager during Awake, so other code can reach this object's SmoothFollow
 * component and change the main camera's skybox material.
 */
using UnityEngine;

public class CamMarker : MonoBehaviour
{
    public Camera mainCamera;

    private SmoothFollow smoothFollowComp;
    private Skybox skyboxComp;

    // -------------------------------------------------
    // Monobehavior functions
    // -------------------------------------------------

    void Awake()
    {
        smoothFollowComp = GetComponent<SmoothFollow>();
        // The Skybox comes from the assigned mainCamera, not from this object, so mainCamera must
        // be set in the inspector before Awake runs.
        skyboxComp = mainCamera.GetComponent<Skybox>();

        GameManager.instance.camMarker = this;
    }

    void Start()
    {
    }

    // -------------------------------------------------
    // External Access
    // -------------------------------------------------

    public SmoothFollow GetSmoothFollow()
    {
        return smoothFollowComp;

    }

    public void SetSkybox( Material skyMat )
    {
        skyboxComp.material = skyMat;
    }

    // -------------------------------------------------
    // Internal Access
    // -------------------------------------------------

    void Update()
    {
    }
}
