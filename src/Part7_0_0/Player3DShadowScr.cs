/*
 * Keeps a shadow under Target. A linecast 100 units down against Masker places it just above the
 * first hit that isn't Target, rotated 90 degrees about x and sized by the drop distance; a miss
 * shrinks it to zero and moves it 100 units below. With no Target and Shadow set to Player, it
 * looks for the player instead.
 */
using UnityEngine;

public class Player3DShadowScr : MonoBehaviour
{
	public enum ShadowOf{Player,Cube};
	public GameObject Target;

	public float MinSizer;
	public float MaxSizer;

	public float LerpDistance;

	public LayerMask Masker;

	public ShadowOf Shadow;

	RaycastHit Hitter;
	
	PlayerTrackingFunctions Trackingtong=new PlayerTrackingFunctions();
	
	void Start () {		
		transform.localScale = new Vector3 (MinSizer, MinSizer, 1);
	}
	
	
	void Update () {
		UberM ();
	}
	
	void UberM ()
	{
		if (Target != null) {
			
			Vector3 TargetPos=Target.transform.position;
			
			if (Physics.Linecast (TargetPos, TargetPos + Vector3.down * 100f, out Hitter, Masker.value)) {
				if (Hitter.collider.gameObject != Target) {
					
					Vector3 CastPos=Hitter.point;
					float Dist=Vector3.Distance(TargetPos,CastPos);
					if(Dist>=LerpDistance)
					{
						if(MaxSizer>MinSizer)
						{transform.localScale=new Vector3(MaxSizer,MaxSizer,1f);}
						else
						{transform.localScale = new Vector3 (MinSizer, MinSizer, 1);}
					}
					else
					{
						// Closer means larger: with LerpDistance 4 and Dist 1, Lerper is 0.75 and
						// the size is MinSizer plus 75% of the gap to MaxSizer; at LerpDistance or
						// more, the larger of the two sizes is used.
						float Lerper=Mathf.InverseLerp(LerpDistance,0f,Dist);
						float Result=Mathf.Lerp(MinSizer,MaxSizer,Lerper);
						transform.localScale=new Vector3(Result,Result,1f);
					}
					
					transform.position=new Vector3(Target.transform.position.x,CastPos.y+0.0001f,Target.transform.position.z);
					
					
				}
			} else {
				transform.localScale=Vector3.zero;
				transform.position=new Vector3(Target.transform.position.x,Target.transform.position.y-100,Target.transform.position.z);
			}
			transform.rotation=Quaternion.Euler(90f,0,0);
	  }else
		{
			if(Shadow==ShadowOf.Player)
			{
				Trackingtong.PlayerFindingMethod2(ref Target);
			}
		}
	}
}
