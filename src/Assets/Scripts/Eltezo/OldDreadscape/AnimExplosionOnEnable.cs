/*
 * Each time the object is enabled, it plays an explosion clip and damages every collider tagged
 * Player inside ExplosionRadius, optionally tossing it. It can also flash the screen white and set
 * a light's intensity. The object disables itself only after the clip has finished and any hit
 * player has been restored. AnimOffer and PlayerResetter each check the other's flag, so whichever
 * finishes last does the disabling.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
 
public class AnimExplosionOnEnable : MonoBehaviour
{
    public string ExplosionAnim;
    public float ExplosionRadius;
    public float ExplosionForce;
    public int Damage;
    public bool Tosses;
    private tk2dSpriteAnimator Amminator;
    private bool HittedPlayer;
    private bool RestoredPlayer;
    private bool AnimCompleted;

    public bool Flashes;
    public float FlashTime;
    public int NumberOfFlashes;
    private int FlashCounter;

    private Texture2D WhiteFilter;
    private bool Flash;
    #region MonoBehaviour Functions
    public Light BoomLight;
    public float BoomLightIntent;

    private void OnEnable()
    {
        if (Amminator == null)
        {
            Amminator = GetComponent<tk2dSpriteAnimator>();
        }
        // Resetting these flags lets a reused object start each explosion from a clean state.
        HittedPlayer = false;
        RestoredPlayer = false;
        AnimCompleted = false;
        Amminator.Play(ExplosionAnim);

        Collider[] CollidersHitted = Physics.OverlapSphere(transform.position, ExplosionRadius);
        for (int i = 0; i < CollidersHitted.Length; i++)
        {
            GameObject Target = CollidersHitted[i].gameObject;
            if (Target.tag == "Player")
            {
                HittedPlayer = true;
                // The push vector is not normalized, so the impulse grows with distance. A player
                // 2 units away with ExplosionForce 5 gets an impulse of magnitude 10.
                PlayerDamageAndToss(Target, Damage, Target.transform.position - transform.position, ExplosionForce);
            }
        }

        if(Flashes)
        {
            if (WhiteFilter == null)
            {
                WhiteFilter = Resources.Load<Texture2D>("GUI Elements/Fade to white");
            }
            FlashCounter = 0;
            StartCoroutine(FlashesRutine());
        }

        if(BoomLight != null)
        {
            BoomLight.intensity = BoomLightIntent;
        }
        
    }
    private void Update()
    {
        // The completion callback is reassigned every frame, replacing any other handler.
        Amminator.AnimationCompleted = AnimOffer;
    }
    private void OnGUI()
    {
        if(Flash)
        {
            GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), WhiteFilter);
        }
    }
    #endregion
    #region Anim Functions
    private void AnimOffer(tk2dSpriteAnimator Minator, tk2dSpriteAnimationClip Clipper)
    {
        AnimCompleted = true;
        if (HittedPlayer == true)
        {
            if(RestoredPlayer == true)
            {
                gameObject.SetActive(false);
            }
        }
        else
        {
            // When no player was hit, finishing the clip alone ends the explosion.
            gameObject.SetActive(false);
        }
        
    }
    #endregion
    #region Acctions
    private void PlayerDamageAndToss(GameObject Player, int Damage, Vector3 PushVector, float PushForce)
    {
        Player.GetComponent<PlayerHeatlhScript>().CurrentHealth -= Damage;
        if (Tosses)
        {
            Player.GetComponent<Explore_Movement>().Over_State = Explore_Movement.Player_States.Tossed;
            Player.rigidbody.AddForce(PushVector * PushForce, ForceMode.Impulse);
            StartCoroutine(PlayerResetter(Player.GetComponent<Explore_Movement>()));
        }
        else
        {
            // Without a toss, the player counts as restored at once, so the clip's end can disable
            // the object.
            RestoredPlayer = true;
        }
        
    }
    #endregion
    #region Rutines
    private IEnumerator PlayerResetter(Explore_Movement PlayerStater)
    {
        yield return new WaitForSeconds(0.35f);
        // After 0.35 seconds the player gets movement control back.
        PlayerStater.Over_State = Explore_Movement.Player_States.Exploring;
        RestoredPlayer = true;
        if (AnimCompleted)
        {
            gameObject.SetActive(false);
        }
    }
    private IEnumerator FlashesRutine()
    {
        Flash = true;
        yield return new WaitForSeconds(FlashTime);
        Flash = false;
        FlashCounter = FlashCounter + 1;
        // Counting from 0 with <= gives NumberOfFlashes+1 runs. Each run restarts the next one at
        // once, which sets Flash again before OnGUI draws. With 2 flashes and FlashTime 0.1, the
        // white lasts about 0.3 seconds unless disabling the object stops the coroutine first.
        if (FlashCounter <= NumberOfFlashes)
        {
            StartCoroutine(FlashesRutine());
        }
    }
    #endregion
}
