/*
 * Damages and moves the player when they enter the trigger or when UsePitfallScr is called. Each
 * use subtracts MaxHealth/Fraction from CurrentHealth and starts Activator, which marks the player
 * Tossed, clears any water state, turns the player's collider off for 0.25 seconds, moves them to
 * a target and then restores the collider and jumping. Update first finds the player, on a later
 * frame caches its health and movement components, and only then runs ManagerOfTypes, so triggers
 * before that do nothing. For PrePooser, ManagerOfTypes keeps refreshing LastPos while the player
 * stands on ground.
 */
using UnityEngine;
using System.Collections;

public class PitfallScript : MonoBehaviour {
	
	public Vector3 LastPos;
	
	public Vector3 SecondaryPos;
	
	float TimerTorter;
	
	public float TimeOffset;
	
	public float PooserOffset;
	
	GameObject PlayerOne;
	Explore_Movement PlayerExp;
	PlayerHeatlhScript PlayerHeal;
	
	public int Fraction;
	
	public enum TypesOfPitfalls{OneSided,TwoSided,PrePooser};//One Sided Moves the player back the way he came, TwoSided has to types of behaviours(One Positive and the other Negative), PrePooser Moves the Player back to a position that's guaranteed to be above ground
	public TypesOfPitfalls Type;
	
	PlayerTrackingFunctions Trackingtong=new PlayerTrackingFunctions();
	
	
	IEnumerator Activator (Vector3 TargetPos,Explore_Movement PlayerStater)
	{
		PlayerStater.Over_State=Explore_Movement.Player_States.Tossed;
		if(PlayerStater.InWater)
		{
			PlayerStater.gameObject.rigidbody.drag=0;
			PlayerStater.WaterBottom=false;
			PlayerStater.WaterRestrict=false;
			PlayerStater.DoGroundChecks=true;
			PlayerStater.PreExpState=Explore_Movement.Exploring_States.Airborne;
			PlayerStater.Exp_State=Explore_Movement.Exploring_States.Airborne;
			PlayerStater.InWater=false;			
		}
		PlayerOne.collider.enabled=false;
		yield return new WaitForSeconds(0.25f);
		PlayerStater.Over_State=Explore_Movement.Player_States.FacePlanting;
		// OneSided and TwoSided keep the player's current z in the target, while PrePooser uses
		// the full stored LastPos.
		switch(Type)
		{
		case TypesOfPitfalls.OneSided:
			PlayerOne.transform.position=TargetPos;
			break;
		case TypesOfPitfalls.TwoSided:
			PlayerOne.transform.position=TargetPos;
			break;
		case TypesOfPitfalls.PrePooser:
			bool FloorLeft=false;
			bool FloorRight=false;
			// The third argument is overwritten inside CheckForGround, so only the ray results
			// matter. With PooserOffset 0.1 and TargetPos.x 5, floor only at 5.1 moves the target
			// to 5.1, floor only at 4.9 moves it to 4.9, and floor on both sides or neither leaves
			// it at 5.
			FloorRight=CheckForGround(TargetPos,PooserOffset,FloorRight);
			FloorLeft=CheckForGround(TargetPos,-PooserOffset,FloorRight);
			if(FloorLeft==false&&FloorRight==true)
			{TargetPos=new Vector3(TargetPos.x+PooserOffset,TargetPos.y,TargetPos.z);}
			else if(FloorLeft==true&&FloorRight==false)
			{TargetPos=new Vector3(TargetPos.x-PooserOffset,TargetPos.y,TargetPos.z);}
			PlayerOne.transform.position=TargetPos;
			break;
		}
		PlayerOne.collider.enabled=true;
		PlayerOne.GetComponent<Explore_Movement>().Jump_Enabler=true;
	}
	
	
	void OnTriggerEnter(Collider HeIsHere)
	{
		if(HeIsHere.gameObject.tag=="Player"&&PlayerHeal!=null&&PlayerExp!=null)
		{
			switch(Type)
			{
			case TypesOfPitfalls.OneSided:
				StartCoroutine(Activator(new Vector3(LastPos.x,LastPos.y,PlayerOne.transform.position.z),PlayerExp));
				PlayerHeal.CurrentHealth-=PlayerHeal.MaxHealth/Fraction;
				break;
			case TypesOfPitfalls.TwoSided:
				{
					// Players at or left of the pitfall's x go to LastPos, and those to the right
					// go to SecondaryPos.
					if(PlayerOne.transform.position.x<=transform.position.x)
					{
						StartCoroutine(Activator(new Vector3(LastPos.x,LastPos.y,PlayerOne.transform.position.z),PlayerExp));
						PlayerHeal.CurrentHealth-=PlayerHeal.MaxHealth/Fraction;
					}
					else
					{
						StartCoroutine(Activator(new Vector3(SecondaryPos.x,SecondaryPos.y,PlayerOne.transform.position.z),PlayerExp));
						PlayerHeal.CurrentHealth-=PlayerHeal.MaxHealth/Fraction;
					}
				}
				break;
			case TypesOfPitfalls.PrePooser:
				StartCoroutine(Activator(LastPos,PlayerExp));
				PlayerHeal.CurrentHealth-=PlayerHeal.MaxHealth/Fraction;
				break;
			}
		}
	}
	
	void Start () {
		// Start overwrites inspector values, so each hit removes MaxHealth/11 and PrePooser checks
		// 0.1 units to each side.
		Fraction=11;
		PooserOffset=0.1f;
	}
	
	void Update () {
		if(PlayerOne==null)
		{
			PlayerOne=Trackingtong.PlayerFindingMethod(PlayerOne);
		}
		else if(PlayerExp==null)
		{
			PlayerHeal=PlayerOne.GetComponent<PlayerHeatlhScript>();
			PlayerExp=PlayerOne.GetComponent<Explore_Movement>();
		}
		else
		{
			ManagerOfTypes();
		}
	}
	
	void ManagerOfTypes ()
	{
		switch(Type)
		{
		case TypesOfPitfalls.OneSided:
			break;
		case TypesOfPitfalls.TwoSided:
			break;
		case TypesOfPitfalls.PrePooser:
			
			if(PlayerExp.TouchedPlatform!=null)
			{
				// LastPos is not recorded while the player stands on a platform with a
				// MovingPlatformScript. Otherwise it is saved at most once per TimeOffset seconds,
				// and only when grounded with GroundBelow set.
				if(PlayerExp.TouchedPlatform.GetComponent<MovingPlatformScript>()){}
				else if(Time.time>TimerTorter&&PlayerExp.Exp_State==Explore_Movement.Exploring_States.Grounded&&PlayerExp.GroundBelow)
				{
					LastPos=PlayerOne.transform.position;
					TimerTorter=Time.time+TimeOffset;	
				}
			}
			else if(Time.time>TimerTorter&&PlayerExp.Exp_State==Explore_Movement.Exploring_States.Grounded&&PlayerExp.GroundBelow)
			{
				LastPos=PlayerOne.transform.position;
				TimerTorter=Time.time+TimeOffset;	
			}
			break;
		}
	}
	
	/// <summary>
	/// Casts 0.3 units straight down from Pos shifted by Offset on x and returns true only when the
	/// hit object is tagged Floor or Platform; the turner argument never affects the result.
	/// </summary>
	bool CheckForGround (Vector3 Pos, float Offset, bool turner)
	{
		RaycastHit Hitter;
		if(Physics.Raycast(new Vector3(Pos.x+Offset,Pos.y,Pos.z), -Vector3.up, out Hitter, 0.3f)){
			if(Hitter.collider.gameObject.tag=="Floor"||Hitter.collider.gameObject.tag=="Platform")
			{turner=true;}
			else{turner=false;}
		}
		else{turner=false;}
		return turner;
	}
	
	/// <summary>
	/// Has the same effects as the trigger path but without the tag or null checks, so PlayerOne
	/// and the cached components must already be set; a Fraction of 0 falls back to dividing by 11.
	/// </summary>
	public void UsePitfallScr ()
	{
		switch(Type)
		{
		case TypesOfPitfalls.OneSided:
			StartCoroutine(Activator(new Vector3(LastPos.x,LastPos.y,PlayerOne.transform.position.z),PlayerExp));
			if(Fraction==0)
			{PlayerHeal.CurrentHealth-=PlayerHeal.MaxHealth/11;}
			else
			{PlayerHeal.CurrentHealth-=PlayerHeal.MaxHealth/Fraction;}
			break;
		case TypesOfPitfalls.TwoSided:
			{
				if(PlayerOne.transform.position.x<=transform.position.x)
				{
					StartCoroutine(Activator(new Vector3(LastPos.x,LastPos.y,PlayerOne.transform.position.z),PlayerExp));
					if(Fraction==0)
					{PlayerHeal.CurrentHealth-=PlayerHeal.MaxHealth/11;}
					else
					{PlayerHeal.CurrentHealth-=PlayerHeal.MaxHealth/Fraction;}
				}
				else
				{
					StartCoroutine(Activator(new Vector3(SecondaryPos.x,SecondaryPos.y,PlayerOne.transform.position.z),PlayerExp));
					if(Fraction==0)
					{PlayerHeal.CurrentHealth-=PlayerHeal.MaxHealth/11;}
					else
					{PlayerHeal.CurrentHealth-=PlayerHeal.MaxHealth/Fraction;}
				}
			}
			break;
		case TypesOfPitfalls.PrePooser:
			StartCoroutine(Activator(LastPos,PlayerExp));
			if(Fraction==0)
			{PlayerHeal.CurrentHealth-=PlayerHeal.MaxHealth/11;}
			else
			{PlayerHeal.CurrentHealth-=PlayerHeal.MaxHealth/Fraction;}
			break;
		}
	}
}
