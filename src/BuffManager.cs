using System.Collections;

/// <summary>
/// Puts buffs cast by actions onto fighters (AttackController.CastBuff).
/// </summary>
public class BuffManager : MonoSingleton<BuffManager>
{
    /// <summary>
    /// Adds the buff to the target, or to the caster when the buff targets SELF, and plays its effect
    /// once. A constant buff changes the stats right away (HeroController.ApplyBuff); the others act
    /// on their turn stage.
    /// </summary>
    public IEnumerator CreateBuff(Buff buff, HeroController from, HeroController to)
    {
        HeroController receiver = buff.targets == TargetSelection.SELF ? from : to;
        BuffController controller = receiver.gameObject.AddComponent<BuffController>();
        controller.SetBuff(buff);
        receiver.ApplyBuff(controller);
        yield return controller.ShowBuffEffect(receiver.hero.GetBodyPart(buff.targetBodyPart).transform.position);
    }
}
