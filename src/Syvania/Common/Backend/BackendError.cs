namespace Syvania.Common.Backend
{
	/// <summary>
	/// ErrorCode holds a BackendErrorCode value as an int.
	/// </summary>
	public class BackendError
	{
		public int ErrorCode;
		public string Message;
	}
}
