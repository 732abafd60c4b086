/*
 * Once Switcher is set, the next Update reverses every child belt's MoveSpeed and flips every
 * child sprite. It then clears the flag, so each set acts once.
 */
using UnityEngine;

public class LabBeltsManagerScr : MonoBehaviour
{
	public bool Switcher;	//set by the levers: turns the belt around once
	
	FactoryBeltMoverScr[] Movers;
	tk2dSprite[] Spritters;
	
	void Start()
	{
		// Children are gathered once in Start, so belts or sprites added later aren't reversed.
		Movers = GetComponentsInChildren<FactoryBeltMoverScr>();
		Spritters = GetComponentsInChildren<tk2dSprite>();
	}
	
	void Update()
	{
		if (Switcher) {
			
			for (int i = 0; i < Movers.Length; i++) {
				
				Movers[i].MoveSpeed = -Movers[i].MoveSpeed;
			}
			
			for (int i = 0; i < Spritters.Length; i++) {
				
				Spritters[i].FlipX = !Spritters[i].FlipX;
			}
			
			Switcher = false;
		}
	}
}
