/*
 * Action loads the scene whose name is set in nameLevel.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class ButtonBackAdventure : MonoBehaviour
{
	public string nameLevel;

	public void Action()
	{
		SceneManager.LoadScene(nameLevel);
	}
}
