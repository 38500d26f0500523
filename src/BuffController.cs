using System.Collections;
using UnityEngine;

/// <summary>
/// One buff running on a fighter (BuffManager adds it to the target). A component rather than a
/// plain object, because HeroController drops finished buffs from its list by testing for destroyed
/// (null) entries. The amount is the number of turns left.
/// </summary>
public class BuffController : MonoBehaviour, IBuffController
{
    public Buff buff;
    private int amount;

    public Buff GetBuff()
    {
        return buff;
    }

    public void SetBuff(Buff buff)
    {
        this.buff = buff;
        amount = buff.turns;
    }

    public int GetAmount()
    {
        return amount;
    }

    public void DecreaseAmount()
    {
        amount--;
    }

    /// <summary>
    /// Runs after each turn stage the buff acts on. Constant buffs were counted down by
    /// DecreaseAmount; the others use up a turn here. A used-up buff ends.
    /// </summary>
    public void CheckBuff()
    {
        if (!buff.isConstant)
        {
            amount--;
        }
        if (amount <= 0)
        {
            End();
        }
    }

    /// <summary>
    /// The buff was dispelled; its effect was already taken back by the caller.
    /// </summary>
    public void Dispalled()
    {
        End();
    }

    public void ShowBuffEfect()
    {
        BattleHero hero = GetComponent<BattleHero>();
        StartCoroutine(ShowBuffEffect(hero.GetBodyPart(buff.targetBodyPart).transform.position));
    }

    /// <summary>
    /// Plays the buff's effect at position over one second; effectTiming (0..1) is when in that
    /// second it appears.
    /// </summary>
    public IEnumerator ShowBuffEffect(Vector3 position)
    {
        yield return new WaitForSeconds(buff.effectTiming);
        if (buff.effectBuff != null)
        {
            GameObject effect = ObjectPoolController.Instantiate(buff.effectBuff);
            effect.transform.position = position + buff.offsetPosition;
        }
        yield return new WaitForSeconds(1f - buff.effectTiming);
    }

    /// <summary>
    /// Destroyed at once (not at the end of the frame) so the owner's list sees it as gone at its
    /// next clean-up and never counts it again.
    /// </summary>
    private void End()
    {
        DestroyImmediate(this);
    }
}
