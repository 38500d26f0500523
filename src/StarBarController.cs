/*
 * Builds a row of star images under this transform from a prefab, rebuilding the row from scratch
 * on every SetStars call.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class StarBarController : MonoBehaviour
{
    public Image starPrefab;

    private List<Image> activeStars = new List<Image>();

    public Sprite starEmpty;
    public Sprite starFull;
    public int MaxStarts = 5;

    /// <summary>
    /// When false, only filled stars are drawn; when true, MaxStarts stars are drawn and the first
    /// ones are filled.
    /// </summary>
    public bool ShowEmpty; //Use only if you need it

    public void SetStars (int NewStars)
    {
        ClearStars();

        if (!ShowEmpty) {
            for (int i = 0; i < NewStars; i++)
                {
                    MakeStar(true);
                }
        }   else {
            for (int i = 0; i < MaxStarts; i++)
                {
                    MakeStar(false);
                }
                foreach (Image thisStar in activeStars)
                {
                    // With MaxStarts 5 and NewStars 3, indexes 0 to 2 get starFull while 3 and 4
                    // keep starEmpty; any NewStars above MaxStarts just fills all of them.
                    if (activeStars.IndexOf(thisStar) < NewStars) { thisStar.sprite = starFull; }
                }
        }

    }

    public void ClearStars()
    {
        if (activeStars == null) { return; }
        foreach (Image lostSoul in activeStars)
        {
            // Destroys the star objects, not only the list entries, so old stars vanish from the
            // row.
            Destroy(lostSoul.gameObject);
        }
        activeStars.Clear();
    }

    private void MakeStar(bool isFull)
    {
        Image newStar = Object.Instantiate(starPrefab, transform);

        activeStars.Add(newStar);

        if (isFull) {
            newStar.sprite = starFull;
        } else
        {
            newStar.sprite = starEmpty;
        }
        
    }
}
