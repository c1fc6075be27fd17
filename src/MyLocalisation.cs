/*
 * Picks one of the inspector-filled strings by the device's system language and writes it into the
 * Text component on the same GameObject once, at Start. English is the fallback when no listed
 * language matches.
 */
using UnityEngine;
using UnityEngine.UI;

public class MyLocalisation : MonoBehaviour {

	public string English; 
	public string French;
	public string Italian;
	public string German;
	public string Spanish;
	public string Portuguese;
	public string Turkish;
	public string Polish;
	public string Dutch;
	public string Romanian;

	// Use this for initialization
	void Start () {

		// English stays the result when none of the checks below match, for example on a Japanese
		// system.
		string localisation = English;


		// The two enums are compared only as strings, so SystemLanguage and PossibleLanguages must
		// spell each language the same way. Only one check can match, so the order of the ifs does
		// not matter.
		if(Application.systemLanguage.ToString().Equals(PossibleLanguages.French.ToString()))
		{
			localisation = French;
		}
		
		if(Application.systemLanguage.ToString().Equals(PossibleLanguages.Italian.ToString()))
		{
			localisation = Italian;
		}

		if(Application.systemLanguage.ToString().Equals(PossibleLanguages.German.ToString()))
		{
			localisation = German;
		}

		if(Application.systemLanguage.ToString().Equals(PossibleLanguages.Spanish.ToString()))
		{
			localisation = Spanish;
		}

		if(Application.systemLanguage.ToString().Equals(PossibleLanguages.Portuguese.ToString()))
		{
			localisation = Portuguese;
		}

		if(Application.systemLanguage.ToString().Equals(PossibleLanguages.Turkish.ToString()))
		{
			localisation = Turkish;
		}

		if(Application.systemLanguage.ToString().Equals(PossibleLanguages.Polish.ToString()))
		{
			localisation = Polish;
		}
		
		if(Application.systemLanguage.ToString().Equals(PossibleLanguages.Dutch.ToString()))
		{
			localisation = Dutch;
		}
		
		if(Application.systemLanguage.ToString().Equals(PossibleLanguages.Romanian.ToString()))
		{
			localisation = Romanian;
		}


		// Needs a Text component on this GameObject; without one GetComponent returns null and
		// this line throws.
		gameObject.GetComponent<Text>().text = localisation;
	
	}
	

}
