using UnityEngine;

/// <summary>
/// A Projectile subclass with no members of its own, so it behaves exactly as Projectile does.
/// </summary>
public class Enemy2Proj : Projectile {

	
}
