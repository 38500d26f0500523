// Builds the legacy automatic battle ("play autobattle").
public static class AutoBattleScene
{
    public static void Build()
    {
    }
}
