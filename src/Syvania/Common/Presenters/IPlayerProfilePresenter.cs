/*
 * Profile presenter contract covering gift, avatar and like actions plus show, hide, open and
 * close.
 */
namespace Syvania.Common.Presenters
{
    public interface IPlayerProfilePresenter
    {
        void MakeGift();

        void AvatarClicked();

        void LikeClicked();

        void Show();

        void Hide();

        void Open();

        void Close();
 
    }
}
