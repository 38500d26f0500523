// Builds the old title screen ("play map") and the "Map" scene it loads.
public static class MapScene
{
    public static void BuildTitle()
    {
    }

    public static void BuildMap()
    {
    }
}
