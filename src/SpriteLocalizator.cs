/*
 * Switches sprites and active objects to match a language index: 0 English, 1 Arabic, 2 Russian,
 * with any other name or SystemLanguage falling back to 0. Start applies the name saved under the
 * TDCore_Language PlayerPrefs key. The string and SystemLanguage overloads only turn their
 * argument into an index for the int overload. Awake stores the instance in the static ins.
 */
using UnityEngine;
using UnityEngine.UI ;

public class SpriteLocalizator : MonoBehaviour {


	public LocalizeAbleImg[] localizeAbleImg ;
	public LocalizeAbleGameObject[] localizeAbleGameObject ;

	public static SpriteLocalizator ins ;

	void Awake () {
		ins = this ;
	}

	void Start () {

		ChangeLanguage (PlayerPrefs.GetString ("TDCore_Language")) ;
			
	}

	public void ChangeLanguage (string language) {
		ChangeLanguage (CheckIndexLanguage (language)) ;
	}

	public void ChangeLanguage (SystemLanguage language) {
		int languageIndex = 0 ;

		// ENGLISH
		if (language == SystemLanguage.English)
			languageIndex = 0 ;

		// ARABIC
		else if ( language == SystemLanguage.Arabic)
			languageIndex = 1 ;

		// RUSSIAN
		else if (language == SystemLanguage.Russian)
			languageIndex = 2 ;

		// NOT INCLUDED implementation NOR translation, default to English
		else languageIndex = 0 ;

		ChangeLanguage (languageIndex) ;

	}

	public void ChangeLanguage (int languageId) {
		
		
		 
		int num = 0 ;
		foreach (LocalizeAbleImg la in localizeAbleImg) {
			num = la.image.Length ;
			int spriteIndex = languageId ;
			// A group with fewer sprites than the index uses sprite 0; for example, index 2 with
			// two sprites shows sprite 0.
			if (languageId >= la.spr.Length) {
				spriteIndex = 0 ;
			}
			// Every image in a group gets the same sprite.
			for (int i=0 ; i < num ; ++i) {

				print (i + ". " + la.image[i] + "New Sprite is " + la.spr[spriteIndex]);
				la.image [i].sprite = la.spr [spriteIndex];

			}
		}

		num = localizeAbleGameObject.Length ;
		for (int i=0 ; i < num ; ++i) {
			localizeAbleGameObject [i].ChangeGameObject(languageId) ;
		}
	}

	// default is English 
	int CheckIndexLanguage (string language) {
		if (language == "English") return 0;
		else if (language == "Arabic") return 1;
		else if (language == "Russian") return 2;
		else return 0;
	}
}

[System.Serializable]
public class LocalizeAbleImg {
	public Image[] image ;
	public Sprite[] spr ;
}

[System.Serializable]
public class LocalizeAbleGameObject {
	public GameObject[] obj ;
	int curIndex ;
	public void ChangeGameObject (int languageId) {

		if (languageId >= obj.Length) {
			languageId = 0 ;
		}

		// turn off current object
		obj[curIndex].SetActive(false) ;

		// turn on the object with languageId
		obj[languageId].SetActive (true) ;

		// remember for next change
		curIndex = languageId ;

	}
}
