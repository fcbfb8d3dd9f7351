/*
 * Reads the tables section of a DXF stream into MainDoc, and holds helpers for values met while
 * reading. FindNextTableType walks the records and finds each TABLE header by name. It hands that
 * table's entries to a reader such as AddVport, skips unknown tables to ENDTAB and stops at
 * ENDSEC. The readers share CurrentRecord and advance it with ReadCurrentRecord until the next
 * group code 0, so on return the record holds the name of the following entry. AddVport uses the
 * shared foundvport flag so that at most one viewport is applied to the model.
 */
using System;
using MiviTro.Geometry;
using MiviTro.Professional.vdCollections;
using MiviTro.Professional.vdObjects;
using MiviTro.Professional.vdPrimaries;
using MiviTro.Render;
using MiviTro.Serialize;
using MiviTro.Professional.Serialize;
using Activator = MiviTro.Serialize.Activator;

namespace talveRia
{
  public partial class vdDXFopen
  {
    /// <summary>
    /// Parses one VPORT entry, taking coordinates from paired group codes (x on 1x, y on 2x, z on
    /// 3x). It applies the entry to the model only when its name is *ACTIVE and no viewport was
    /// applied before.
    /// </summary>
    private void AddVport()
    {
      Record rec;
      rec = CurrentRecord;
      bool active;
      active = false;
      gPoint LL;
      LL = new gPoint();
      gPoint UR;
      UR = new gPoint();
      gPoint ViewCenter;
      ViewCenter = new gPoint();

      gPoint Target;
      Target = new gPoint();

      Vector viewdir;
      viewdir = new Vector();
      double ViewTwistAngle;
      ViewTwistAngle = 0;
      double tliensangle;
      tliensangle = 0;
      double viewsize;
      viewsize = 0;
      double focallength;
      focallength = 0;
      int renderstate;
      renderstate = 0;
      // The read comes before the switch, so the first record handled is the one after the entry
      // name. The loop ends at group code 0 and leaves that record for the caller.
      do
      {
        ReadCurrentRecord();
        switch (rec.CodeStr)
        {
          case 36:
            viewdir.z = double.Parse(rec.ValueStr,Activator.GetNumberFormat());
            break;
          case 37:
            Target.z = double.Parse(rec.ValueStr, Activator.GetNumberFormat());
            break;
          case 40:
            viewsize = double.Parse(rec.ValueStr, Activator.GetNumberFormat());
            break;
          case 42:
            focallength = double.Parse(rec.ValueStr, Activator.GetNumberFormat());
            break;
          case 51:
            ViewTwistAngle = double.Parse(rec.ValueStr, Activator.GetNumberFormat());
            break;
          case 281:
            renderstate = int.Parse(rec.ValueStr);
            break;
          case 10:
            LL.x = double.Parse(rec.ValueStr, Activator.GetNumberFormat());
            break;
          case 11:
            UR.x = double.Parse(rec.ValueStr, Activator.GetNumberFormat());
            break;
          case 12:
            ViewCenter.x = double.Parse(rec.ValueStr, Activator.GetNumberFormat());
            break;
          case 16:
            viewdir.x = double.Parse(rec.ValueStr, Activator.GetNumberFormat());
            break;
          case 17:
            Target.x = double.Parse(rec.ValueStr, Activator.GetNumberFormat());
            break;
          case 20:
            LL.y = double.Parse(rec.ValueStr, Activator.GetNumberFormat());
            break;
          case 21:
            UR.y = double.Parse(rec.ValueStr, Activator.GetNumberFormat());
            break;
          case 22:
            ViewCenter.y = double.Parse(rec.ValueStr, Activator.GetNumberFormat());
            break;
          case 26:
            viewdir.y = double.Parse(rec.ValueStr, Activator.GetNumberFormat());
            break;
          case 27:
            Target.y = double.Parse(rec.ValueStr, Activator.GetNumberFormat());
            break;
          case 32:
            ViewCenter.z = double.Parse(rec.ValueStr, Activator.GetNumberFormat());
            break;
          case 2:
            // The comparison ignores case, so "*Active" also matches.
            if ((rec.ValueStr.ToUpper() == "*ACTIVE"))
              active = true;
            break;
        }
      }
      while (!(rec.CodeStr == 0));
      // The first active viewport wins. Later ones are ignored, even if active, because foundvport
      // stays true.
      if (!foundvport)
        if (active)
        {
          // Limits are cleared and rebuilt from the two corner points.
          MainDoc.Model.Limits.Empty();
          MainDoc.Model.Limits.AddPoint(LL);
          MainDoc.Model.Limits.AddPoint(UR);
          // Values 3 and 4 both map to Shade and values 5 and 6 to ShadeOn; any other value falls
          // back to Wire2d.
          switch (renderstate)
          {
            case 0:
              MainDoc.RenderMode = vdRender.Mode.Wire2d;
              break;
            case 1:
              MainDoc.RenderMode = vdRender.Mode.Wire3d;
              break;
            case 2:
              MainDoc.RenderMode = vdRender.Mode.Hide;
              break;
            case 3:
              MainDoc.RenderMode = vdRender.Mode.Shade;
              break;
            case 4:
              MainDoc.RenderMode = vdRender.Mode.Shade;
              break;
            case 5:
              MainDoc.RenderMode = vdRender.Mode.ShadeOn;
              break;
            case 6:
              MainDoc.RenderMode = vdRender.Mode.ShadeOn;
              break;
            default:
              MainDoc.RenderMode = vdRender.Mode.Wire2d;
              break;
          }
          // The world-to-view matrix is built in three steps: move the target to the origin, align
          // to the view direction, then turn by the twist angle converted from degrees. For
          // example, a twist of 90 becomes pi/2 radians.
          Matrix matrix;
          matrix = new Matrix();
          matrix.TranslateMatrix(-Target.x, -Target.y, -Target.z);
          matrix.ApplyWCS2ECS(viewdir);
          matrix.RotateZMatrix(Globals.DegreesToRadians(ViewTwistAngle));
          MainDoc.Model.ViewCenter = ViewCenter;
          MainDoc.Model.World2ViewMatrix = matrix;
          MainDoc.Model.ViewSize = viewsize;
          // The focal length is stored only when the view size is positive.
          if (viewsize > 0)
            MainDoc.Model.FocalLength = focallength;
          if (tliensangle > 0)
            MainDoc.Model.LensAngle = System.Math.Atan(viewsize / 2 / tliensangle) * (360 / 2 / System.Math.PI);
          foundvport = true;
        }
    }
    /// <summary>
    /// Skips an XRECORD by reading until the next group code 0, keeping none of its data.
    /// </summary>
    private void AddXrecord()
    {
      Record rec = CurrentRecord;
      do
        ReadCurrentRecord();
      while (!(rec.CodeStr == 0));
    }

    /// <summary>
    /// Maps a line type name to a table entry. BYBLOCK, BYLAYER and CONTINUOUS, in any case, go to
    /// the built-in entries, so "continuous" gives Solid. Any other name is looked up and added to
    /// linetypes when not found.
    /// </summary>
    private vdLineType ConvertLineType(string penstyle, vdLineTypes linetypes)
    {
      vdLineType retVal = default(vdLineType);
      switch (penstyle.ToUpper())
      {
        case "BYBLOCK":
          retVal = linetypes.ByBlock;
          return retVal;
        case "BYLAYER":
          retVal = linetypes.ByLayer;
          return retVal;
        case "CONTINUOUS":
          retVal = linetypes.Solid;
          return retVal;
      }
      if ((linetypes.FindName(penstyle) != null))
      {
        retVal = linetypes.FindName(penstyle);
      }
      else
        retVal = linetypes.Add(penstyle);
      return retVal;
    }
    private string ConvertString(string str)
    {
      string retVal;
      retVal = vdfReader.ConvertString(str);
      return retVal;
    }
    /// <summary>
    /// Adds each extended property of from to the collection of to, in the order of the source.
    /// </summary>
    private void CopyXproperties(vdLayout from, vdLayout to)
    {
      foreach (vdXProperty xprop in
      from.XProperties) {
        to.XProperties.AddItem(xprop);
      }
    }

    /// <summary>
    /// Walks the string from its end to its start and gives one output byte per input character. A
    /// character with code above 32 becomes the byte 159 minus that code; any other character
    /// becomes a space. For example, '!' (33) becomes 126 and a tab becomes 32.
    /// </summary>
    private static byte[] DecodeAcis(string Chaine)
    {
      byte aChar = 32;
      byte retChar = 32;
      int Pos = Chaine.Length;
      byte[] Texte = new byte[Pos];
      while (Pos > 0) {
        retChar = (byte) Chaine[Pos - 1];
        if (retChar > 32)
        {
            retChar = (byte) (159 - retChar);
          aChar = retChar;
        }
        else
          aChar = 32;
        Texte[Pos - 1] = aChar;
        Pos = Pos - 1;
      }
      return Texte;
    }
    /// <summary>
    /// Loops until ENDSEC. The record after each TABLE record holds the table name, which picks the
    /// reader for that table.
    /// </summary>
    private void FindNextTableType()
    {
      // rec is checked after each ReadCurrentRecord call, so the loop relies on that object being
      // refilled in place.
      Record rec = CurrentRecord;
      while (true)
      {
        ReadCurrentRecord();
        if (rec.CodeStr == 0)
        {
          if (rec.ValueStr == "TABLE")
          {
            ReadCurrentRecord();
            // Each do-while calls the reader until the record no longer holds this table's name. A
            // table with three LAYER entries therefore makes three Addlayer calls.
            switch (rec.ValueStr)
            {
              case "LAYER":
              {
                do
                  Addlayer();
                while (!(rec.ValueStr != "LAYER"));
              }
                continue;
              case "LTYPE":
              {
                do
                  AddLineType();
                while (!(rec.ValueStr != "LTYPE"));
              }
                continue;
              case "STYLE":
              {
                do
                  AddTextStyle();
                while (!(rec.ValueStr != "STYLE"));
              }
                continue;
              case "DIMSTYLE":
              {
                do
                  AddDimStyle();
                while (!(rec.ValueStr != "DIMSTYLE"));
              }
                continue;
              case "BLOCK_RECORD":
              {
                do
                  AddblockRecord();
                while (!(rec.ValueStr != "BLOCK_RECORD"));
              }
                continue;
              case "VPORT":
              {
                do
                  AddVport();
                while (!(rec.ValueStr != "VPORT"));
              }
                continue;
            }
            // Tables with no reader are skipped up to their ENDTAB record.
            while (rec.ValueStr != "ENDTAB")
              ReadCurrentRecord();
          }
          else if (rec.ValueStr == "ENDSEC")
            break;
        }
      }
    }
    /// <summary>
    /// Swaps the values 0 and 256 and returns any other color unchanged. For example, 0 gives 256,
    /// 256 gives 0 and 7 gives 7.
    /// </summary>
    private short fixcolor(short color)
    {
      short retVal;
      if (color == 0)
        retVal = 256;
      else if (color == 256)
        retVal = 0;
      else
        retVal = color;
      return retVal;
    }
  }
}
