/*
 * Lists backend result codes with fixed numbers: OK is 9999, and the failure codes run
 * consecutively from 10000 up to 10009.
 */
namespace Syvania.Common.Backend
{
    public enum BackendErrorCode
    {
        OK = 9999,
        InsufficientFunds = 10000,
        PlayFabCloudScript = 10001,
        ResultIsNull = 10002,
        LikedAlready = 10003,
        Exception = 10004,
        InBlackList = 10005,
        AlreadyFollower = 10006,
        FriendsAlready = 10007,
        RequestParamNotFound = 10008,
        InBlackListAlready = 10009,
    }
}
