using UnityEngine;

/// <summary>
/// One pref to write. Value stays text and is parsed according to Typer.
/// </summary>
[System.Serializable] 
public class PrefTestSetterBuilder{
	// pref name
	public string Pref;
	// pref value
	public string Value;
	// Pref typer
	public  enum Typers { Int, Float, String};
	// pref type
	public Typers Typer;
}
