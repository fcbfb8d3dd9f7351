/*
 * Holds one block or layout table entry: a flag, two handle strings and a name, all stored as
 * given.
 */
namespace talveRia
{
	public class BlocksTable
	{
		public checkBlocksorLayout m_flag;
		public string m_handle;
		public string m_handle1;
		public string m_name;

		public BlocksTable(checkBlocksorLayout flag, string handle, string handle1, string name)
		{
			this.m_flag = flag;
			this.m_handle = handle;
			this.m_handle1 = handle1;
			this.m_name = name;
		}//constructor
	}
}
