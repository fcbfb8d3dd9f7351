namespace CFigureBase
{
    /// <summary>
    /// 附属构件: an item attached to a BaseLine or PointClass (AttachedGJS). The figures save the
    /// list as text: each item's ToString, joined with "/1&amp;@#$$%*&amp;1/", and
    /// AttachedGJSFromString reads it back, so ToString gives the type tag and then the fields in
    /// the order the reader takes them, separated by "/&amp;^%$#/".
    /// </summary>
    public abstract class XDItem
    {
        internal const string Separator = "/&^%$#/";

        public string TypeID = "";
        public string Num = "";
        public string m_Memo = "";
    }

    /// <summary>
    /// An attached line component (立管 etc.), with its start and end heights and reserved length.
    /// </summary>
    public class LineItem : XDItem
    {
        public string Z_StartPT = "";
        public string Z_EndPT = "";
        public string m_YLLength = "";

        public override string ToString()
        {
            return string.Join(Separator, new string[] { "LineItem", Z_StartPT, Z_EndPT, m_YLLength, TypeID, Num, m_Memo });
        }
    }

    /// <summary>
    /// An attached point component at height Z.
    /// </summary>
    public class PointItem : XDItem
    {
        public string Z = "";

        public override string ToString()
        {
            return string.Join(Separator, new string[] { "PointItem", Z, TypeID, Num, m_Memo });
        }
    }
}
