/*
 * Menu buttons call Quit to exit the application or GotoScene to load a scene by name.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class MainMenu : MonoBehaviour {

	public Button gotoShop;
	public Button gotoGarage;
	public Button gotoHangar;
	public Button exit;
	
	public void Quit() { Application.Quit(); }
	public void GotoScene(string name) { SceneManager.LoadScene (name); }
}
