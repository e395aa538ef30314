/*
 * Steps through a list of uppercase words one letter at a time: each press of the A key appends
 * the current letter to str and swaps the shown letter prefab for the next one. When a word runs
 * out, str is cleared and the next word from strArray is loaded, the first again after the last.
 * Awake must run first, since it loads the first word and shows its first letter.
 */
using UnityEngine;

public class testwordbse : MonoBehaviour {
	
	public int totlaitems;
	public int num;	
	public char letter;
	public string stringToEdit;
		
	
	public char A;

	public string str; 
	public string word=string.Empty;

	
	
	
	public GameObject[] alphabets;
	string[] strArray = new string[]{"BHASSU","RAT","BOTTOM","LEFTER","WRIGHTEWR","COMPOSE"};
	
	GameObject letterToShow;
	public int count;
	public int j=-1;

	void Awake () {
		j=0;
		word=strArray[count];
		
		totlaitems=word.Length;
		
		// Letters map to prefabs by char code minus 65, so 'A' picks alphabets[0] and 'C' picks
		// alphabets[2]; alphabets has to hold the uppercase letters in order.
		letterToShow=Instantiate(alphabets[( word[j] -65)],Vector3.one,Quaternion.identity) as GameObject;
		
	}
	
	// Update is called once per frame
	void Update () {
		
		if(Input.GetKeyDown(KeyCode.A))
		{
			CheckNumbers();
		}
		
	}
	
	
	void CheckNumbers()
	{
		
	if(totlaitems>0)
	{
		// j is advanced first, so j-1 below is the letter being confirmed and j the next one to
		// show; for a 3-letter word the first press leaves j=1 and totlaitems=2.
		j++;
		
		totlaitems--;
		
		print("totalitems"+totlaitems);
		
	    str += word[j-1];
	    print("J is "+j);
	    print(" Number is "+(word[j-1] -65)+" word is "+ (word[j-1]));
		
		Destroy(letterToShow);
		
		{
			// Skipped on the last letter, where word[j] would be past the end; the next word's
			// first letter is shown below instead.
			if(totlaitems!=0)
			{
				letterToShow=Instantiate(alphabets[( word[j] -65)],Vector3.one,Quaternion.identity) as GameObject;
			}
			
		}
		
		if(totlaitems <=0)
		{
			
			
			
			str=string.Empty;
			print("mission over");
			print("start new  mission");
			
				count = (count + 1) % strArray.Length;
			word=strArray[count];
		
		totlaitems=word.Length;
			
			j=0;
			
			
			letterToShow=Instantiate(alphabets[( word[j] -65)],Vector3.one,Quaternion.identity) as GameObject;
			
		}
		
		}	
		
	}
}
