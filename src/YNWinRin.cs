/*
 * Dialog opened for one character that shows either fire or destone costs, then refunds the
 * character's crLearned as tokens, clears its data and saves. PureFireCharacter or
 * PureDestoneCharacter must run first, because they set char_container, which FireCharacter,
 * Destone and DeStoneButton all read.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;

public class YNWinRin : MonoBehaviour {

    public Button    YesButton;
    public Button    NoButton;
    public Text      message;

    public Character char_container;

	public GameObject destone_warning;

	public Text compensation_cost;
	public Text destone_cost;

	int coster;
	int sp_coster;

	public void CloseThis()
	{
		gameObject.SetActive(false);
	}

	public void ShowCloseAnim()
	{
		gameObject.GetComponent<Animator>().Play("close");
	}

	public void NewOpenButton()
	{
		PureFireCharacter (CharSingleInfo.currentChar);
	}

	public void PureFireCharacter(Character inChar)
	{
		char_container = inChar;

		if (destone_warning != null) 
		{
			// The warning shows only when the character has a nonzero crLearned.
			if (char_container.pData.crLearned > 0)
			{
				destone_warning.SetActive(true);
			}
			else
			{
				destone_warning.SetActive(false);
			}
		}

		gameObject.SetActive (true);
		gameObject.GetComponent<Animator>().Play("show");

		// Rank times 250; for example, rank 3 shows 750.
		coster = char_container.pData.rank * 250;
		compensation_cost.text = coster.ToString();

		sp_coster = char_container.pData.crLearned;
		destone_cost.text = sp_coster.ToString();
	}

	public void FireCharacter()
	{
		// Destone runs first so crLearned is refunded before pData.Clear wipes it.
		Destone ();

		// Holding the character in a local lets the clears below act on this character after
		// NextChar runs.
		Character inChar = char_container;

		CharSingleInfo.Instance.NextChar (true);

		inChar.pData.Clear ();

		inChar.ClearCharacter();

		SaveLoad.Instance.Save ();

		gameObject.GetComponent<Animator>().Play("close");

		SaveLoad.Instance.Save ();

		CloseThis ();
	}

	public void Destone()
	{
		sp_coster = char_container.pData.crLearned;

		SaveLoad.Instance.AddTokens (sp_coster);

		char_container.pData.ClearStones ();
		CharSingleInfo.Instance.GetPrivateInfo (char_container);
	}

	public void DeStoneButton()
	{
		int get = char_container.pData.crLearned;
		int cost = char_container.pData.xp_kills;

		Destone ();

		SaveLoad.Instance.Save ();

		CloseThis ();
	}

	public void PureDestoneCharacter(Character inChar)
	{
		char_container = inChar;

		// Destone mode always hides the warning and updates only the destone cost text.
		if (destone_warning != null) destone_warning.SetActive(false);

		gameObject.SetActive (true);
		gameObject.GetComponent<Animator>().Play("show");


		sp_coster = char_container.pData.crLearned;

		destone_cost.text = sp_coster.ToString();
	}
}
