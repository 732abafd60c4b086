using UnityEngine;
using System.Collections;

public class SalseroSpewScr : MonoBehaviour 
{
	public int DamagePerParticle;
	public float PushForce;
	private ParticleSystem Particler;
	private IEnumerator Numerator;
	PlayerTrackingFunctions Trackingtong = new PlayerTrackingFunctions();//This is my custom "toolbox" made up of scripts that do all sorts of things for bosses and other in-game situations.

	/// <summary>
	/// Every object these particles hit is treated as the player.
	/// </summary>
	void OnParticleCollision(GameObject Player)
	{	//What happens when the player touches the particles
		if(Player.transform.position.x>transform.position.x)
		{
			// Pushed away from the emitter on x, with a fixed 0.2 upward part.
			Trackingtong.PlayerDamageAndToss(Player,DamagePerParticle ,new Vector3(1 ,0.2f ,0),PushForce);
		}
		else
		{
			Trackingtong.PlayerDamageAndToss(Player,DamagePerParticle, new Vector3(-1 ,0.2f ,0),PushForce);
		}
	}

	void Start () 
	{
	}
		
	void Update () 
	{
		CheckForActive();
	}

	void CheckForActive()
	{
	}


}
