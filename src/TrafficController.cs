/*
 * Stops a spline-driven traffic car and its wheel animations while a collider tagged Player or
 * Enemy is inside this trigger, and restarts both when one leaves.
 */
using UnityEngine;

public class TrafficController : MonoBehaviour {

		public SWS.splineMove car;

		public Animation[] wheelAnims;


		void OnTriggerEnter(Collider other)
		{
			if(other.tag.Equals("Player") || other.tag.Equals("Enemy"))
			{
				car.Pause(0.0f);

				for(int i=0;i<wheelAnims.Length;i++)
				{
					wheelAnims[i].Stop();
				}
			}
		}
		/// <summary>
		/// Pausing again on every physics step keeps the car stopped if a second tagged collider is
		/// still inside after another one leaves.
		/// </summary>
		void OnTriggerStay(Collider other)
		{
			if(other.tag.Equals("Player") || other.tag.Equals("Enemy"))
			{
				car.Pause(0.0f);

				for(int i=0;i<wheelAnims.Length;i++)
				{
					wheelAnims[i].Stop();
				}
			}

		}
		void OnTriggerExit(Collider other)
		{
			if(other.tag.Equals("Player") || other.tag.Equals("Enemy"))
			{
				car.Resume();
				for(int i=0;i<wheelAnims.Length;i++)
				{
					wheelAnims[i].Play();
				}
			}
		}
}
