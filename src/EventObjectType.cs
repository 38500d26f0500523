/// <summary>
/// Four kinds: None at zero, followed by Battle, Item and Scene.
/// </summary>
public enum EventObjectType
{
    None,
    Battle,
    Item,
    Scene
}
