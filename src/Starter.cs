/*
 * Pickup subclass whose music action starts every stem and removes the player's Halo child.
 */
using UnityEngine;


public class Starter : Pickup{
	
	protected override void DoMusic()
	{
		Setup.Instance.StartMusic ();
		Destroy (player.transform.FindChild ("Halo").gameObject);
		base.DoMusic ();
	}
}
