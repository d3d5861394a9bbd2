/*
 * Pause-menu button handlers: Dung and Tipp show and hide the menu, VeMain loads the scene named
 * in tenn, Audioo flips global volume between 0 and 1 for the owning copy, and Likke opens a web
 * page.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
public class PauMulti : MonoBehaviour {
	public string tenn;
	public GameObject PauMeenu; 
	public void Dung ()
	{
		PauMeenu.SetActive (true);
	}
	public void VeMain()
	{
		SceneManager.LoadScene (tenn);
	}
	public void Tipp()
	{
		PauMeenu.SetActive (false);
	}
	public void Audioo()
	{
		if (GetComponent<NetworkView>().isMine == true) {
			if (AudioListener.volume == 0) {
				AudioListener.volume = 1;
			} else {
				AudioListener.volume = 0;
			}
		}
	}
	public void Likke()
	{
		Application.OpenURL ("https://studio-page.example/");
	}
}
