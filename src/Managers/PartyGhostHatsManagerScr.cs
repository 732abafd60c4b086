/*
 * Gives each active party ghost a hat after a start delay, then repeatedly waits for a hat to be
 * knocked to the ground and sends the pick-up ghost for it. States run from AwaitingStart to
 * AllOk, then AwaitingRequest and SentGhost, to DroppedIt once PickUpGhostScr reports Leaving, and
 * back to AllOk once it reports ResetAwaitnigPickUp. Indexer names the ghost and hat being served,
 * and SafeGuardM drops back to AllOk if that ghost's health script is disabled. Values needs at
 * least six entries, indexed as listed beside its declaration.
 */
using UnityEngine;
using System.Collections.Generic;

public class PartyGhostHatsManagerScr : MonoBehaviour {

	public GameObject PickUpGhost;
	private PickUpGhostScr PickUpGhostScr;
	public Component PartyHatFab;
	public GameObject[] PartyGhosts;
		private PartyGhostHatScr[] HatsScrs;
    private int Indexer=0;
	public enum Staters {AllOk,AwaitingRequest,SentGhost,DroppedIt, AwaitingStart }
	public Staters CurrState;

	public List<FloatsBuilder>Values= new List<FloatsBuilder>();
//      //Values[0].Paramvalue=  AwaitingRequesetMethodEnterer
//      //Values[1].Paramvalue=   AwaitingRequesetStarter
//      //Values[2].Paramvalue=    MinTimeBetweenRequest
//      //Values[3].Paramvalue=    MaxTimeBetweenRequest
//      //Values[4].Paramvalye=    StartingDelay
//      //Values[5].Paramvalye=    StartingDelayMethod

	void Start()
	{


	// Booting waits StartingDelay seconds from Start.
	Values[5].ParamValue=Time.time+Values[4].ParamValue;
	
	CurrState= Staters.AwaitingStart;

	}

	PartyGhostHatScr GetClosestHatScr( Vector3 Pooser)
		{
            // Picks the object tagged "Counting 1" nearest to Pooser; anything 1000 units or
            // farther is ignored, and ties keep the earlier one.
            GameObject[] Hats = GameObject.FindGameObjectsWithTag("Counting 1");
			
			PartyGhostHatScr Hatter = new PartyGhostHatScr();
            float Distance = 1000f;
            for (int I = 0; I < Hats.Length; I++)
                {
                if (Vector3.Distance(Hats[I].transform.position, Pooser) < Distance)
					{
					Hatter=	Hats[I].GetComponent<PartyGhostHatScr>();
                        Distance = Vector3.Distance(Hats[I].transform.position, Pooser);
					}
                }


			return Hatter;
		}

	// Update is called once per frame
	void Update () {

		switch(CurrState)
		{
			case Staters.AwaitingStart:
				if(Time.time>Values[5].ParamValue)
					{
					BootingM();
					}
				break;

		case Staters.AllOk:
			AllOkM();
			break;

		case Staters.AwaitingRequest:
			AwaitingBackUpM();
			SafeGuardM();
			break;

		case Staters.SentGhost:
			SentGhostM();
			SafeGuardM();
			break;
			
		case Staters.DroppedIt:
			DropppedHatM();
			SafeGuardM();
			break;
		
		}
	}

	void BootingM()
	{
		if(PartyGhosts.Length>0)
			{
			// HatsScrs stays index-aligned with PartyGhosts, leaving null where a ghost is missing
			// or inactive.
			HatsScrs= new PartyGhostHatScr[PartyGhosts.Length];
		for(int I=0;I<PartyGhosts.Length;I++)
			{
				if(PartyGhosts[I]!=null&&PartyGhosts[I].activeInHierarchy)
					{


					PartyGhostHatScr HatScr;
					HatScr=PartyHatFab.GetComponent<PartyGhostHatScr>();
					HatScr.PartyGhost=PartyGhosts[I];
					ObjectPool.CreatePool<Component>(PartyHatFab);
					    ObjectPool.Spawn<Component>(PartyHatFab,PartyGhosts[I].transform.position);
					HatsScrs[I]=GetClosestHatScr(PartyGhosts[I].transform.position);
					}
			}
			}
		PickUpGhostScr=PickUpGhost.GetComponent<PickUpGhostScr>();
		CurrState=Staters.AllOk;
	}

	void SafeGuardM()
	{
		if(!PartyGhosts[Indexer].GetComponent<EnemyHealthPointsScript>().enabled)
			{
			PickUpGhostScr.MakeLeaveM();
			CurrState=Staters.AllOk;
			}
	}

	void DropppedHatM()
	{
	if(PickUpGhostScr.CurrState==global::PickUpGhostScr.Staters.ResetAwaitnigPickUp)
			{CurrState=Staters.AllOk;
			}
	}



	void SentGhostM()
	{

	if(PickUpGhostScr.CurrState==global::PickUpGhostScr.Staters.Leaving)
			  {

				CurrState=Staters.DroppedIt;
			  }
	}


	void AwaitingBackUpM()
	{
		if(Time.time>Values[0].ParamValue)
			{

			PickUpGhostScr.ActivatePickUpM(HatsScrs[Indexer].PartyGhost,HatsScrs[Indexer]);
            CurrState=Staters.SentGhost;
			}
	}

	void AllOkM()
	{
		bool Triggerer=false;

		if(HatsScrs.Length>0)
				{
			// Only the first grounded hat is considered; if its ghost is null the scan still stops
			// and nothing is triggered this frame.
			for(int I=0;I<HatsScrs.Length;I++)
                    {
				if(HatsScrs[I]!=null)
					{
                        if (HatsScrs[I].CurrState == PartyGhostHatScr.Staters.Grounded)
						{
						if(PartyGhosts[I]!=null)
							{
							Indexer=I;
							Triggerer=true;
						}
						
						break;
						}
			}
                    }
				}
		if(Triggerer)
			{
			Values[1].ParamValue=Time.time;
			// Schedules the pick-up request; with Values[2]=5 and Values[3]=10 it fires 5 to 10
			// seconds after the grounded hat is found.
			Values[0].ParamValue=Values[1].ParamValue+ Random.Range(Values[2].ParamValue,Values[3].ParamValue);


			CurrState= Staters.AwaitingRequest;
			}
}

}
