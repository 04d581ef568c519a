/*
 * A Projectile subclass with no members of its own, so it behaves exactly as Projectile does.
 */
using UnityEngine;

public class Enemy1Proj : Projectile {

	
}
