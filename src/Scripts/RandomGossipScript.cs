/*
 * Holds three options of four text lines each as public fields set in the Inspector. Its Start and
 * Update do nothing, so the component only stores the text.
 */
using UnityEngine;

public class RandomGossipScript : MonoBehaviour
{
    public string Opt1Line1;
    public string Opt1Line2;
    public string Opt1Line3;
    public string Opt1Line4;

    public string Opt2Line1;
    public string Opt2Line2;
    public string Opt2Line3;
    public string Opt2Line4;

    public string Opt3Line1;
    public string Opt3Line2;
    public string Opt3Line3;
    public string Opt3Line4;

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }
}
