using System.Collections.Generic;
using Fungus;
using UnityEngine;

/// <summary>
/// Dialogue of one crew member on the ship deck (WorldManager.CrewNpcData), matched by npc_name
/// to the actor's npc_name. Before the talk starts, SetNewFlow gives the actor the flowchart its
/// NPC data names, at the block where its dialogue stands.
/// </summary>
[System.Serializable]
public class npc_dlg
{
    public string npc_name;
    public List<Flowchart> flows = new List<Flowchart>();

    /// <summary>
    /// The flowchart named data.FlowchartName is used, else the first one; the block is
    /// data.blockName, or "Start" when empty. Without flowcharts the actor keeps its own.
    /// </summary>
    public void SetNewFlow(Actor actor, NPC_Data data)
    {
        if (flows.Count == 0)
        {
            return;
        }
        Flowchart flow = flows.Find(f => f.name == data.FlowchartName);
        if (flow == null)
        {
            flow = flows[0];
        }
        actor.currentFlowchart = Object.Instantiate(flow, actor.transform);
        actor.currentBlockName = string.IsNullOrEmpty(data.blockName) ? "Start" : data.blockName;
    }
}
