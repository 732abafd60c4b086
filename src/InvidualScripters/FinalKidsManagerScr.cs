using UnityEngine;

public class FinalKidsManagerScr : MonoBehaviour {

	public enum Staters //There's no ding dong stage IN THIS
	{
		Idle,
		Moving,
		Done
	}

	public GameObject[] LittleOnes;
	FinalKidsMoverScr[] LittlerScrs;
	
	public Staters CurrState;

	void Start () 
	{
		// Caches movers in the same order as LittleOnes, so every entry needs a FinalKidsMoverScr.
		LittlerScrs = new FinalKidsMoverScr[LittleOnes.Length];
		for (int x = 0; x < LittleOnes.Length; x++)
		{
			LittlerScrs[x] = LittleOnes[x].GetComponent<FinalKidsMoverScr>();
		}
	}

	void Update ()
	{
		switch (CurrState)
		{
		case Staters.Moving:
			bool BoolShortCircut = true;
			// Done requires every mover to report Idle. With an empty array this reaches Done on
			// the first Moving frame.
			for (int x = 0; x < LittleOnes.Length; x++) //Check to see if every one of them hans't made it to the end
			{
				if (LittlerScrs[x].CurrState != FinalKidsMoverScr.Staters.Idle)
				{
					BoolShortCircut = false;
				}
			}
			
			if (BoolShortCircut == true) //Done if all finished
			{
			CurrState = Staters.Done;
			}
		break;
		}
	}
	
	public void ActivateTheChildren()
	{
		for (int x = 0; x < LittleOnes.Length; x++) //alllll the children are awakening!
		{
			LittleOnes[x].SetActive(true);
			// Each object is activated before its mover is told to move.
			LittlerScrs[x].CurrState = FinalKidsMoverScr.Staters.Moving;
		}
		
		CurrState = Staters.Moving;
	}
}
