/*
 * Switches scenes through Application.LoadLevel, by build index or by scene name.
 */
using UnityEngine;


public class ButtonNextLevel : MonoBehaviour {
	public void NextLevelButton(int index) {
		Application.LoadLevel(index);
	}
	public void NextLevelButton(string levelName) {
		Application.LoadLevel(levelName);
    }
}
