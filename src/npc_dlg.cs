/// <summary>
/// Dialogue of one crew member on the ship deck (WorldManager.CrewNpcData), matched by npc_name
/// to the actor's npc_name. The actor speaks from the flowchart and block that
/// NPC_Data.CreateCrewMemberFromNPC gave it, so SetNewFlow leaves them as they are.
/// </summary>
[System.Serializable]
public class npc_dlg
{
    public string npc_name;

    public void SetNewFlow(Actor actor, NPC_Data data)
    {
    }
}
