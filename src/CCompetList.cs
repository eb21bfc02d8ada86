internal static class CCompetList
{
    internal static CWorldTour.CCompetition[] Create(int a)
    {
        CWorldTour.CCompetition[] Compets = new CWorldTour.CCompetition[a];
        for (int i = 0; i < a; i++)
        {
            Compets[i] = new CWorldTour.CCompetition();
        }
        return Compets;
    }
}
