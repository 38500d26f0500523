/*
 * Toggles the adventure's play/stop flag on the Player and swaps the button icon to match. Start
 * registers the static instance and caches the RectTransform that CheckTouch tests against.
 */
using UnityEngine;
using UnityEngine.UI;

public class ButtonPlayStop : MonoBehaviour
{
	public Image	buttonIcon;

	public Sprite	playIcon;

	public Sprite	stopIcon;

	private RectTransform	m_RectTr;

	public static ButtonPlayStop	Instance;

	private void Start()
	{
		Instance = this;
		m_RectTr = this.GetComponent<RectTransform>();
	}

	public bool CheckTouch()
	{
		Vector2 posMouse = Input.mousePosition;
		// The x coordinate is mirrored against the screen width before the rect test, while y is
		// used unchanged.
		posMouse.x = Screen.width - Input.mousePosition.x;

		if (m_RectTr.rect.Contains(posMouse))
			return true;

		return false;
	}

	public void Action()
	{
		Player.Instance.adventureData.ChangePlayStop();

		// The flag is read after ChangePlayStop, so the icon reflects the new state: true shows
		// playIcon, false shows stopIcon.
		if (Player.Instance.adventureData.playStopAdventure)
		{
			buttonIcon.sprite = playIcon;
		}
		else
		{
			buttonIcon.sprite = stopIcon;
		}
	}
}
