/*
 * Exposes two particle-system references, fire and spark, on an MGBaseObject subclass.
 */
using UnityEngine;

public class GE_CarBoom : MGBaseObject {
	
	public ParticleSystem fireBoom;
	public ParticleSystem sparkBboom;
}
