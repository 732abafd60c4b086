/*
 * Fades a set of dark overlay sprites. It reveals the one whose collider bounds, widened by
 * Offset, contain the player's x and y, and brings every other one back toward full opacity. The
 * player is looked up through PlayerFindingMethod2 each frame until one is found. Only the first
 * matching filter in list order is revealed. Alpha moves by FadeSpeed per frame and is copied onto
 * every tk2dSprite under each filter.
 */
using UnityEngine;
using System.Collections.Generic;

[System.Serializable]
public class BlackFiltersBuilder
{
	public tk2dSprite Filter;


}

public class BlackFiltersManagerScr : MonoBehaviour
{
	public List <BlackFiltersBuilder> FiltersArray = new List<BlackFiltersBuilder>();
	PlayerTrackingFunctions Trackingtong = new PlayerTrackingFunctions();
	public float FadeSpeed;
	public float Offset;
	GameObject PlayerS;


	void Start()
	{
		
	}
	
	
	
	
	
	// Update is called once per frame
	void Update()
	{

		if (PlayerS == null) {

			Trackingtong.PlayerFindingMethod2(ref PlayerS);

		} else {

			PosCheckerM();
		
		}


	}


	void PosCheckerM()
	{

		int FilterFaded = 0;

		bool FilterFound = false;
		//check which filter the player is currently inside

		for (int i = 0; i < FiltersArray.Count; i++) {

			Vector2 Post = new Vector2(PlayerS.transform.position.x, PlayerS.transform.position.y);
			Collider ColliderReff = FiltersArray[i].Filter.gameObject.collider;

			// Only x and y are tested; the player's depth is ignored. Offset widens the box on
			// every side.
			if (Post.x >= ColliderReff.bounds.min.x - Offset) {

				if (Post.x <= ColliderReff.bounds.max.x + Offset) {

					if (Post.y >= ColliderReff.bounds.min.y - Offset) {

						if (Post.y <= ColliderReff.bounds.max.y + Offset) {

							FilterFaded = i;
							FilterFound = true;
							break;

						}
					
					}
				
				}

			}
		
		}

		//fade that filter out, the others back in

		if (FilterFound) {

			UnfadeAndFade(FilterFaded);

		} else {

			UnfadeAndFade();
		
		}

	
	
	}

	void UnfadeAndFade(int Unfaded)
	{

		for (int i = 0; i < FiltersArray.Count; i++) {
		
			Color Reff = FiltersArray[i].Filter.color;

			if (i == Unfaded) {
			
				// The bound is checked before each step, so alpha can pass 0 or 1 by up to one
				// FadeSpeed before stopping. Example: alpha 0.05 with FadeSpeed 0.1 ends at -0.05.
				if (Reff.a > 0) {
				
					Reff.a -= FadeSpeed;
				}
			
			} else {

				if (Reff.a < 1) {
					
					Reff.a += FadeSpeed;
				}

			}


			// GetComponentsInChildren includes the filter's own sprite, so the new alpha is
			// written back to it as well, and the next frame reads that value.
			tk2dSprite[] RefferArray = FiltersArray[i].Filter.gameObject.GetComponentsInChildren<tk2dSprite>();

			for (int j = 0; j < RefferArray.Length; j++) {

				RefferArray[j].color = Reff;

			}

		}


	}

	void UnfadeAndFade()
	{
		
		for (int i = 0; i < FiltersArray.Count; i++) {
			
			Color Reff = FiltersArray[i].Filter.color;
			
			if (Reff.a < 1) {
				
				Reff.a += FadeSpeed;
				
			}
			
			
			tk2dSprite[] RefferArray = FiltersArray[i].Filter.gameObject.GetComponentsInChildren<tk2dSprite>();
			
			for (int j = 0; j < RefferArray.Length; j++) {
				
				RefferArray[j].color = Reff;
				
			}
			
		}
		
		
	}

    

}
