namespace talveRia
{
	/// <summary>
	/// A reference that must be filled in with a handle once the record named by m_stylename has
	/// been given one.
	/// </summary>
	public class DXFResolve
	{
		internal checkResolve m_flag;
		internal string m_handle; //handle of that record resolved earlier
		internal string m_stylename; //stylename of the record
		internal int m_segment; //text segment to replace with the new handle

		public DXFResolve(checkResolve flag, string handle, string name, int segment)
		{
			this.m_flag = flag;
			this.m_handle = handle;
			this.m_stylename = name;
			this.m_segment = segment;
		}//constructor
	}//class DXFResolveHandles
}
