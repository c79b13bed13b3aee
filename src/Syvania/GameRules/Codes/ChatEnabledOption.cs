/*
 * Chat setting with two values; ChatEnable is 0 and so the default.
 */
namespace Syvania.GameRules.Codes
{
    public enum ChatEnabledOption
    {
        ChatEnable,
        ChatDisable
    }
}
