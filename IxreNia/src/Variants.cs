/*
 * Converts between the geometry library's points and collections and plain .NET arrays of strings,
 * integers, bytes and doubles, in both directions. The ...2Variant methods copy into a new
 * zero-based typed array and return null for null or empty input. The Variant2... methods accept
 * one-dimensional arrays, or two-dimensional ones for point lists, and honour non-zero lower
 * bounds. They return an empty collection for null, except Variant2GPoint, and report bad shapes
 * or elements as an Exception reading "wrong input value". Numeric reads go through
 * ParseValueAsDouble, and the point-list readers fall back on the single-point and double readers.
 */
using MiviTro.Geometry;
using System;

namespace IxreNia
{
	public class Variants
	{

		public Variants()
		{
		}

		/// <summary>
		/// Copies the strings in enumeration order into a new string[].
		/// </summary>
		public static object StringsArray2Variant(MiviTro.Professional.vdCollections.StringArray strings)
		{
			if((strings != null) && (strings.Count > 0) )
			{
				Array pVars = Array.CreateInstance(typeof (string), strings.Count);
				int intIndex = 0;
				foreach(string pStr in strings)
				{
					pVars.SetValue( pStr, intIndex );
					intIndex++;
				}
				return(pVars);
			}
			return(null);
		}

		/// <summary>
		/// Null input yields an empty collection; anything but a one-dimensional array throws.
		/// </summary>
		public static MiviTro.Professional.vdCollections.StringArray Variant2StringsArray(object value)
		{
			MiviTro.Professional.vdCollections.StringArray pret = new MiviTro.Professional.vdCollections.StringArray();
			if(value != null)
			{
				if(!value.GetType().IsArray)
				{
					throw new Exception("wrong input value");
				}

				Array vars = (Array)value;
				if(vars.Rank != 1)
				{
					throw new Exception("wrong input value");
				}

				try
				{
					// The loop variable casts each element to string, so a non-string element
					// fails and is rethrown as "wrong input value", while null elements pass
					// through as null.
					foreach(string pS in vars)
					{
						pret.AddItem( pS );
					}
					return(pret);
				}
				catch
				{
					throw new Exception("wrong input value");
				}
			}
			return(pret);
		}

		public static object GPoint2Variant(gPoint pt)
		{
			if( pt == null)
			{
				return(null);
			}
			double[] pret = new double[3];
			pret[0] = pt.x;
			pret[1] = pt.y;
			pret[2] = pt.z;
			return(pret);
		}

		/// <summary>
		/// Builds a double[n,3] with one row per point, the shape the two-dimensional branch of
		/// Variant2GPoints reads back.
		/// </summary>
		public static object GPoints2Variant(gPoints pts)
		{
			if((pts == null) || (pts.Count == 0) )
			{
				return(null);
			}
			Array pVars = Array.CreateInstance(typeof (double), pts.Count, 3);
			int intIndex = 0;
			foreach (gPoint pPoint in pts)
			{
				pVars.SetValue( pPoint.x, intIndex, 0);
				pVars.SetValue( pPoint.y, intIndex, 1 );
				pVars.SetValue( pPoint.z, intIndex, 2 );
				intIndex++;
			}
			return(pVars);
		}

		/// <summary>
		/// Needs two or three elements starting at the array's lower bound; with two, z is not
		/// assigned. Each element goes through ParseValueAsDouble, so numeric strings are accepted
		/// too.
		/// </summary>
		public static gPoint Variant2GPoint(object value)
		{
			gPoint pPoint;
			if(value == null)
			{
				return( null );
			}
			pPoint = new gPoint();
			if(!value.GetType().IsArray)
			{
				throw new Exception("wrong input value");
			}

			Array vars = (Array)value;
			if(vars.Rank != 1)
			{
				throw new Exception("wrong input value");
			}
			// Element count from the bounds, e.g. lower bound 1 and upper bound 3 gives 3.
			int count = vars.GetUpperBound(0) - vars.GetLowerBound(0) + 1;
			if( (count < 2) || (count > 3) )
			{
				throw new Exception("wrong input value");
			}
			try
			{
				if(count > 1)
				{
					// The elements are read from the lower bound on.
					pPoint.x = ParseValueAsDouble (vars.GetValue(vars.GetLowerBound(0)) );
					pPoint.y = ParseValueAsDouble (vars.GetValue( vars.GetLowerBound(0) + 1 ));
				}
				if(count == 3)
				{
					pPoint.z = ParseValueAsDouble( vars.GetValue(vars.GetLowerBound(0) + 2));
				}
			}catch
			{
				throw new Exception("wrong input value");
			}
			return(pPoint);
		}

		/// <summary>
		/// Accepts three shapes: a two-dimensional array with 2 or 3 columns per row, a
		/// one-dimensional array of point arrays, or a flat one-dimensional array of numbers taken
		/// three at a time.
		/// </summary>
		public static gPoints Variant2GPoints(object value)
		{
			gPoints pret = new gPoints();
			if(value == null)
			{
				return(pret);
			}
			if(!value.GetType().IsArray)
			{
				throw new Exception("wrong input value");
			}
			Array vars = (Array)value;

			if(vars.Rank == 2)//matrix
			{
				int count;
				count = vars.GetUpperBound(1) - vars.GetLowerBound(1) + 1;
				if( (count < 2) || (count > 3) )
				{
					throw new Exception("wrong input value");
				}
				try
				{
					if(count == 2)
					{
						for(int i = vars.GetLowerBound(0); i <= vars.GetUpperBound(0); i++)
						{
							// Each cell is unboxed with a (double) cast, so the matrix must hold
							// boxed doubles; an int or string cell throws and is reported as
							// "wrong input value".
							pret.Add( new gPoint((double)vars.GetValue(i, vars.GetLowerBound(1)),(double)vars.GetValue(i, vars.GetLowerBound(1) + 1)));

						}
						return(pret);
					}
				
					for(int i = vars.GetLowerBound(0); i <= vars.GetUpperBound(0); i++)
					{
						pret.Add( new gPoint((double)vars.GetValue(i, vars.GetLowerBound(1)),(double)vars.GetValue(i, vars.GetLowerBound(1) + 1), (double)vars.GetValue(i, vars.GetLowerBound(1) + 2)));
					}
					return(pret);
				}
				catch
				{
					throw new Exception("wrong input value");
				}
			}
			if(vars.Rank == 1)
			{
			
				try//variant
				{
					for(int i = vars.GetLowerBound(0); i <= vars.GetUpperBound(0); i++)
					{
						// A non-array element, such as a plain number in a flat list, makes
						// Variant2GPoint throw, which sends control to the flat-number fallback
						// below.
						pret.Add( Variant2GPoint (vars.GetValue( i )));
					}
					return(pret);
				}
				catch
				{
					//maybe its an array of double
					DoubleArray ptsarray = Variant2Doubles(vars);
					// The flat list needs a positive multiple of three values, e.g. 6 numbers give
					// points (v0,v1,v2) and (v3,v4,v5), while 4 numbers throw.
					if((ptsarray.Count <= 2)||(ptsarray.Count%3 != 0))
					{
						throw new Exception("wrong input value");
					}
					
					for(int i = 0; i < ptsarray.Count; i+=3)
					{
						pret.Add( new gPoint( ptsarray[ i ], ptsarray[ i + 1], ptsarray[ i+2 ] ) );
					}
					return(pret);
				}
			}

			throw new Exception("wrong input value");
		}

		public static object Int32Array2Variant(Int32Array ints)
		{
			if((ints != null) && (ints.Count > 0) )
			{
				Array pVars = Array.CreateInstance(typeof (int), ints.Count);
				int intIndex = 0;
				foreach(int intNum in ints)
				{
					pVars.SetValue( intNum, intIndex );
					intIndex++;
				}
				return(pVars);
			}
			return(null);
		}

		public static Int32Array Variant2Int32Array(object value)
		{
			Int32Array pret = new Int32Array();
			if(value != null)
			{
				if(!value.GetType().IsArray)
				{
					throw new Exception("wrong input value");
				}

				Array vars = (Array)value;
				if(vars.Rank != 1)
				{
					throw new Exception("wrong input value");
				}

				try
				{
					foreach(object intNum in vars)
					{
						// Each element goes through ToString and int.Parse, so boxed integers and
						// strings such as "12" work, but "1.5" throws and aborts the whole
						// conversion.
						pret.AddItem( int.Parse (intNum.ToString() ) );
					}
					return(pret);
				}
				catch
				{
					throw new Exception("wrong input value");
				}
			}
			return(pret);
		}

		public static object BytesArray2Variant(ByteArray bytes)
		{
			if((bytes != null) && (bytes.Count > 0) )
			{
				Array pVars = Array.CreateInstance(typeof (byte), bytes.Count);
				int intIndex = 0;
				foreach(byte num in bytes)
				{
					pVars.SetValue( num, intIndex );
					intIndex++;
				}
				return(pVars);
			}
			return(null);
		}

		public static ByteArray Variant2Bytes(object value)
		{
			ByteArray pret = new ByteArray();
			if(value != null)
			{
				if(!value.GetType().IsArray)
				{
					throw new Exception("wrong input value");
				}

				Array vars = (Array)value;
				if(vars.Rank != 1)
				{
					throw new Exception("wrong input value");
				}

				try
				{
					// Elements are unboxed as byte, so boxed ints or other types throw and are
					// reported as "wrong input value".
					foreach(byte intNum in vars)
					{
						pret.AddItem( intNum);
					}
					return(pret);
				}
				catch
				{
					throw new Exception("wrong input value");
				}
			}
			return(pret);
		}

		public static object DoublesArray2Variant(DoubleArray doubles)
		{
			if((doubles != null) && (doubles.Count > 0) )
			{
				Array pVars = Array.CreateInstance(typeof (double), doubles.Count);
				int intIndex = 0;
				foreach(double intNum in doubles)
				{
					pVars.SetValue( intNum, intIndex );
					intIndex++;
				}
				return(pVars);
			}
			return(null);
		}

		public static DoubleArray Variant2Doubles(object value)
		{
			DoubleArray pret = new DoubleArray();
			if(value != null)
			{
				if(!value.GetType().IsArray)
				{
					throw new Exception("wrong input value");
				}

				Array vars = (Array)value;
				if(vars.Rank != 1)
				{
					throw new Exception("wrong input value");
				}

				try
				{
					foreach(object intNum in vars)
					{
						double dnum = 0.0;
						try
						{
							dnum = ParseValueAsDouble( intNum );
						}catch
						{
							// An element that cannot be parsed, including null, becomes 0 instead
							// of failing the call, e.g. {1.0, "abc", 3} reads as 1, 0, 3.
							dnum = 0;
						}
						pret.Add( dnum );
					}
					return(pret);
				}
				catch
				{
					throw new Exception("wrong input value");
				}
			}
			return(pret);
		}

		/// <summary>
		/// Layout is Left, Bottom, Right, Top, ZMin, ZMax, the order Variant2Box reads.
		/// </summary>
		public static object Box2variant(Box box)
		{
			if(box == null)
			{
				return null;
			}
			else
			{
				double[] ret = new double[6];
				ret[0] = box.Left;
				ret[1] = box.Bottom;
				ret[2] = box.Right;
				ret[3] = box.Top;
				ret[4] = box.ZMin;
				ret[5] = box.ZMax;
				return ret;
			}
		}

		/// <summary>
		/// Four values give a box from (v0,v1) to (v2,v3); six follow the Box2variant layout, so v4
		/// and v5 become the z of the first and second corner. Any other count throws, and
		/// unparsable entries count as 0.
		/// </summary>
		public static Box Variant2Box(object value)
		{
			DoubleArray boxba=Variant2Doubles(value);
			if(boxba.Count==4)
				return new Box(new gPoint(boxba[0],boxba[1]),new gPoint(boxba[2],boxba[3]));
			else if(boxba.Count==6)
				return new Box(new gPoint(boxba[0],boxba[1],boxba[4]),new gPoint(boxba[2],boxba[3],boxba[5]));
			else
				throw new Exception("Wrong input value");
		}

		/// <summary>
		/// Same double[n,3] layout as GPoints2Variant, filled from vertex coordinates.
		/// </summary>
		public static object Vertexes2Variant(Vertexes pts)
		{
			if((pts == null) || (pts.Count == 0) )
			{
				return(null);
			}
			Array pVars = Array.CreateInstance(typeof (double), pts.Count, 3);
			int intIndex = 0;
			foreach (Vertex pPoint in pts)
			{
				pVars.SetValue( pPoint.x, intIndex, 0);
				pVars.SetValue( pPoint.y, intIndex, 1 );
				pVars.SetValue( pPoint.z, intIndex, 2 );
				intIndex++;
			}
			return(pVars);
		}

		public static object Vertex2Variant(Vertex pt)
		{
			if( pt == null)
			{
				return(null);
			}
			double[] pret = new double[3];
			pret[0] = pt.x;
			pret[1] = pt.y;
			pret[2] = pt.z;
			return(pret);
			
		}

		/// <summary>
		/// Reads the same three shapes as Variant2GPoints, using Variant2Vertex for nested
		/// elements.
		/// </summary>
		public static Vertexes Variant2Vertexes(object value)
		{
			Vertexes pret = new Vertexes();
			if(value == null)
			{
				return(pret);
			}
			if(!value.GetType().IsArray)
			{
				throw new Exception("wrong input value");
			}
			Array vars = (Array)value;

			if(vars.Rank == 2)//matrix
			{
				int count;
				count = vars.GetUpperBound(1) - vars.GetLowerBound(1) + 1;
				if( (count < 2) || (count > 3) )
				{
					throw new Exception("wrong input value");
				}
				try
				{
					if(count == 2)
					{
						for(int i = vars.GetLowerBound(0); i <= vars.GetUpperBound(0); i++)
						{
							// Two-column rows get z = 0.0.
							pret.Add( new Vertex((double)vars.GetValue(i, vars.GetLowerBound(1)),(double)vars.GetValue(i, vars.GetLowerBound(1) + 1),0.0));

						}
						return(pret);
					}
				
					for(int i = vars.GetLowerBound(0); i <= vars.GetUpperBound(0); i++)
					{
						pret.Add( new Vertex((double)vars.GetValue(i, vars.GetLowerBound(1)),(double)vars.GetValue(i, vars.GetLowerBound(1) + 1), (double)vars.GetValue(i, vars.GetLowerBound(1) + 2)));
					}
					return(pret);
				}
				catch
				{
					throw new Exception("wrong input value");
				}
			}
			if(vars.Rank == 1)
			{
			
				try//variant
				{
					for(int i = vars.GetLowerBound(0); i <= vars.GetUpperBound(0); i++)
					{
						pret.Add( Variant2Vertex (vars.GetValue( i )));
					}
					return(pret);
				}
				catch
				{
					//maybe its an array of double
					DoubleArray ptsarray = Variant2Doubles(vars);
					if((ptsarray.Count <= 2)||(ptsarray.Count%3 != 0))
					{
						throw new Exception("wrong input value");
					}
					
					for(int i = 0; i < ptsarray.Count; i+=3)
					{
						pret.Add( new gPoint( ptsarray[ i ], ptsarray[ i + 1], ptsarray[ i+2 ] ) );
					}
					return(pret);
				}
			}

			throw new Exception("wrong input value");
		}
		/// <summary>
		/// Unlike Variant2GPoint, null input returns a new Vertex rather than null.
		/// </summary>
		public static Vertex Variant2Vertex(object value)
		{
			Vertex pret=new Vertex();
			if(value != null)
			{
				if(!value.GetType().IsArray)
				{
					throw new Exception("wrong input value");
				}
				Array vars = (Array)value;
				if(vars.Rank != 1)
				{
					throw new Exception("wrong input value");
				}
				int count = vars.GetUpperBound(0) - vars.GetLowerBound(0) + 1;
				if( (count < 2) || (count > 3) )
				{
					throw new Exception("wrong input value");
				}
				try
				{
					pret.x = ParseValueAsDouble (vars.GetValue(vars.GetLowerBound(0)) );
					pret.y = ParseValueAsDouble (vars.GetValue( vars.GetLowerBound(0) + 1 ));
					if(count == 3)
					{
						pret.z = ParseValueAsDouble( vars.GetValue(vars.GetLowerBound(0) + 2));
					}
				}catch
				{
					throw new Exception("wrong input value");
				}
			}
			return(pret);
		}
		/// <summary>
		/// Doubles and floats are formatted and parsed back with the same number format from
		/// Activator.GetNumberFormat, so a float reaches double through its printed digits rather
		/// than by widening.
		/// </summary>
		private static double ParseValueAsDouble(object value)
		{
			if(value is double)
			{
				double db = (double)value;
				return(double.Parse (db.ToString(MiviTro.Serialize.Activator.GetNumberFormat()), MiviTro.Serialize.Activator.GetNumberFormat() ));
			}
			if(value is Single)
			{
				Single db = (Single)value;
				return(double.Parse (db.ToString(MiviTro.Serialize.Activator.GetNumberFormat()), MiviTro.Serialize.Activator.GetNumberFormat() ));
			}
			// Any other value becomes text through its own ToString and is parsed with that number
			// format; a null value throws here.
			return( double.Parse (value.ToString(), MiviTro.Serialize.Activator.GetNumberFormat() ));
		}
	}
}
