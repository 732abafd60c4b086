/*
 * Leaves fading copies of a target tk2d sprite behind it. Every TimePerTrailer seconds it spawns a
 * pooled trailer along the target's forward axis, and each trailer copies its look from this
 * component.
 */
using UnityEngine;

public class SpritesTrailRenderScr : MonoBehaviour
{
	//--Armables--
	public GameObject TargetObjt;
	public tk2dSprite TargetSpritter;
	public Color[] TrailColors;
	public Vector3 TargetObjtSizer, TargetSprtSizer;

	public Component SpriteTrailerFab;
	public float TimePerTrailer;
	private float MaxTimeHolder;

	public float PerTrailerOffsetAdder;
	private float OffsetHolder;
	public float MaxOffsetZ;

	public enum OffsetModes{GoingBack, GoingFront};
	public OffsetModes GoingTo;

	//-Engine Functions

	void Awake ()
	{
		TargetSpritter = TargetObjt.GetComponent("tk2dSprite") as tk2dSprite;
		TargetObjtSizer = TargetSpritter.gameObject.transform.localScale;
		TargetSprtSizer = TargetSpritter.scale;
		(SpriteTrailerFab.GetComponent("SpritesTrailerFabScr") as SpritesTrailerFabScr).TrailerManager = this;
		ObjectPool.CreatePool(SpriteTrailerFab);
	}

	void OnEnable ()
	{
		OffsetHolder = PerTrailerOffsetAdder;
		GoingTo = OffsetModes.GoingBack;
	}

	// Update is called once per frame
	void Update ()
	{
		FabsSpawnerM();
	}

	//-Created Functions

	void FabsSpawnerM ()
	{
		// MaxTimeHolder starts at 0, so the first trailer spawns on the first Update.
		if(Time.time >= MaxTimeHolder)
		{
			SpawnThemM();
			MaxTimeHolder = Time.time + TimePerTrailer;
		}
	}

	void SpawnThemM ()
	{
		Transform Holder = TargetObjt.transform;

		ObjectPool.Spawn(SpriteTrailerFab, Holder.position + Holder.forward * OffsetHolder, Holder.rotation);

		// The offset bounces between PerTrailerOffsetAdder and MaxOffsetZ and repeats each end
		// once. With a step of 0.5 and a maximum of 1.5, spawns sit at 0.5, 1.0, 1.5, 1.5, 1.0,
		// 0.5, 0.5, 1.0.
		switch(GoingTo)
		{
		case OffsetModes.GoingBack :
			if(OffsetHolder >= MaxOffsetZ)
			{
				GoingTo = OffsetModes.GoingFront;
			}
			else
			{
				OffsetHolder += PerTrailerOffsetAdder;
			}
			break;
		case OffsetModes.GoingFront :
			if(OffsetHolder <= PerTrailerOffsetAdder)
			{
				GoingTo = OffsetModes.GoingBack;
			}
			else
			{
				OffsetHolder -= PerTrailerOffsetAdder;
			}
			break;
		}
	}
}
