/*
 * Match outcome codes numbered 0 to 4; None is 0, the default.
 */
using UnityEngine;

namespace Syvania.GameRules
{
    public enum MatchResultCode
    {
        None,
        Disconnected,
        Defeat,
        Win,
        Even
    }
}
