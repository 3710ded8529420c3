/*
 * Destroys its GameObject once the longest-running non-looping child particle system should have
 * ended: Start takes the largest startLifetime plus duration and waits that long in a coroutine.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class DeleteOnEndParticle : MonoBehaviour
{
    ParticleSystem[] particles;
    /// <summary>
    /// Stays -1 when no child system is non-looping, so Start never starts the destroy coroutine.
    /// </summary>
    float lifeTime = -1.0f;

	// Use this for initialization
	void Start ()
    {
        particles = this.gameObject.GetComponentsInChildren<ParticleSystem>();

        CalcLongestParticle();

        if ( lifeTime > 0 )
        {
            StartCoroutine(CoroutineDestroy());
        }
	}

	// Update is called once per frame
	void Update () {
		
	}

    //endless以外の中で一番長いパーティクルを洗い出す
    void CalcLongestParticle()
    {
        foreach( ParticleSystem particle in particles )
        {
            //ループである場合は対象外
            if( particle.loop )
            {
                continue;
            }

            //最大
            float maxLifeTime = particle.startLifetime + particle.duration;
            lifeTime = Mathf.Max( lifeTime, maxLifeTime);
        }
    }

    //パーティクルが終了したら即座に破棄
    IEnumerator CoroutineDestroy()
    {
        yield return new WaitForSeconds(lifeTime);
        Destroy(this.gameObject);
    }
}
