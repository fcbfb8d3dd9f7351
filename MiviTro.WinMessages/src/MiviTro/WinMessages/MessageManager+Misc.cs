namespace MiviTro.WinMessages
{
	public partial class MessageManager
	{
	//<summary>
	//Break messges method
	//</summary>
		public enum BreakMessageMethod
		{
			/// <summary>
			/// Only ActionDraw gets special handling in IsMessageQueEmpty; None and All follow the
			/// same path there.
			/// </summary>
			None,
			All,
			ActionDraw
		}
	}//class
}//ns
