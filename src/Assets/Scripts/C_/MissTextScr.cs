/*
 * A floating text effect shown beside the enemy the player touched. Each time it is enabled it
 * finds the player once, sets its scale to zero, and boots. With no touched enemy it goes straight
 * back to the pool; otherwise it is placed next to that enemy. Update then runs three timed
 * phases: Starting grows it to MaxSizer, Floating drifts it upward, and Shrinking scales it toward
 * MinSizer. Each phase lasts a random time from its Min/Max pair, and at the end the object
 * deactivates or is recycled, depending on TypeOfObjt.
 */
using UnityEngine;

public class MissTextScr : MonoBehaviour 
{
	//Public Variables
	public Vector2 MinPosOffset;
	public Vector2 MaxPosOffset;
	public Vector3 MinSizer;
	public Vector3 MaxSizer;	
	public float FloatSpeed;
	public float MinStartTime;
	public float MaxStartTime;
	public float MinFloatTime;
	public float MaxFloatTime;
	public float MinShrinkTime;
	public float MaxShrinkTime;
	public enum Staters {Starting, Floating, Shrinking};
	public Staters CurrState;
	public enum ObjtTypes {SingleObjt, RecycleObjt};
	public ObjtTypes TypeOfObjt;
	//Private Variables
	private GameObject PlayerS;
	private Explore_Movement Explorer;
	private GameObject Enemy;

	/// <summary>
	/// These are the endpoints that the Starting and Shrinking phases scale between.
	/// </summary>
	private Vector3 EndSize;
	private Vector3 StartSize;
	private float StartTimeHolder;
	private float MaxTimeHolder;
	private float Tir;
	private float Lerper;
	
	PlayerTrackingFunctions Trackingtong = new PlayerTrackingFunctions();
	
	void OnEnable () 
	{	
		if(Explorer == null)
		{
			Trackingtong.PlayerFindingMethod2(ref PlayerS);
			Explorer = PlayerS.GetComponent<Explore_Movement>();
		}
		// Scale starts at zero, so BootingM records zero as StartSize and the text grows in from
		// nothing.
		this.transform.localScale = Vector3.zero;

		BootingM();		
	}
	
	void Update () 
	{
		UberM();
	}
	
	///////Custom Methods
	//Uber Methods		
	private void UberM()
	{
		Tir = Time.time;
		// Gives 0 at the phase start and 1 at its end, clamped to that range. For example, a start
		// of 2 s, an end of 3 s and a current time of 2.25 s give 0.25.
		Lerper = Mathf.InverseLerp(StartTimeHolder,MaxTimeHolder,Tir);
		
		switch(CurrState)
		{
			case Staters.Starting:
			StartingM();
			break;
			
			case Staters.Floating:
			FloatingM();
			break;
			
			case Staters.Shrinking:
			ShrinkingM();
			break;
		}
	}
		
	//Auxiliar Methods
	private void ShrinkingM()
	{
		ResizingM(StartSize,EndSize);

		// Scale has reached the target through the clamped lerp by the time this end check passes.
		if(Tir > MaxTimeHolder)
		{
			switch(TypeOfObjt)
			{
				case ObjtTypes.SingleObjt:
				this.gameObject.SetActive(false);				
				break;
				
				case ObjtTypes.RecycleObjt:
				ObjectPool.Recycle<Transform>(this.transform);
				break;
			}			
		}
	}
	
	private void FloatingM()
	{		
		transform.Translate(this.transform.up * FloatSpeed * Time.deltaTime);

		if(Tir > MaxTimeHolder)
		{
			StartTimeHolder = Tir;
			// Each phase restarts the clock at the current time, so phase lengths are drawn
			// independently.
			MaxTimeHolder = StartTimeHolder + Random.Range(MinShrinkTime,MaxShrinkTime);
			// Shrinking starts from the size Starting grew to, because EndSize still holds
			// MaxSizer here.
			StartSize = EndSize;
			EndSize = MinSizer;
			CurrState = Staters.Shrinking;
		}
	}
	
	private void StartingM()
	{
		ResizingM(StartSize,EndSize);

		if(Tir > MaxTimeHolder)
		{
			StartTimeHolder = Tir;
			MaxTimeHolder = StartTimeHolder + Random.Range(MinFloatTime,MaxFloatTime);
			CurrState = Staters.Floating;
		}
	}
	
	//Support Methods
	private void ResizingM(Vector3 From,Vector3 To)
	{
		Vector3 Lerpiras = Vector3.Lerp(From,To,Lerper);

		this.transform.localScale = Lerpiras;
	}
	
	private void PoosingM()
	{
		Vector3 NewPos = new Vector3();
		Vector3 EnemyPos = Enemy.transform.position;
		Vector3 PlayerPos = PlayerS.transform.position;
		
		// Offsets away from the player. An enemy on or to the right of the player gets the x
		// offset added, and one on the left gets it subtracted; y is always added. For example,
		// enemy x 5, player x 3 and an offset range of 1 to 2 give an x between 6 and 7.
		if(EnemyPos.x >= PlayerPos.x)
		{
			NewPos = new Vector3(EnemyPos.x + Random.Range(MinPosOffset.x,MaxPosOffset.x),
								 EnemyPos.y + Random.Range(MinPosOffset.y,MaxPosOffset.y),
								 EnemyPos.z);
		}
		else
		{
			NewPos = new Vector3(EnemyPos.x - Random.Range(MinPosOffset.x,MaxPosOffset.x),
								 EnemyPos.y + Random.Range(MinPosOffset.y,MaxPosOffset.y),
								 EnemyPos.z);
		}

		// Shifts the text back along its own forward axis by 0.5 to 1 unit.
		NewPos -= this.transform.forward * Random.Range(.5f,1f);

		this.transform.position = NewPos;
	}
	
	private void BootingM()
	{
		if(Explorer.TouchedEnemy != null)
		{
			Enemy = Explorer.TouchedEnemy;
			PoosingM();
			StartSize = this.transform.localScale;
			EndSize = MaxSizer;
			Tir = Time.time;
			StartTimeHolder = Tir;
			MaxTimeHolder = StartTimeHolder + Random.Range(MinStartTime,MaxStartTime);
			CurrState = Staters.Starting;					
		}
		else
		{
			// With no touched enemy there is nothing to mark, so the object is returned to the
			// pool at once.
			ObjectPool.Recycle<Transform>(this.transform);
		}
	}
}
