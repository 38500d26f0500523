/// <summary>
/// Interface to store a Buff, read it back and show its effect.
/// </summary>
public interface IBuffController
{
    void ShowBuffEfect();
    void SetBuff(Buff buff);
    Buff GetBuff();
}
