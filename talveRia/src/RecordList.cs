/*
 * Reads DXF data as pairs of group code and value. Record reads text pairs line by line and scans
 * for SECTION and EOF markers. Records decodes a binary DXF file: from each group code it chooses
 * how many bytes the value takes, and it stores each pair as a Recordbin with the value as text.
 * LoadRecords writes these pairs back out as alternating code and value lines in a MemoryStream.
 * The StreamReader it returns therefore has the line layout that Record.ReadRecord and
 * FindNextSection expect, so binary files go through the same text path.
 */
namespace talveRia {
	using System;
	using System.IO; //For Stream
	using MiviTro.Professional.vdCollections;
	using MiviTro.Render;
	using MiviTro.Geometry;
	using MiviTro.Generics;
	using MiviTro.Professional.vdPrimaries;
	using MiviTro.Serialize;
	using MiviTro.Professional.vdObjects;
	using MiviTro.Professional.vdFigures;

	public class RecordList : vdArray<BlkRecord> {
		/// <summary>
		/// Linear scan with an exact, case-sensitive comparison; the handle of the first matching
		/// record wins, and an empty string means no match.
		/// </summary>
		public string FindHandleFromBlockTable(string name) { //Search for Handle From Block Table
			foreach (BlkRecord itm in this)
				if (itm.name == name) return itm.handle;
			return ""; //not found
		} // End of method
	} //End Of RecordList Class

	public class Record { //One Record from parsing DXF file
		public short CodeStr;
		public string ValueStr;
		/// <summary>
		/// Consumes pairs until a code 0 SECTION pair, then reads one more pair and maps its value
		/// to a Section, with unrecognised names giving Unknown. A code 0 EOF pair or the end of
		/// the stream gives EndOfFile. The reader is left just after the section name.
		/// </summary>
		public static Section  FindNextSection(StreamReader file) { //Find next section from DXF file reader, if end return EndOfFile
			Record rec=new Record();
			while(!(file.EndOfStream)) {
				Record.ReadRecord(file,rec);
				if(rec.CodeStr == 0 && rec.ValueStr == "SECTION") {
					Record.ReadRecord(file,rec);
					switch(rec.ValueStr) {
						case "HEADER": return Section.Header;
						case "TABLES": return Section.Tables;
						case "BLOCKS": return Section.Blocks;
						case "ENTITIES": return Section.Entities;
						case "OBJECTS": return Section.Objects;
						default: return Section.Unknown;
					} // End of switch
				} else if(rec.CodeStr == 0 && rec.ValueStr == "EOF")
					return Section.EndOfFile;
			} // End of while
			return Section.EndOfFile;
		} // End of method

		public static void  ReadRecord(StreamReader file,Record rec) { //Read a Record from DXF file
			// Int16.Parse accepts surrounding white space, so padded codes such as "  0" parse,
			// but it throws on a non-numeric line or on the null that ReadLine returns at end of
			// stream.
			rec.CodeStr=Int16.Parse(file.ReadLine());
			rec.ValueStr=file.ReadLine();
		} // End of method
	} // End of Record class


    class Records : vdArray<Recordbin> {
		public Records():base() {
		} // End of constructor
		public Records(int capacity):base(capacity) {
		} // End of constructor
        /// <summary>
        /// Maps a one-byte group code to the reader for its value by its tens: e.g. 62 has tens 6
        /// and reads as int16, while 10 has tens 1 and reads as double. 255, the extended data
        /// marker, returns 6. Codes not covered return 0, and the caller then reads no value for
        /// them.
        /// </summary>
        internal static int Checkcode12(byte code) {
            int tmp = (code / 10);

            if (tmp == 0 ||
                tmp == 10 ||
                tmp == 100) {
                return 2; //reade as string
            } else if ((tmp >= 1 && tmp < 6) ||
                 (tmp >= 11 && tmp < 15) ||
                 (tmp >= 21 && tmp < 24)) {
                return 3; //read as double
            } else if (tmp == 6 ||
                       tmp == 7 ||
                       tmp == 17) {
                return 4; // read as int16
            } else if (tmp == 9 ) {
                return 5; // read as int32
            } else if (code == 255) {
                return 6; //extended data
            } else if (code == 100) {
                return 1; //jump value
            } else 
                return 0; //unknown            
        }
        /// <summary>
        /// Same idea for two-byte group codes, with more ranges. 1004 returns 7 for binary data,
        /// although its tens of 100 otherwise mean string. 1010 to 1059 are doubles, 1070 is int16
        /// and 1071 is int32. 290 to 299 (tens 29) return 8, a one-byte boolean.
        /// </summary>
        internal static int Checkcode2000(int code) {
            int tmp = code / 10;
            int typ = 0;

            if (tmp == (0) ||
                tmp == (10) ||
                (tmp >= 30 && tmp < 37) ||
                tmp == (39) ||
                tmp == (41) ||
                tmp == (43) ||
                tmp == (47) ||
                tmp == (100)) {
                if (code == (1004))
                    typ = 7; //Binary Data
                else
                    typ = 2; // read as string;                
            }
            else if ((tmp >= 1 && tmp < 6) ||
                         (tmp >= 11 && tmp < 15) ||
                         (tmp >= 21 && tmp < 24) ||
                         (tmp == 46) ||
                         (tmp >= 101 && tmp < 106)) {
                typ = 3; //read as double;
            }
            else if (tmp == 6 ||
                     tmp == 7 ||
                     tmp == 17 ||
                     tmp == 27 ||
                     tmp == 28 ||
                     tmp == 37 ||                    
                     tmp == 38 ||
                     tmp == 40 ||
                     tmp == 106 ||
                     code == 1070
                      )
            {
                typ = 4; // read as int16
            }
            else if (tmp == 9 ||
                     tmp == 42 ||                     
                     tmp == 44 ||
                     tmp == 45 ||
                     code == 1071
                     ) {
                typ = 5; // read as int32
            }
            else if (tmp == 29)
            {
                typ = 8; // read as boolean
            }
            else if (code == (100))
            {
                typ = 1; //jump value
            }
            else
            {
                typ = 0; //unknown
            }
            return typ;
        } // End of method

        /// <summary>
        /// Writes the records as code and value lines, the same text layout that LoadRecords
        /// produces.
        /// </summary>
        internal static void DebugPrintBinaryFile(Records rec) {
            Recordbin rec1;
            FileStream file = System.IO.File.Create("c:\\testrecords.dxf");
            TextWriter writer = new StreamWriter(file);
            writer.Flush();
            rec1 = new Recordbin();
            foreach (Recordbin recc in rec) {
                writer.WriteLine(recc.CodeStr.ToString());
                writer.WriteLine(recc.ValueStr);
            }
            writer.Flush();
            file.Close();
        }

        /// <summary>
        /// Skips bytes up to and including the next zero byte.
        /// </summary>
        internal static void JumpValue(System.IO.BinaryReader reader) {
            byte char1 = 1;
            while (char1 != 0) {
                char1 = reader.ReadByte();
            }
        }

        /// <summary>
        /// Reads past the 22-byte header, then peeks a 16-bit value to pick the format. A two-byte
        /// code 0 gives 0, while a one-byte code 0 followed by the first character of a string
        /// gives a non-zero value. The decoded records, not this instance, are what gets written as
        /// text lines.
        /// </summary>
        public StreamReader LoadRecords(string cFilename) {
            Records records = new Records(2048);
            FileStream file = System.IO.File.OpenRead(cFilename);
            BinaryReader reader = new BinaryReader(file);
            byte[] head = reader.ReadBytes(22);
            int startcode = reader.ReadInt16();
            if (startcode == (0))
                Read2000Binary(reader, records, startcode);
            else
                Read12Binary(reader, records);
            // AutoFlush pushes each line into the MemoryStream, and the stream is rewound to
            // position 0 so that the returned reader starts at the first code line.
            MemoryStream stream = new MemoryStream();
            StreamWriter writer = new StreamWriter(stream);
            writer.AutoFlush = true;
            foreach (Recordbin rec in records) {
                writer.WriteLine(rec.CodeStr.ToString());
                writer.WriteLine(rec.ValueStr);
            }
            stream.Flush();
            writer.BaseStream.Flush();
            file.Close();
            writer.BaseStream.Seek(0, SeekOrigin.Begin);
            StreamReader reader1 = new StreamReader(stream);
            return reader1;
        }
       
        /// <summary>
        /// Primes the loop as if code 0 had been read, since Checkcode12(0) gives 2, string.
        /// Stepping back one byte undoes the second byte of the peeked 16-bit value, so the first
        /// value read is the string after that code 0.
        /// </summary>
        internal static void  Read12Binary(System.IO.BinaryReader reader, Records ret) {
            byte code         = 0;
            int Capacity = Checkcode12(code);
            reader.BaseStream.Seek(reader.BaseStream.Position - 1, SeekOrigin.Begin);
            while (reader.BaseStream.Position < reader.BaseStream.Length) {
                // Types 0 and 1 add no record.
                switch (Capacity) {
                    case (1):
                        JumpValue(reader);
                        break;
                    case (2):
                        ret.AddItem(new Recordbin(code, ReadString(reader)));
                        break;
                    case (3):
                        ret.AddItem(new Recordbin(code, ReadDouble(reader)));
                        break;
                    case (4):
                        ret.AddItem(new Recordbin(code, ReadInt16(reader)));
                        break;
                    case (5):
                        ret.AddItem(new Recordbin(code, ReadInt32(reader)));
                        break;
                    case (6):
                        ret.AddItem(Read12Xprops(reader));
                        break;
                }
                // Reading past the end throws; the exception is swallowed, and the while test,
                // with the position now at the length, ends the loop.
                try {
                    code = reader.ReadByte();
                    Capacity = Checkcode12(code);
                }
                catch {
                    ;
                }
            }
        }

        /// <summary>
        /// After a 255 marker, reads a 16-bit extended data code and its value. 1000 to 1009 are
        /// read as string, with 1004 as hex binary. 1010 to 1059 are doubles, 1060 to 1070 are
        /// int16 and 1071 is int32. The returned Recordbin carries that code, not 255.
        /// </summary>
        internal static Recordbin Read12Xprops(System.IO.BinaryReader reader) {
            Recordbin rec;
            int code = reader.ReadInt16();
            int tmp = code / 10;
            string boolValue;
            boolValue = "";
     
            rec = new Recordbin();

            if (tmp == (100)) {                
                if(code == (1004))
                    rec.ValueStr = ReadBinData(reader);
                else
                    rec.ValueStr = ReadString(reader);                
            }            
            else if(tmp > 100 && tmp < 106) {
                                string lal;
                switch (code){
                    // For 1011 to 1013, only the first double is kept; a byte and a 16-bit value
                    // are read before each of the next two doubles, which are then discarded, so
                    // the reader moves past all three.
                    case (1011):
                    case (1012):
                    case (1013):
                        rec.ValueStr = ReadDouble(reader);
                        boolValue = "";
                        int rlen = reader.ReadByte();
                        int rMext = reader.ReadInt16();
                        lal = "";
                        lal = ReadDouble(reader);
                        rlen = reader.ReadByte();
                        rMext = reader.ReadInt16();
                        lal = "";
                        lal = ReadDouble(reader);
                        break;
                    default:
                        rec.ValueStr = ReadDouble(reader);
                        break;
                }                
            }
            else if(tmp == (106) ||            
                     code == (1070) ) {                
                rec.ValueStr = ReadInt16(reader);                
            }
            else if (code == (1071)) {
                rec.ValueStr = ReadInt32(reader);
            }               
            rec.CodeStr = code;
            return rec;
        }         
        
        
        /// <summary>
        /// startcode is the 16-bit code already consumed by LoadRecords, so its type drives the
        /// first value, while code stays 0, which for this path is that code's value.
        /// </summary>
        internal static void Read2000Binary(System.IO.BinaryReader reader, Records ret, int startcode) {
            short code         = 0;
            int Capacity = Checkcode2000(startcode);
            while (reader.BaseStream.Position < reader.BaseStream.Length) {
                switch (Capacity) {
                    case (1):
                        JumpValue(reader);
                        break;
                    case (2):
                        ret.AddItem(new Recordbin(code, ReadString(reader)));
                        break;
                    case (3):
                        ret.AddItem(new Recordbin(code, ReadDouble(reader)));
                        break;
                    case (4):
                        ret.AddItem(new Recordbin(code, ReadInt16(reader)));
                        break;
                    case (5):
                        ret.AddItem(new Recordbin(code, ReadInt32(reader)));
                        break;                    
                    case (7):
                        ret.AddItem(new Recordbin(code, ReadBinData(reader)));
                        break;
                    // A boolean value is one byte, stored as its decimal text.
                    case (8):
                        ret.AddItem(new Recordbin(code, reader.ReadByte().ToString()));
                        break;
                }
                // As in Read12Binary, an exception at the end is swallowed and the position test
                // stops the loop.
                try {
                    code = reader.ReadInt16();                                 
                    Capacity = Checkcode2000(code);                    
                }
                catch {
                    ;
                }
            }
        } // End of method         

        /// <summary>
        /// A length byte is followed by that many bytes, each written as two uppercase hex digits;
        /// e.g. bytes 0x0A and 0xFF give "0AFF", since Hex returns "A" for 10 and a zero is padded
        /// in front.
        /// </summary>
        internal static string ReadBinData(System.IO.BinaryReader reader) {        			
            int len = reader.ReadByte();
            string item = new string(' ', 0);
            string hex = " ";
            for (int i = 0; i <= len - 1; i++) {
                hex = Microsoft.VisualBasic.Conversion.Hex(reader.ReadByte());
                if (hex.Length == 2) {
                    item = item.Insert(i * 2, hex);
                }
                else {
                    item = item.Insert(i * 2, "0" + hex);
                }
            }
            return item;
        }
        /// <summary>
        /// Formats the value with the number format from
        /// MiviTro.Serialize.Activator.GetNumberFormat rather than with a default format.
        /// </summary>
        internal static string ReadDouble(System.IO.BinaryReader reader) {
            string o = reader.ReadDouble().ToString(MiviTro.Serialize.Activator.GetNumberFormat());
            return o;
        }
        internal static string ReadInt16(System.IO.BinaryReader reader) {
            string o = reader.ReadInt16().ToString();
            return o;
        }
        internal static string ReadInt32(System.IO.BinaryReader reader) {
            string o = reader.ReadInt32().ToString();
            return o;
        }
        /// <summary>
        /// Counts bytes up to the zero terminator, seeks back, decodes count - 1 bytes as UTF-8 and
        /// then consumes the terminator; e.g. bytes 'A', 'B', 0 give count 3, two decoded bytes,
        /// and the reader left just after the zero.
        /// </summary>
        internal static string ReadString(System.IO.BinaryReader reader) {
            byte c;
            long position;
            string Result;
            int count = 0;
            position = reader.BaseStream.Position;
            do {
                c = reader.ReadByte();
                count = count + 1;
            } while (!(c == 0));
            reader.BaseStream.Seek(position, SeekOrigin.Begin);
            Result = System.Text.Encoding.UTF8.GetString(reader.ReadBytes(count - 1));
            reader.ReadByte();
            return Result;
        } // End of method     
    } //End of Records Class
}
