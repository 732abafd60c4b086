using UnityEngine;
using System.Collections;

/// <summary>
/// Cycles through the emitters, moving and recolouring one at a time, and tints OverLight toward
/// each burst's colour. Update eases the light back to its starting colour.
/// </summary>
public class FireworksManager : MonoBehaviour {
	PlayerTrackingFunctions Trackingtong = new PlayerTrackingFunctions();
	public GameObject[] Fireworks;	//	The different leters of Cereza
	public ParticleSystem[]	Particles;	//	The paritcle systems of the different particles
	int	ParticleUser;				//	The user of this manager swtiches through the emitters
	public Color[]	FireWorksColors;	//	The different colours for the paritcles
	public float[]	SpawnXs;			//	Space of spawn on the X axis
	public float[]	SpawnYs;			//	Space of spawn on the Y axis
	public float	SpawnZ;				//	The Z at which the fireworks are spawned
	public float	NormalizeSpeed;		//	Speed at which the Overlight is normalized
	//	I need the normal colour to be able to normalize
	Color	NormalColor;
	public Light	OverLight;	//	The scene's normal light
	public float[]	WaitTimes;	//	Time to wait for between flashes of light
	
	public AudioClip FireworksSound;//	The sound they make
	//	Use this for initialization
	void Start () {
		//	Getting the normal color
		NormalColor = OverLight.color;
		
		for(int i= 0; i < Fireworks.Length; i++){	//	Getting the particle systems
			// Particles is filled by index, so it must be at least as long as Fireworks.
			Particles[i] = Fireworks[i].GetComponent<ParticleSystem>();
		}
		ParticleUser = 0;
		//	Starting the emitting
		StartCoroutine(FireWorksShooter(Random.Range(WaitTimes[0], WaitTimes[1])));
	}
	
	// Update is called once per frame
	void Update () {
		ColorNormalizer();
	}
	
	IEnumerator FireWorksShooter(float Timer){
		//	The emitter is moved to a random position
		Fireworks[ParticleUser].transform.position = 
			new Vector3(Random.Range(SpawnXs[0], SpawnXs[1]), Random.Range(SpawnYs[0], SpawnYs[1]), SpawnZ);
		//	Choosing a random colour
		int	ColorSelektor = Random.Range(0, FireWorksColors.Length);
		Particles[ParticleUser].startColor = FireWorksColors[ColorSelektor];
		Particles[ParticleUser].Play();
		Trackingtong.PlayOneShotOnSecondary(FireworksSound);
		//	Changing the overLight's color
		OverLight.color = ColorCombiner(OverLight.color, FireWorksColors[ColorSelektor]);
		
		yield return new WaitForSeconds(Timer);
		
		ParticleUser ++;
		// The index wraps at 4, so only the first four emitters are used. Fireworks and Particles
		// need at least four entries.
		if(ParticleUser == 4){
			ParticleUser = 0;
		}
		//	Loop
		StartCoroutine(FireWorksShooter(Random.Range(WaitTimes[0], WaitTimes[1])));
	}
	
	/// <summary>
	/// Each channel moves by NormalizeSpeed per frame, not per second. If the step does not divide
	/// the gap, a channel can overshoot and flip around the normal value. The three-argument Color
	/// leaves alpha at 1.
	/// </summary>
	void ColorNormalizer(){
		if(OverLight.color.r > NormalColor.r){
			OverLight.color = new Color(OverLight.color.r - NormalizeSpeed, OverLight.color.g, OverLight.color.b);
		}else if(OverLight.color.r < NormalColor.r){
			OverLight.color = new Color(OverLight.color.r + NormalizeSpeed, OverLight.color.g, OverLight.color.b);
		}
		
		if(OverLight.color.g > NormalColor.g){
			OverLight.color = new Color(OverLight.color.r, OverLight.color.g - NormalizeSpeed, OverLight.color.b);
		}else if(OverLight.color.g < NormalColor.g){
			OverLight.color = new Color(OverLight.color.r, OverLight.color.g + NormalizeSpeed, OverLight.color.b);
		}
		
		if(OverLight.color.b > NormalColor.b){
			OverLight.color = new Color(OverLight.color.r, OverLight.color.g, OverLight.color.b  - NormalizeSpeed);
		}else if(OverLight.color.b < NormalColor.b){
			OverLight.color = new Color(OverLight.color.r, OverLight.color.g, OverLight.color.b + NormalizeSpeed);
		}
	}
	
	Color ColorCombiner(Color ColorA, Color ColorB){
		// Alpha is always 1, whatever the inputs carry.
		Color	Comb = new Color((ColorA.r + ColorB.r) / 2.0f, (ColorA.g + ColorB.g) / 2.0f , (ColorA.b + ColorB.b) / 2.0f, 1.0f);
		return Comb;
	}
}
