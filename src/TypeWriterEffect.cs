/*
 * Reveals a string into a UI Text, one character every delay seconds, then shows and animates the
 * Next button of a DialogueHandling on the same object. ShowText stops any running reveal before
 * starting again, and only starts when the target Text is active in the hierarchy.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class TypeWriterEffect : MonoBehaviour {

	public string fullText;
    public Text Text;
	public float delay = 0.1f;
	private string currentText = "";
	IEnumerator coroutine;
	public bool VideoCutscene;
	void Start(){
		if(VideoCutscene){
			ShowText(GetComponent<Text>().text,Text);
		}
	}
	public void ShowText(string text,Text TextObj){
		Text = TextObj;
		coroutine = ShowTextFunc();
		StopAllCoroutines();
		fullText ="";
		currentText="";
		fullText= text;
		// The source is turned on here for the reveal and turned off again when the reveal
		// completes.
		if(GetComponent<AudioSource>()){
			GetComponent<AudioSource>().playOnAwake=true;
			GetComponent<AudioSource>().enabled=true;
		}
		if(Text.gameObject.activeInHierarchy){
			StartCoroutine(coroutine);
		}
		}
	IEnumerator ShowTextFunc(){

		

		int i;
		// Shows prefixes of length 0 to Length-1, and the full string after the loop. Example:
		// "Hi" shows "", then "H", then "Hi" after 0.2 s at the default delay.
		for(i=0;i<fullText.Length;i++){
			currentText = fullText.Substring(0,i);
			Text.text = currentText;
			yield return new WaitForSeconds(delay);
		}
		 if(i>= fullText.Length) {
             currentText = fullText;
             Text.text = currentText;
             if(GetComponent<DialogueHandling>()){
             		GetComponent<DialogueHandling>().NextButtonObj.gameObject.SetActive(true);
             	GetComponent<DialogueHandling>().NextButtonObj.GetComponent<Animation>().Play("NextOn");
             }
             if(GetComponent<AudioSource>()){
             	GetComponent<AudioSource>().Play();
				GetComponent<AudioSource>().enabled=false;
			}
        }
    }
}
