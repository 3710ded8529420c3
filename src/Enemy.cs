/*
 * Tags the enemy and all its children as "Enemy" on layer 13 and links each child
 * PlayerDetectCollider back to it. While a player is detected, it destroys itself if set to, and
 * passes its explosion force, radius, upward modifier and collision position to the player
 * manager.
 */
using UnityEngine;

public class Enemy : PlayerDetectParent {

    public float deadExplosionForce = 10000.0f;
    public float deadExplosionRadius = 10.0f;
    public float deadExplosionUpModifier = 5000.0f;

	// Use this for initialization
	void Awake () {

        Transform[] childTransforms = GetComponentsInChildren<Transform>();
        foreach( Transform childTransform in childTransforms )
        {
            childTransform.gameObject.tag = "Enemy";
            childTransform.gameObject.layer = 13;
        }

        playerDetectColliders = GetComponentsInChildren<PlayerDetectCollider>();
        foreach (PlayerDetectCollider playerDetectCollider in playerDetectColliders)
        {
            playerDetectCollider.parent = this;
        }
	}

	void Start () {
	
	}

	// Update is called once per frame
	void Update () {
        if( isDetectPlayer )
        {
            //死亡時の処理
            if (isDestroyOnPlayerCollide)
            {
                // Destroy takes effect after this frame's updates, so the explosion data below is
                // still sent.
                Destroy(this.gameObject);
            }

            //死亡時爆発の情報の渡し
            GameManager.instance.GetGamePlayerManager().SetExplosionData(
                deadExplosionForce,
                deadExplosionRadius,
                deadExplosionUpModifier,
                collisionPosition
            );
        }
	}
}
