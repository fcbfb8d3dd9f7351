/*
 * Pairs an image handle with a definition name and a filename. Every field starts as an empty
 * string, and the constructor overwrites all four.
 */
namespace talveRia
{
	public class ImageRecord
	{
		public string DefName = "";
		public string Handle = "";
		public string ImageFilename = "";
		public string ImageHandle = "";

		public ImageRecord(string _Handle, string _ImageHandle, string _DefName, string _ImageFilename)
		{
			this.Handle = _Handle;
			this.ImageHandle = _ImageHandle;
			this.DefName = _DefName;
			this.ImageFilename = _ImageFilename;
		} //constructor
	} //class ImageRecord
} //namespace
