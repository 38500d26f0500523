/*
 * Shows one character as a card in the crew UI. UpdateChar is the entry point: it hides the card
 * when innerChar is null, fills whichever optional widgets are assigned, enables buttons from the
 * character's rank and learned data, and then shows either down and team status or the
 * Fire/in-team pair. Team membership is worked out by comparing innerChar with the characters
 * linked to the first three RinTeamManager team slots. The button handlers either call
 * RinTeamManager or open the fire-or-not window from KOI, and FireCharacter relies on the Fire
 * visibility that UpdateChar set.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using MoonSharp;
using MoonSharp.Interpreter;

public class UltimateCharSlot : MonoBehaviour
{

	public Text CharName;
	public Image CharIcon;
	public Character innerChar;
	public Text CharRank;
	public Image isDown;
	public Image WeaponIcon;
	public Text WeaponName;
	public Image MagTechIcon;
	public Text MagTechName;
	public StarBarController StarzController;
	
	public bool IsInTeamSlot = false;
	
	public Image background_color;
	public Sprite bg_main;
	public Sprite bg_selected;
	
	public Color inTeamColor;
	public Color normalColor;
	public Color downColor;
	
	public Button AddToTeam;
	public Button RemoveFromTeam;
	public Button LevelUp;
	public Button DeStone;
	public Button Fire;
	public Button Talk;
	public Button inTheTeam;
	
	public Text relationValue;
	
	public InTeamSlot linkedITS;
	
	/// <summary>
	/// The info pane is a shared instance created on first use under the common panes canvas. It is
	/// reused afterwards, with its inventory closed and this character loaded, before it is shown.
	/// </summary>
	public void GetInfoOnChar()
	{
		if (CharSingleInfo.Instance == null)
			CharSingleInfo.Instance = Instantiate(KOI.Instance.cInfoPrefab, WorldManager.Instance.AllPanesCanvas);
		
		CharSingleInfo.Instance.CloseInv();
		CharSingleInfo.Instance.GetPrivateInfo(innerChar);
		CharSingleInfo.Instance.gameObject.SetActive(true);
	}
	
	/// <summary>
	/// Every widget is optional and checked for null, so one component serves several card layouts.
	/// The card deactivates itself when no character is bound and reactivates when one is.
	/// </summary>
	public void UpdateChar()
	{
		if (innerChar == null) {
			gameObject.SetActive(false);
			return;
		}
		gameObject.SetActive(true);
		if (CharName != null)
			CharName.text = innerChar.name;
		
		if (CharIcon != null)
			CharIcon.sprite = innerChar.icon;

		if (relationValue != null)
			relationValue.text = innerChar.pData.Relation.ToString();
		
		if (CharRank != null)
			CharRank.text = innerChar.pData.rank.ToString();

		// Level up is possible only while crLearned is below rank. For example, rank 3 with
		// crLearned 2 makes it interactable, and crLearned 3 disables it.
		if (LevelUp != null)
		{
			if (innerChar.pData.crLearned < innerChar.pData.rank)
			{
				LevelUp.interactable = true;
			}
			else
			{
				LevelUp.interactable = false;
			}
		}
		
		if (StarzController != null)
			StarzController.SetStars(innerChar.starz);
		
		// A character without a weapon leaves the icon and name from the previous bind, because
		// nothing clears them here.
		if (WeaponIcon != null && WeaponName != null) 
			if (innerChar.weapon != null) {
			WeaponIcon.sprite = innerChar.weapon.icon;
			WeaponName.text = innerChar.weapon.name;
			}

		// Mages show their magic and other characters show their device. When the matching item is
		// null the icon is hidden and the name emptied. The icon is re-enabled first so a card
		// rebound from such a character becomes visible again.
		if (MagTechIcon != null && MagTechName != null)
		{
			MagTechIcon.gameObject.SetActive(true);
			if (innerChar.isMage && innerChar.magic != null)
			{
				MagTechIcon.sprite = innerChar.magic.icon;
				MagTechName.text = innerChar.magic.name;
			}
			else
			if (!innerChar.isMage && innerChar.device != null)
			{
				MagTechIcon.sprite = innerChar.device.icon;
				MagTechName.text = innerChar.device.name;
			}
			else
			{
				MagTechIcon.gameObject.SetActive(false);
				MagTechName.text = string.Empty;
			}
		}

		SetHireDestoneButtons();
		
		// Cards without a Fire button show down and in-team state. Cards with one hide Fire for
		// current team members and show it for the others, and FireCharacter reads that hidden
		// state as "in team".
		if (Fire == null)
		{
			StatusUpdate();
		}
		else
		{
			if (CheckIsInTeam())
			{
				Fire.gameObject.SetActive(false);
				if (inTheTeam != null)
					inTheTeam.gameObject.SetActive(true);
			}
			else
			{
				Fire.gameObject.SetActive(true);
				if (inTheTeam != null)
					inTheTeam.gameObject.SetActive(false);
			}
		}
	}
	
	/// <summary>
	/// Sends the recruit summary text together with the name, learned count, rank and stars to the
	/// fire dialog for display.
	/// </summary>
	public void ShowInfoToFireText()
	{
		SoundController.Instance.aSound("Click");
		DeStoneFireManager.Instance.SetChar(
			RecruitManager.AllInOneText(innerChar), 
			innerChar.name,
			innerChar.pData.crLearned, 
			innerChar.pData.rank, 
			innerChar.starz);
	}
	
	/// <summary>
	/// The down state colours the background and shows the down marker. For cards not in a team
	/// slot, SetInTeamStatus then repaints the background, so the down colour survives only on
	/// team-slot cards.
	/// </summary>
	public void StatusUpdate()
	{
		if (isDown != null)
		{
			if (innerChar.isDown)
			{
				if (background_color != null)
				{
					background_color.color = downColor;
				}
				isDown.gameObject.SetActive(true); 
				
			} else
			{
				if (background_color != null)
				{
					background_color.color = normalColor;
				}
				isDown.gameObject.SetActive(false); 
			}
		}
		if (!IsInTeamSlot) SetInTeamStatus();
	}

	/// <summary>
	/// Compares character references against the three team slots. A null innerChar would match any
	/// slot whose linked card holds no character.
	/// </summary>
	bool CheckIsInTeam()
	{
		if (innerChar == RinTeamManager.Instance.in_team_slots[0].linkedUCS.innerChar ||
					innerChar == RinTeamManager.Instance.in_team_slots[1].linkedUCS.innerChar ||
					innerChar == RinTeamManager.Instance.in_team_slots[2].linkedUCS.innerChar)
		{
			return true;
		}

		return false;
	}

	/// <summary>
	/// Destoning is offered only after at least one level has been learned (crLearned &gt; 0).
	/// </summary>
	void SetHireDestoneButtons()
	{
		if (DeStone != null)
		{
			if (innerChar.pData.crLearned > 0)
			{
				DeStone.interactable = true;
			}
			else
			{
				DeStone.interactable = false;
			}
		}
	}

	/// <summary>
	/// Team members get the selected sprite and team colour and lose the Add button; everyone else
	/// gets the main sprite, the normal colour and the Add button.
	/// </summary>
	void SetInTeamStatus()
	{
		if (CheckIsInTeam())
		{
			if (background_color != null)
			{
				background_color.sprite = bg_selected;
				background_color.color = inTeamColor;
			}
			if (AddToTeam != null)
			{
				AddToTeam.gameObject.SetActive(false);
			}
		}
		else
		{
			if (background_color != null)
			{
				background_color.sprite = bg_main;
				background_color.color = normalColor;
			}
			if (AddToTeam != null)
			{
				AddToTeam.gameObject.SetActive(true);
			}
		}
	}
	
	/// <summary>
	/// Opens the same window as FireCharacter, but with the flag set to false.
	/// </summary>
	public void DestoneCharacter()
	{
		//call InstalWindowToRoot
		KOI.Instance.FireOrNotPrefab.InstalWindowToRoot(
			innerChar,
			WorldManager.Instance.AllPanesCanvas,
			false);
	}
	
	/// <summary>
	/// Firing is refused for team members, which is detected by the Fire button being hidden by
	/// UpdateChar, and when DeStoneFireManager counts one or fewer characters, so the last crew
	/// member cannot be fired.
	/// </summary>
	public void FireCharacter()
	{
		if (!Fire.gameObject.activeSelf)
		{
			WorldManager.Instance.WorldMessageAny ("You cannot fire your active team members.", MessageTypeWin.ERROR);
			return;
		} else
		if(DeStoneFireManager.Instance.GetCharactersCount() <= 1) 
		{
			WorldManager.Instance.WorldMessageAny ("This is only one crew member left in your team.", MessageTypeWin.ERROR);
			return;
		}
		
		//call InstalWindowToRoot
		KOI.Instance.FireOrNotPrefab.InstalWindowToRoot(
			innerChar,
			WorldManager.Instance.AllPanesCanvas,
			true);
		
	}
	
	/// <summary>
	/// Injured (isDown) characters are rejected with a message naming them before the team manager
	/// is asked.
	/// </summary>
	public void AddToTeamAction()
	{
		SoundController.Instance.aSound("Click");
		if (innerChar.isDown)
		{
			WorldManager.Instance.WorldMessageAny (innerChar.name + " is injured and needs a rest.", MessageTypeWin.ERROR);
			return;
		}
		RinTeamManager.Instance.AddTeamCharacter(innerChar);
	}
	
	/// <summary>
	/// Removal goes through the linked in-team slot rather than the character itself.
	/// </summary>
	public void RemoveFromTeamAction()
	{
		SoundController.Instance.aSound("Click");
		RinTeamManager.Instance.RemoveTeamChar(linkedITS);
	}
}
