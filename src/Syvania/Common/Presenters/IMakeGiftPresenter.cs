/*
 * Gift picker contract: select a gift by its string id, or clear the selection.
 */
namespace Syvania.Common.Presenters
{
    public interface IMakeGiftPresenter
    {
        void SelectGift(string giftId);

        void Clear();
    }
}
