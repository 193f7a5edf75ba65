/*
 * Floats its object up to y=16.8 over 1.5 s once, when it starts; x and z are untouched.
 */
using UnityEngine;

public class BaloonParticle : MonoBehaviour
{
		void Start ()
		{
		iTween.MoveTo(gameObject,iTween.Hash("y",16.8f,"time",1.5f,"easetype",iTween.EaseType.linear));
		}
		
		void Update ()
		{
		}
}
