/*
 * Shows the roster in pages. UpdateAllSlots has RinTeamManager rebuild charAvailable, then fills
 * the fixed CharList slots starting at the page offset. ButtonNextPrev only moves and wraps the
 * page number and plays "page_refresh"; PageUpdate is what redraws the slots and the page label.
 */
using System.Collections.Generic;
using UnityEngine.UI;
using UnityEngine;

public class RinInvManager : MonoBehaviour
{
    public Transform the_content;

    public List<QuickCharSlot> CharList = new List<QuickCharSlot>();
    public Text char_count;
    public Text current_page;
    public QuickCharSlot CharPrefab;
    public Character current_char;

    public static RinInvManager Instance;
    public int c_page = 1;
    /// <summary>
    /// c_page counts from 1 up to c_page_max.
    /// </summary>
    public int c_page_max = 5;

    private void Awake()
    {
        Instance = this;
    }

    public void PageUpdate()
    {
        UpdateAllSlots();
        current_page.text = "Page " + c_page + "/" + c_page_max;
    }

    /// <summary>
    /// The page wraps around: going below 1 jumps to c_page_max, and going past c_page_max returns
    /// to 1. No slots are redrawn here.
    /// </summary>
    public void ButtonNextPrev(bool isNext)
    {
        if (isNext)
        {
            c_page++;
        }
        else
        {
            c_page--;
        }
        if (c_page < 1)
        {
            c_page = c_page_max;
        }
        if (c_page > c_page_max)
        {
            c_page = 1;
        }
        this.gameObject.GetComponent<Animator>().Play("page_refresh");

    }

    public void OpenThis()
    {
        this.gameObject.SetActive(true);
        c_page = 1;
        UpdateAllSlots();
        current_page.text = current_page.text = "Page " + c_page + "/" + c_page_max;
        this.gameObject.GetComponent<Animator>().Play("open");
    }

    /// <summary>
    /// Re-enables selection in the town GUI before leaving, then enters the room again.
    /// </summary>
    public void CloseThis()
    {
        RinTownBase.GuiSelectionAvailabe = true;
        this.gameObject.SetActive(false);
        RinTownBase.Instance.RoomEnter();
    }

    public void UpdateAllSlots()
    {
        RinTeamManager.Instance.ListAvailableChars();
        char_count.text = "Characters: " + RinTeamManager.Instance.charAvailable.Count + "/" + eMachine.Instance.charSlots_Player.Length;

        // The offset assumes nine slots per page: page 2 starts at index 9.
        int i = ((c_page - 1) * 9);

        // Every slot is cleared first. The fill loop then puts null into any slot past the end of
        // the list.
        foreach (QuickCharSlot element in CharList)
        {
            element.CharInstal(null);
        }

        foreach (QuickCharSlot element in CharList)
        {

            if (i < RinTeamManager.Instance.charAvailable.Count)
            {
                element.CharInstal(RinTeamManager.Instance.charAvailable[i]);
            }
            else
            {
                element.CharInstal(null);
            }
            i++;
        }
    }
}
