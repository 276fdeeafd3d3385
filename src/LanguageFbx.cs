/*
 * Spawns the localized text model for the device language. Awake compares
 * Application.systemLanguage against a fixed set of languages, loads the matching prefab from
 * Resources, instantiates it and parents it under languageRoot. Exactly one model is spawned per
 * Awake. Unknown, and every language not listed, fall back to the English prefab.
 */
using UnityEngine;

public class LanguageFbx : MonoBehaviour {


	public Transform languageRoot;

	// Use this for initialization
	void Awake () {


		// Branches differ only in the Resources path, so adding a language means adding a branch
		// with its prefab name; the prefab has to sit under a Resources folder, or the load
		// returns null.
		if(Application.systemLanguage == SystemLanguage.Chinese){
			GameObject languageFbx =  (GameObject) Instantiate(Resources.Load("word_CN"));
			// Assigning parent keeps the instance's world pose, so it stays where the prefab's
			// stored position puts it instead of taking an offset from languageRoot.
			languageFbx.transform.parent = languageRoot;
		}

		else if(Application.systemLanguage == SystemLanguage.English){
			GameObject languageFbx =  (GameObject) Instantiate(Resources.Load("word_EN"));
			languageFbx.transform.parent = languageRoot;
		}

		else if(Application.systemLanguage == SystemLanguage.Spanish){
			GameObject languageFbx =  (GameObject) Instantiate(Resources.Load("word_ES"));
			languageFbx.transform.parent = languageRoot;
		}

		else if(Application.systemLanguage == SystemLanguage.French){
			GameObject languageFbx =  (GameObject) Instantiate(Resources.Load("word_FR"));
			languageFbx.transform.parent = languageRoot;
		}

		else if(Application.systemLanguage == SystemLanguage.Italian){
			GameObject languageFbx =  (GameObject) Instantiate(Resources.Load("word_IT"));
			languageFbx.transform.parent = languageRoot;
		}
		else if(Application.systemLanguage == SystemLanguage.Japanese){
			GameObject languageFbx =  (GameObject) Instantiate(Resources.Load("word_JP"));
			languageFbx.transform.parent = languageRoot;
		}
		else if(Application.systemLanguage == SystemLanguage.Korean){
			GameObject languageFbx =  (GameObject) Instantiate(Resources.Load("word_KO"));
			languageFbx.transform.parent = languageRoot;
		}
		else if(Application.systemLanguage == SystemLanguage.Dutch){
			GameObject languageFbx =  (GameObject) Instantiate(Resources.Load("word_NL"));
			languageFbx.transform.parent = languageRoot;
		}
		else if(Application.systemLanguage == SystemLanguage.Portuguese){
			GameObject languageFbx =  (GameObject) Instantiate(Resources.Load("word_PT"));
			languageFbx.transform.parent = languageRoot;
		}
		else if(Application.systemLanguage == SystemLanguage.Russian){
			// Russian and German use prefab names that follow a different pattern from the other
			// languages, so each path must match its asset exactly.
			GameObject languageFbx =  (GameObject) Instantiate(Resources.Load("internationalword_RU_word"));
			languageFbx.transform.parent = languageRoot;
		}
		else if(Application.systemLanguage == SystemLanguage.Swedish){
			GameObject languageFbx =  (GameObject) Instantiate(Resources.Load("word_SE"));
			languageFbx.transform.parent = languageRoot;
		}
		else if(Application.systemLanguage == SystemLanguage.Thai){
			GameObject languageFbx =  (GameObject) Instantiate(Resources.Load("word_THAI"));
			languageFbx.transform.parent = languageRoot;
		}
		else if(Application.systemLanguage == SystemLanguage.Turkish){
			GameObject languageFbx =  (GameObject) Instantiate(Resources.Load("word_TR"));
			languageFbx.transform.parent = languageRoot;
		}
		else if(Application.systemLanguage == SystemLanguage.German){
			GameObject languageFbx =  (GameObject) Instantiate(Resources.Load("internationalword_German_word"));
			languageFbx.transform.parent = languageRoot;
		}

		else if(Application.systemLanguage == SystemLanguage.Unknown){
			// Unknown is handled on its own, but it takes the same English prefab as the final
			// else.
			GameObject languageFbx =  (GameObject) Instantiate(Resources.Load("word_EN"));
			languageFbx.transform.parent = languageRoot;
		}

		else
		{
			GameObject languageFbx =  (GameObject) Instantiate(Resources.Load("word_EN"));
			languageFbx.transform.parent = languageRoot;
		}


	}
}
