/*
 * Sets up the shared state of a DXF writer, converts text to DXF form, and defines small record
 * types for block handles and polyline vertices. StringToDXF walks the string one character at a
 * time: characters above 127 become \U+ escapes built from their two UTF-16 bytes, and other
 * characters are copied. The instance fields hold handle lists, font arrays and format settings
 * used by other parts of vdDXFSAVE.
 */
using MiviTro.Geometry;
using MiviTro.Serialize;
using System.Text;
using MiviTro.Professional.Constants;
using MiviTro.Professional.vdCollections;
using MiviTro.Professional.vdObjects;
using MiviTro.Professional.vdPrimaries;
using MiviTro.Professional.vdFigures;
using MiviTro.Professional.Utilities;
using vdImage = MiviTro.Professional.vdFigures.vdImage;
using System.Collections.Generic;
using MiviTro.Generics;

namespace talveRia
{
	public partial class vdDXFSAVE
	{
		public vdDXFSAVE()
		{
		} //constructor

		/// <summary>
		/// Builds the result by concatenation; an empty string returns an empty string, and a null
		/// one throws at str.Length.
		/// </summary>
		private string StringToDXF(string str)
		{
			string dxfStr = "";
			char c;
			for (int i = 0; i < str.Length; i++)
			{
				c = str[i];
				if (c > 127)
				{
					//means that it is an extended character
					byte[] byts = System.Text.Encoding.Unicode.GetBytes(new char[] { c });
					//system only supports 2 byte unicode characters
					if (byts.Length == 2)
					{
						// Encoding.Unicode is little-endian, so byts[1] is the high byte: for é
						// (U+00E9) the bytes are E9,00 and the escape appends DecimalToBase(0x00)
						// then DecimalToBase(0xE9).
						dxfStr += "\\U+" + DecimalToBase(byts[1]) + DecimalToBase(byts[0]);
					}
					else
					{
						dxfStr += new string(new char[] { c });
					};
				}
				else
				{
					switch (c)
					{
						case '°':
							dxfStr += "%%d";
							break;

						case '±':
							dxfStr += "%%p";
							break;

						case 'Ø':
							dxfStr += "%%c";
							break;

						case 'ø':
							dxfStr += "%%248";
							break;
						default:
							dxfStr += new string(new char[] { c });
							break;
					} //end switch
				} //end if
			} //end for
			return dxfStr;
		}//end StringToDXF

		private static int base10 = 10;
		/// <summary>
		/// These are parallel tables: cHexa[i] is the letter for the value iHexaNumeric[i], so
		/// index 2 pairs 'C' with 12.
		/// </summary>
		private static char[] cHexa = new char[] { 'A', 'B', 'C', 'D', 'E', 'F' };
		private static int[] iHexaIndices = new int[] { 0, 1, 2, 3, 4, 5 };
		private static int[] iHexaNumeric = new int[] { 10, 11, 12, 13, 14, 15 };

		private RecordList BlockHandles = new RecordList();

		private vdArray<vdDimension> dims = new vdArray<vdDimension>();
		private Dictionary<vdDimension, vdBlock> dimsDict = new Dictionary<vdDimension, vdBlock>();
		/// <summary>
		/// As a .NET custom numeric format this gives eight fixed decimals, so 1.5 formats as
		/// 1.50000000.
		/// </summary>
		private string doubleformat = "0.00000000";
		private double equality = 1.0e-6;

		private string generalhandle = "";
		private ImageRecordList imagedefarray = new ImageRecordList();

		private vdArray<string> LeaderMtextHandles = new vdArray<string>();

		private string m_plothandle = "";

		private StringArray shxfonts = new StringArray();
		private StringArray ttffonts = new StringArray();

		private int version = 2004;

		private RecordList viewporthandles = new RecordList();
	}//end class

	#region BlockHandles class
	public class BlkRecord
	{
		public string handle = "";
		public string name = "";

		/// <summary>
		/// Takes the name before the handle, the reverse of the order in which the fields are
		/// declared.
		/// </summary>
		public BlkRecord(string _name, string _handle)
		{
			this.name = _name;
			this.handle = _handle;
		}//constructor
	}//class BlkRecord
	#endregion

	#region vdDXFvertex class

	/// <summary>
	/// coordinates and additional parameters for polylines
	/// </summary>
	public class vdDXFvertex
	{
		public double m_bulge;
		public int m_colorindex;
		public double m_endwidth;
		public string m_layer;
		public double m_startwidth;
		public double m_vertex1;
		public double m_vertex2;
		public double m_vertex3;
		public double m_vertex4;

		/// <summary>
		/// Stores all nine arguments unchanged in the matching public fields; nothing is validated.
		/// </summary>
		public vdDXFvertex(double vertex1, double vertex2, double vertex3, double vertex4, double bulge,
						   double startwidth, double endwidth, string layer, int colorindex)
		{
			this.m_vertex1 = vertex1;
			this.m_vertex2 = vertex2;
			this.m_vertex3 = vertex3;
			this.m_vertex4 = vertex4;
			this.m_bulge = bulge;
			this.m_startwidth = startwidth;
			this.m_endwidth = endwidth;
			this.m_layer = layer;
			this.m_colorindex = colorindex;
		}//constructor
	}//vdDXFvertex class
	#endregion
}//end namespace
