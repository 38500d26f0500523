/*
 * Slides a UI panel between closed, open and hidden anchored positions using Fungus iTween value
 * tweens. Start places the panel at closePosition and builds two reusable tween tables: one for
 * opening and one for closing. Toggle runs one of them, Hide and Show rewrite the close table's
 * endpoints, and the completion callbacks restore the table and re-enable the button. The toggle
 * button stays disabled while a tween runs. Its first child's Image shows the open or closed
 * frame.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class DropdownPanel : MonoBehaviour {
 
	public Vector2 openPosition;
	public Vector2 closePosition;
	public Vector2 hidePosition;

	/// <summary>
	/// Duration in seconds of every tween; the value is baked into the tables in Start, so later
	/// changes have no effect.
	/// </summary>
	public float animationTime = 0.6f;

	public GameObject ConfirmWin;

	/// <summary>
	/// Another panel that is closed first whenever this one toggles while that panel is open.
	/// </summary>
	public DropdownPanel autoClose;

	public Button button;
	public Sprite frameOpen, frameClose;

	RectTransform rectTransform;
	Vector2 position;

	Hashtable hashOpen, hashClose;
	Image buttonFrame;

	public bool isOpen;

	/// <summary>
	/// Set by Show so that OnCloseComplete knows to restore the close table's start point to
	/// openPosition.
	/// </summary>
	bool isFromHidden = false;

	/// <summary>
	/// Callback given to Hide, run once the close tween finishes; Show clears it.
	/// </summary>
	System.Action onCompleteHide;
	public System.Action onCompleteOpen;
	public System.Action onStartOpen;

	void Start () {

		rectTransform = GetComponent<RectTransform>();
		rectTransform.anchoredPosition = closePosition;

		if(button != null)
		{
			// Assumes the button's first child carries an Image used as the frame indicator.
			buttonFrame = button.transform.GetChild(0).GetComponent<Image>();
			buttonFrame.overrideSprite = frameClose;
		}

		// iTween calls OnTweenUpdate and the completion methods by name on this GameObject, so
		// renaming them breaks the animation silently.
		hashOpen = Fungus.iTween.Hash(
								"from", closePosition,
								"to", openPosition,
								"time", animationTime,
								"easetype", Fungus.iTween.EaseType.easeOutQuad,
								"onupdatetarget", this.gameObject,
								"onupdate", "OnTweenUpdate",
								"oncomplete", "OnOpenComplete"
						);
		hashClose = Fungus.iTween.Hash(
								"from", openPosition,
								"to", closePosition,
								"time", animationTime,
								"easetype", Fungus.iTween.EaseType.easeOutQuad,
								"onupdatetarget", this.gameObject,
								"onupdate", "OnTweenUpdate",
								"oncomplete", "OnCloseComplete"
						);

		isOpen = false;
		isFromHidden = false;
	}

	/// <summary>
	/// Receives each interpolated Vector2 from the running tween and applies it as the panel's
	/// anchored position.
	/// </summary>
	void OnTweenUpdate(Vector2 pos)
	{
		rectTransform.anchoredPosition = pos;
	}

	void OnOpenComplete()
	{
		if(buttonFrame != null)
		{
			buttonFrame.overrideSprite = frameOpen;
		}

		if(button != null)
		{
			button.enabled = true;
		}

		if(onCompleteOpen != null)
			onCompleteOpen.Invoke();
	}

	void OnCloseComplete()
	{
		if(buttonFrame != null)
		{
			buttonFrame.overrideSprite = frameClose;
		}

		if(button != null)
		{
			button.enabled = true;
		}

		// After a Show, the close table still starts from hidePosition. Resetting "from" here
		// makes the next Toggle close from openPosition again. The hide callback runs only for
		// real closes.
		if(isFromHidden)
		{
			hashClose["from"] = openPosition;
			isFromHidden = false;
		}
		else
		{
			if(onCompleteHide != null)
				onCompleteHide.Invoke();
		}
	}

	/// <summary>
	/// isOpen flips immediately, before the tween ends, so a second call mid-tween picks the
	/// opposite table. The button stays disabled until OnOpenComplete or OnCloseComplete re-enables
	/// it.
	/// </summary>
	public void Toggle()
	{
		if(ConfirmWin != null) ConfirmWin.SetActive(false);

		if(autoClose != null && autoClose.isOpen) autoClose.Toggle();

		Fungus.iTween.ValueTo(this.gameObject, isOpen ? hashClose : hashOpen);
		isOpen = !isOpen;

		if(button != null)
		{
			button.enabled = false;
		}

		if(isOpen)
		{
			if(onStartOpen != null)
				onStartOpen.Invoke();
		}
	}

	/// <summary>
	/// Starts from the panel's current position so a hide can interrupt any state. It leaves "to"
	/// at hidePosition until Show puts back closePosition, so Toggle should not close the panel
	/// between Hide and Show.
	/// </summary>
	public void Hide(System.Action onCompleteHide = null)
	{
		hashClose["from"] = rectTransform.anchoredPosition;
		hashClose["to"] = hidePosition;

		if(button != null)
		{
			button.enabled = false;
		}

		isOpen = false;

		this.onCompleteHide = onCompleteHide;

		Fungus.iTween.ValueTo(this.gameObject, hashClose);
	}

	/// <summary>
	/// Moves from hidePosition to closePosition with the close table. isOpen is not changed here
	/// and stays false from Hide.
	/// </summary>
	public void Show()
	{
		if(buttonFrame != null)
		{
			buttonFrame.overrideSprite = frameClose;
		}

		hashClose["from"] = hidePosition;
		hashClose["to"] = closePosition;

		isFromHidden = true;
		onCompleteHide = null;

		Fungus.iTween.ValueTo(this.gameObject, hashClose);
	}
}
