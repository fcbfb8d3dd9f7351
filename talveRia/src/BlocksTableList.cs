using System;
using MiviTro.Generics;
using MiviTro.Serialize;

namespace talveRia
{
	public class BlocksTableList : vdArray<BlocksTable>
	{
		#region BlockTableList class

		/// <summary>
		/// Returns the first record, in insertion order, whose flag matches and whose public string
		/// field named fieldToSearch equals strSearch. The value returned is that record's
		/// fieldToReturn field, or null when no record matches.
		/// </summary>
		public string SearchList(checkBlocksorLayout flag, string strSearch, string fieldToSearch, string fieldToReturn)
		{
			BlocksTable bt;
			Type type;
			foreach (BlocksTable rd_loopVariable in this)
			{
				bt = rd_loopVariable;
				if (bt.m_flag == flag)
				{
					type = bt.GetType();
					// The field names must be public fields of BlocksTable. An unknown name gives
					// a null FieldInfo here and the call throws.
					if ((string)type.GetField(fieldToSearch).GetValue(bt) == strSearch)
					{
						return (string)type.GetField(fieldToReturn).GetValue(bt);
					}//find record
				}//compare the record of the table
			}//for all record s of the table
			return null; //not found
		}//searchList
		#endregion BlockTableList
	}
}
