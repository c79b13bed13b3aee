/*
 * Mission kinds, with None as the zero default before Win and Play.
 */
namespace Syvania.Common.Models
{
    public enum MissionType
    {
        None=0,
        Win,
        Play
    }
}
