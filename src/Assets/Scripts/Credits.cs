/*
 * Fills the Text on this object with the rules string from MyLanguage when the scene starts.
 */
using UnityEngine;
using UnityEngine.UI;

public class Credits : MonoBehaviour
{
    public Text RulesText;

    public void Start()
    {
        RulesText = GetComponent<Text>();
        RulesText.text = RulesTextMethod();
    }

    string RulesTextMethod()
    {
        return MyLanguage.Rules();
    }
}
