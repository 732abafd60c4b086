/*
 * Declares the enums nested in the partial Explore_Movement class. The factory scripts write
 * Player_States into Over_State: Interacting while a scene or console holds the player, and
 * Exploring to give control back.
 */
using UnityEngine;

public partial class Explore_Movement : MonoBehaviour {

	//ENUUUUMS
	public enum Fighting_States {
		Selecting,
		Attacking,
		PreppingSling,
		HoldingSling,
		PreppingHammer,
		HoldingHammer,
		PreppingSword,
		HoldingSword,
		Hurting,
		OtherFigthing,
		Healing,
		Starting,
		Bribing
	}//FIN ENUUUM

	/// <summary>
	/// The door console reads CurrentInput to choose which confirm button it listens for.
	/// </summary>
	public enum InputType {
		MouseAndKey,
		PcController,
		PsController
	}//FIN ENUUUM

	public enum InteractingStates {
		Normal,
		Scared,
		Shocked,
		Nodding,
		TalkingToLiza,
		FacePlanting,
		InmeaditeLiza,
		Yay
	}//FIN ENUUUM

	public enum LefterRighterter {
		Left,
		Right
	}//FIN ENUUUM

	public enum OtherCombatStates {
		SpitStuck,
		SpitReleasing,
		BloodSucked,
		BloodSuckRelease,
		WebStuck,
		WebReleasing,
		Fallen,
		CoveredInShit,
		HoldBlocked,
		HoldHurting,
		HoldBurnt
	}//FIN ENUUUM

	public enum PlayerBattleStates {
		Grounded,
		Airborne,
		Ducking,
		Damaged,
		Bursting,
		ManualControl
	}//FIN ENUUUM

	public enum PlayerRotts {
		Normal0,
		Left90,
		Back180,
		Right270
	}//FIN ENUUUM

	/// <summary>
	/// Over_State holds one of these values; the factory scripts switch it between Exploring and
	/// Interacting.
	/// </summary>
	public enum Player_States {
		Exploring,
		Fighting,
		Dying,
		Dead,
		Interacting,
		Paused,
		Tossed,
		Other,
		Spawning,
		LooseLess,
		FacePlanting,
		Climbing,
		Teleporting,
		LavaBoarding,
		LavaBoardingDamage
	}//FIN ENUUUM

	public enum SkatingDirections {
		GoingRight,
		GoingLeft
	}//FIN ENUUUM

	public enum SoilTypes {
		Carpet,
		Grass,
		Wood,
		Snow,
		Ice,
		Sand,
		Rock
	}//FIN ENUUUM
	//ENUUUUMS
}//FIN CLASS
