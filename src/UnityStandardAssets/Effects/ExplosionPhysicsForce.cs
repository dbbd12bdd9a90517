/*
 * One frame after starting, pushes nearby rigidbodies with a single explosion impulse scaled by
 * the ParticleSystemMultiplier on the same object. The radius is 10 × multiplier, so a multiplier
 * of 2 reaches 20 units with force 8 at the default explosionForce. Rigidbodies are collected
 * without duplicates, so one that has several colliders still gets only one impulse.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;


namespace UnityStandardAssets.Effects
{
    public class ExplosionPhysicsForce : MonoBehaviour
    {
        public float explosionForce = 4.0f;


        private IEnumerator Start()
        {
            yield return null;

			float multiplier = GetComponent<ParticleSystemMultiplier>().multiplier;
			float r = 10 * multiplier;
            var cols = Physics.OverlapSphere(transform.position, r);
            var rigidbodies = new List<Rigidbody>();
            foreach (var col in cols)
            {
                if (col.attachedRigidbody != null && !rigidbodies.Contains(col.attachedRigidbody))
                {
                    rigidbodies.Add(col.attachedRigidbody);
                }
            }
            foreach (var rb in rigidbodies)
            {
				rb.AddExplosionForce(explosionForce * multiplier, transform.position, r, 1*multiplier, ForceMode.Impulse);
            }
        }
    }
}
