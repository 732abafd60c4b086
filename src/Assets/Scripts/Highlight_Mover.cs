/*
 * Moves and scales a highlight onto the battle HUD icon selected in the Explore_Movement
 * component. It also swaps the HUD icons' sprites to the set that matches the current input type.
 * Each Update runs IconsSetterMethod first, then positions the highlight. In Selecting the
 * highlight covers the Attack, Potion or Run icon at scale 0.16. In Attacking it covers the Sword,
 * Hammer or Slingshot icon at 0.108. Icon positions are looked up by GameObject name every frame,
 * so the scene needs objects with exactly those names. Other fight states leave the highlight
 * where it was.
 */
using UnityEngine;

public class Highlight_Mover : MonoBehaviour {
	
	public Explore_Movement Mover;
	/// <summary>
	/// Sprite names for each input type. The Off pair replaces the Potion and Run sprites while
	/// Attacking.
	/// </summary>
	public string 
		ControllerAttack, KeyboardAttack, 
		ControllerPotion, KeyboardPotion,
		ControllerRun, KeyboardRun,
		ControllerTalk, KeyboardTalk,
		ControllerPotionOff, KeyboardPotionOff,
		ControllerRunOff, KeyboardRunOff,
		ControllerSword, KeyboardSword,
		ControllerSling, KeyboardSling,
		ControllerHammer, KeyboardHammer;
	public tk2dSprite AttackIcon, PotionIcon, RunIcon, TalkIcon, SwordIcon, HammerIcon, SlingIcon;
	
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		IconsSetterMethod ();
		
		switch (this.Mover.Fight_States) {
			
		case Explore_Movement.Fighting_States.Selecting:
			// Scale is set again every frame of the state, so moving between Selecting and
			// Attacking resizes the highlight at once.
			this.transform.localScale = new Vector3(0.16f, 0.16f, 0.16f);
			
			// Selection values other than these three cases leave the highlight at its last
			// position.
			switch (this.Mover.Battle_HUD_Select) {
			case Explore_Movement.Battle_HUD_Objects.Attack:
				Vector3 AttackPos = GameObject.Find("Attack Icon").transform.position;
				// Only x and y are copied from the icon. Keeping the highlight's own z preserves
				// its depth relative to the icons.
				this.transform.position = new Vector3(AttackPos.x, AttackPos.y, this.transform.position.z);
				break;
				
			case Explore_Movement.Battle_HUD_Objects.Potion:
				Vector3 PotionPos = GameObject.Find("Potion Icon").transform.position;
				this.transform.position = new Vector3(PotionPos.x, PotionPos.y, this.transform.position.z);
				break;
				
			case Explore_Movement.Battle_HUD_Objects.Run:
				Vector3 RunPos = GameObject.Find("Run Icon").transform.position;
				this.transform.position = new Vector3(RunPos.x, RunPos.y, this.transform.position.z);
				break;
			}
			break;
			
		case Explore_Movement.Fighting_States.Attacking:
			this.transform.localScale = new Vector3(0.108f, 0.108f, 0.108f);
			
			switch (this.Mover.Attack_HUD_Select) {
			case Explore_Movement.Attack_HUD_Objects.Sword:
				Vector3 SwordPos = GameObject.Find("Sword Icon").transform.position;
				this.transform.position = new Vector3(SwordPos.x, SwordPos.y, this.transform.position.z);
				break;
			case Explore_Movement.Attack_HUD_Objects.Hammer:
				Vector3 HammerPos = GameObject.Find("Hammer Icon").transform.position;
				this.transform.position = new Vector3(HammerPos.x, HammerPos.y, this.transform.position.z);
				break;
			case Explore_Movement.Attack_HUD_Objects.Slingshot:
				Vector3 SlingshotPos = GameObject.Find("Slingshot Icon").transform.position;
				this.transform.position = new Vector3(SlingshotPos.x, SlingshotPos.y, this.transform.position.z);
				break;
			}
			break;
		}
	}
	
	/// <summary>
	/// Each icon's current sprite name is compared first, and SetSprite is called only on a
	/// mismatch. Repeated frames in the same state and input cost only string comparisons.
	/// </summary>
	void IconsSetterMethod(){
		switch (this.Mover.CurrentInput) {
			
		case Explore_Movement.InputType.PcController:
			
			switch (this.Mover.Fight_States) {
				
			case Explore_Movement.Fighting_States.Selecting:
				if(this.AttackIcon.CurrentSprite.name != this.ControllerAttack){
					this.AttackIcon.SetSprite(this.ControllerAttack);
				}
				
				if(this.PotionIcon.CurrentSprite.name != this.ControllerPotion){
					this.PotionIcon.SetSprite(this.ControllerPotion);
				}
				
				if(this.RunIcon.CurrentSprite.name != this.ControllerRun){
					this.RunIcon.SetSprite(this.ControllerRun);
				}
				
				if(this.TalkIcon.CurrentSprite.name != this.ControllerTalk){
					this.TalkIcon.SetSprite(this.ControllerTalk);
				}
				break;
				
			// In Attacking the Talk icon keeps whatever sprite it last had. Potion and Run switch
			// to their Off variants until Selecting sets them back.
			case Explore_Movement.Fighting_States.Attacking:
				if(this.SwordIcon.CurrentSprite.name != this.ControllerSword){
					this.SwordIcon.SetSprite(this.ControllerSword);
				}
				
				if(this.HammerIcon.CurrentSprite.name != this.ControllerHammer){
					this.HammerIcon.SetSprite(this.ControllerHammer);
				}
				
				if(this.SlingIcon.CurrentSprite.name != this.ControllerSling){
					this.SlingIcon.SetSprite(this.ControllerSling);
				}
				
				if(this.PotionIcon.CurrentSprite.name != this.ControllerPotionOff){
					this.PotionIcon.SetSprite(this.ControllerPotionOff);
				}
				
				if(this.RunIcon.CurrentSprite.name != this.ControllerRunOff){
					this.RunIcon.SetSprite(this.ControllerRunOff);
				}
				break;
			}
			break;
			
		// Mirrors the controller branch with the Keyboard names. An input type with no case here
		// leaves all icon sprites unchanged.
		case Explore_Movement.InputType.MouseAndKey:

			switch (this.Mover.Fight_States) {
				
			case Explore_Movement.Fighting_States.Selecting:
				if(this.AttackIcon.CurrentSprite.name != this.KeyboardAttack){
					this.AttackIcon.SetSprite(this.KeyboardAttack);
				}
				
				if(this.PotionIcon.CurrentSprite.name != this.KeyboardPotion){
					this.PotionIcon.SetSprite(this.KeyboardPotion);
				}
				
				if(this.RunIcon.CurrentSprite.name != this.KeyboardRun){
					this.RunIcon.SetSprite(this.KeyboardRun);
				}
				
				if(this.TalkIcon.CurrentSprite.name != this.KeyboardTalk){
					this.TalkIcon.SetSprite(this.KeyboardTalk);
				}
				break;
				
			case Explore_Movement.Fighting_States.Attacking:
				if(this.SwordIcon.CurrentSprite.name != this.KeyboardSword){
					this.SwordIcon.SetSprite(this.KeyboardSword);
				}
				
				if(this.HammerIcon.CurrentSprite.name != this.KeyboardHammer){
					this.HammerIcon.SetSprite(this.KeyboardHammer);
				}
				
				if(this.SlingIcon.CurrentSprite.name != this.KeyboardSling){
					this.SlingIcon.SetSprite(this.KeyboardSling);
				}
				
				if(this.PotionIcon.CurrentSprite.name != this.KeyboardPotionOff){
					this.PotionIcon.SetSprite(this.KeyboardPotionOff);
				}
				
				if(this.RunIcon.CurrentSprite.name != this.KeyboardRunOff){
					this.RunIcon.SetSprite(this.KeyboardRunOff);
				}
				break;
			}
			break;
		}
	}
}
