/*
 * Scales an object through three timed phases after each enable: it grows from StartSize to
 * MaxSize, holds, then shrinks from MaxSize toward a randomly chosen end size and deactivates
 * itself. Every Update first refreshes the clock and progress in LerperM, then the current state's
 * method uses them. Values needs at least eight entries: [0] phase end, [1] phase start, [2] now,
 * [3] normalized progress, [4]-[5] grow and shrink duration range, [6]-[7] hold duration range.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class OverheadspriteDisabler : MonoBehaviour {

	public float Timer;

											public Vector3 StartSize;
											public Vector3 MaxSize;
											Vector3 FinalSizer;
											
											
											public enum Staters{ Growing,Holding,Shrinking}
											public Staters CurrState=Staters.Growing;
											

											public List<FloatsBuilder>Values= new List<FloatsBuilder>();
//		Values[0].ParamValue= time( GrowingTimeHandler)
//											Values[1].ParamValue= timestart(the time startpoint)
//											Values[2].ParamValue= currenttime
//		Values[3].ParamValue= Lerper Normaliner



											IEnumerator DispTimer()
											{
												yield return new WaitForSeconds(Timer);
												gameObject.SetActive(false);
											}


											void OnEnable()
											{
										transform.localScale=StartSize;
                                        // Integer Random.Range excludes 15000, so 0..5000 flattens
                                        // Y, 5001..10000 flattens X, and 10001..14999 shrinks
                                        // fully to zero.
                                        int RandomSizeMaker=Random.Range(0,15000);
                                        if(RandomSizeMaker<=5000)
                                            {
											FinalSizer= new Vector3(MaxSize.x,0f,MaxSize.z);
                                            }
                                        else if(RandomSizeMaker<=10000&&RandomSizeMaker>5000) { FinalSizer= new Vector3(0f,MaxSize.y,MaxSize.z);}
                                        else
                                            {
											FinalSizer= Vector3.zero;
                                            }

											// Starts the grow phase now; at Time.time 10 with
											// Values[4]=1 and Values[5]=2 it ends between 11 and
											// 12.
											Values[2].ParamValue=Time.time;
											Values[1].ParamValue=Values[2].ParamValue;
											Values[0].ParamValue=Values[1].ParamValue+Random.Range(Values[4].ParamValue,Values[5].ParamValue);
											CurrState=Staters.Growing;
											}


                                        private void Update()
                                            {
											LerperM();



											switch(CurrState)
											{
											case Staters.Growing:
												GrowingM();
												
												break;
											case Staters.Holding:
												HoldingM();
											
												break;
											case Staters.Shrinking:
												ShrinkingM();
												
												break;
												
											}

                                            }


										private void ShrinkingM()
										{
												// Shrinking ends the cycle by deactivating the
												// object; the next OnEnable starts again at Growing.
												if(Values[2].ParamValue>Values[0].ParamValue)
												{
												gameObject.SetActive(false);
												}
											else
                                            {
											transform.localScale=Vector3.Lerp(MaxSize,FinalSizer,Values[3].ParamValue);
                                            }
										}
										

										private void HoldingM()
										{
											if(Values[2].ParamValue>Values[0].ParamValue)
												{
												
												Values[1].ParamValue=Values[2].ParamValue;
												Values[0].ParamValue=Values[1].ParamValue+Random.Range(Values[4].ParamValue,Values[5].ParamValue);
												CurrState=Staters.Shrinking;
												}
										}
										

										private void GrowingM()
										{
											// When a phase ends, the next one starts at the
											// current time, so no time is lost between phases.
											if(Values[2].ParamValue>Values[0].ParamValue)
												{
												
												Values[1].ParamValue=Values[2].ParamValue;
												Values[0].ParamValue=Values[1].ParamValue+Random.Range(Values[6].ParamValue,Values[7].ParamValue);
												CurrState=Staters.Holding;
												}
										else
                                            {
											transform.localScale=Vector3.Lerp (StartSize,MaxSize,Values[3].ParamValue);
                                            }
										}
										

									private void LerperM()
										{
											Values[2].ParamValue=Time.time;
											// InverseLerp clamps to 0..1; with a phase from 10 to
											// 12 at Time.time 11, progress is 0.5, halfway between
											// the lerp's two sizes.
											Values[3].ParamValue=Mathf.InverseLerp(Values[1].ParamValue,Values[0].ParamValue,Values[2].ParamValue);
										}


}
