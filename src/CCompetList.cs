/// <summary>
/// Builds an array of count competitions, each new with one default entry per rank kind.
/// </summary>
internal static class CCompetList
{
    internal static CWorldTour.CCompetition[] Create(int count)
    {
        CWorldTour.CCompetition[] Compets = new CWorldTour.CCompetition[count];
        for (int i = 0; i < count; i++)
        {
            Compets[i] = new CWorldTour.CCompetition();
        }
        return Compets;
    }
}
