/*
 * Plays a click and asks the first InvItemInfo found in the scene to show the skill at index.
 */
using UnityEngine;

public class InvButtonSkill : MonoBehaviour
{
    public int index;

    public void Action()
    {
        SoundController.Instance.PlayClip("Click", 1);
        FindObjectOfType<InvItemInfo>().ShowSkillInfo(index);
    }
}
