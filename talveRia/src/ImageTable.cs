/*
 * Ties a dictionary handle string to a vdImage, storing both constructor arguments unchanged in
 * public fields.
 */
using MiviTro.Professional.vdFigures;
using vdImage = MiviTro.Professional.vdFigures.vdImage;

namespace talveRia
{
	public class ImageTable
	{
		public string m_DictionaryHandle;
		public vdImage m_img;

		public ImageTable(string DictionaryHandle, vdImage img)
		{
			this.m_DictionaryHandle = DictionaryHandle;
			this.m_img = img;
		}//constructor
	}//class ImageTable
}//namespace
