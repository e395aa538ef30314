/*
 * Raises the static AskLifeEvent whenever this object is clicked.
 */
using UnityEngine;

public class AskLives : MonoBehaviour {
		
		public delegate void AskLife();
		public static event AskLife AskLifeEvent;
		
		
				
		void OnMouseUpAsButton(){
				AskLifeEvent();
		}
}
