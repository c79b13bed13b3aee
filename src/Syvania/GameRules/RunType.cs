/*
 * Run kinds numbered 0 to 7; IGameForBot.CheckBeforeMeld defaults its melded argument to None.
 */
namespace Syvania.GameRules
{
    public enum RunType
    {
        None,
        Plain,
        Clean,
        Dirty,
        SemiClean,
        Run500,
        Run1000,
        Deuces
    }
}
