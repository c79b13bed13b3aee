namespace Syvania.Common.Backend.BackendModels
{
	/// <summary>
	/// Every cloud script answer carries ErrorCode (BackendErrorCode.OK on success) and, on a
	/// refusal, Message.
	/// </summary>
	public class BackendResultCommon
	{
		public int ErrorCode;
		public string Message;
	}
}
