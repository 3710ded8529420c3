using UnityEngine;

public class Finish : PlayerDetectParent
{
    // Use this for initialization
    void Awake()
    {
        // Each child collider reports to this object through its parent field.
        playerDetectColliders = GetComponentsInChildren<PlayerDetectCollider>();
        foreach (PlayerDetectCollider playerDetectCollider in playerDetectColliders)
        {
            playerDetectCollider.parent = this;
        }
    }

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        if (isDetectPlayer)
        {
            // Runs every frame while isDetectPlayer stays true, so these calls repeat.
            GameManager.instance.EndGame(GameManager.eEndGameStatus.FINISH);
            GameInput.instance.isInputActive = false;
        }
    }
}
