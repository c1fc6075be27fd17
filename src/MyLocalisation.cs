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

		string localisatoin = English;


		if(Application.systemLanguage.ToString().Equals(PossibleLanguages.French.ToString()))
		{
			localisatoin = French;
		}
		
		if(Application.systemLanguage.ToString().Equals(PossibleLanguages.Italian.ToString()))
		{
			localisatoin = Italian;
		}

		if(Application.systemLanguage.ToString().Equals(PossibleLanguages.German.ToString()))
		{
			localisatoin = German;
		}

		if(Application.systemLanguage.ToString().Equals(PossibleLanguages.Spanish.ToString()))
		{
			localisatoin = Spanish;
		}

		if(Application.systemLanguage.ToString().Equals(PossibleLanguages.Portuguese.ToString()))
		{
			localisatoin = Portuguese;
		}

		if(Application.systemLanguage.ToString().Equals(PossibleLanguages.Turkish.ToString()))
		{
			localisatoin = Turkish;
		}

		if(Application.systemLanguage.ToString().Equals(PossibleLanguages.Polish.ToString()))
		{
			localisatoin = Polish;
		}
		
		if(Application.systemLanguage.ToString().Equals(PossibleLanguages.Dutch.ToString()))
		{
			localisatoin = Dutch;
		}
		
		if(Application.systemLanguage.ToString().Equals(PossibleLanguages.Romanian.ToString()))
		{
			localisatoin = Romanian;
		}


		gameObject.GetComponent<Text>().text = localisatoin;
	
	}
	

}
