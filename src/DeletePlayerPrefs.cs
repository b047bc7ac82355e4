/*
 * Erases every stored PlayerPrefs key when DeleteAllPlayerPrefs is called, then logs a
 * confirmation.
 */
using UnityEngine;

public class DeletePlayerPrefs : MonoBehaviour
{
   public void DeleteAllPlayerPrefs()
   {
	  PlayerPrefs.DeleteAll();
	  Debug.Log("####### PLAYER PREFS DELETE #######");
   }
}
