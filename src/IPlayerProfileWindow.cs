/// <summary>
/// Declares the three click handlers a player profile window exposes.
/// </summary>
public interface IPlayerProfileWindow
{
    void AvatarClicked();

    void PlayNowClicked();

    void GetVipClicked();
}
