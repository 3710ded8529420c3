/*
 * Adds each coin to the level's coin total when it starts. On pickup, if the player is alive and
 * input is active, it raises the collected count, plays the coin sound and spawns a particle
 * prefab where the coin stands.
 */
using UnityEngine;

public class Coin : Item
{
    // -------------------------------------------------
    // Monobehavior functions
    // -------------------------------------------------

    void Start()
    {
        GameStatistics.instance.coinTotal++;
    }

    // -------------------------------------------------
    // Access functions
    // -------------------------------------------------

    public override bool ApplyItemPickup()
    {
        // When the player is dead or input is off, nothing is counted, played or spawned, and
        // false is returned.
        if ( (GameManager.instance.GetGamePlayerManager().LifeStatus() == GamePlayerManager.eLifeStatus.ALIVE) &&
             (GameInput.instance.isInputActive) )
        {
            GameStatistics.instance.coinHas++;

            // play the pick up sound
            AudioSource audioSource = SoundManager.instance.GetAvailableSfxSource("Coin_Sound");
            audioSource.PlayOneShot(audioSource.clip);

            // spawn the particle
            GameObject obj;
            obj = (GameObject) Instantiate(Resources.Load("sc_prefabs/VFX/coin_particle"));
            obj.transform.position = transform.position;

            return true;
        }

        return false;
    }

    // -------------------------------------------------
    // Internal Access functions
    // -------------------------------------------------

    void Update()
    {
    }
}
