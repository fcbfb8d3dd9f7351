using System;
using System.Data;
using System.IO;
using System.Linq;
using System.Reflection;
using CGCLDataService;
using Xunit;

namespace GCL.Tests
{
    public class DataSetTests : IDisposable
    {
        private readonly string root = Path.Combine(Path.GetTempPath(), "gcl" + Guid.NewGuid().ToString("N"));
        // The program joins project paths with "\" (ProList: ProjectWorkPath + "\\" + name).
        private string Folder { get { return root + "\\proj"; } }

        public DataSetTests() { Directory.CreateDirectory(Path.Combine(root, "proj")); }

        public void Dispose() { Directory.Delete(root, true); }

        [Fact]
        public void ProjectSavedAndLoadedKeepsRowsAndRelations()
        {
            GCLDataSet module = new GCLDataSet();
            module.CompTemplate.Rows.Add(null, 0, "桥架", 1, "A03002001");
            string moduleFile = Path.Combine(root, "DataSet.xml"), projectFile = Path.Combine(root, "ProjectData.xml");
            module.WriteXml(moduleFile);

            // frmMain.LoadModualData, then a component, a floor and a drawing as 004 adds them
            GCLDataSet ds = new GCLDataSet();
            ds.ReadXml(moduleFile);
            GCLDataSet.CompTemplateRow template = (GCLDataSet.CompTemplateRow)ds.CompTemplate.Select()[0];
            GCLDataSet.UBaseDataRow comp = ds.UBaseData.NewUBaseDataRow();
            ds.UBaseData.AddUBaseDataRow(comp);
            comp.RefID = template.ID;
            comp.Name = "桥架-1";
            GCLDataSet.UCompPropertyRow prop = ds.UCompProperty.NewUCompPropertyRow();
            ds.UCompProperty.AddUCompPropertyRow(prop);
            prop.CompID = comp.ID;
            prop.Name = "ppName";
            GCLDataSet.FloorRow floor = ds.Floor.NewFloorRow();
            ds.Floor.Rows.Add(floor);
            floor.Name = "1层";
            GCLDataSet.PicInfoRow pic = ds.PicInfo.NewPicInfoRow();
            ds.PicInfo.Rows.Add(pic);
            pic.FloorId = floor.ID;

            // frmMain.SaveProData
            GCLDataSet clone = ds.Clone() as GCLDataSet;
            Assert.Same(clone.Tables["UBaseData"], clone.UBaseData);
            clone.Relations.Clear();
            foreach (DataTable dt in clone.Tables)
            {
                MemoryStream stream = new MemoryStream();
                ds.Tables[dt.TableName].WriteXml(stream);
                stream.Position = 0;
                dt.ReadXml(stream);
            }
            clone.Tables.Remove(clone.CompTemplate);
            clone.WriteXml(projectFile, XmlWriteMode.WriteSchema);

            // frmMain.LoadModualData and LoadUserData
            GCLDataSet loaded = new GCLDataSet();
            loaded.ReadXml(moduleFile);
            loaded.ReadXml(projectFile);
            GCLDataSet.UBaseDataRow comp2 = ((GCLDataSet.UBaseDataRow[])loaded.UBaseData.Select("Name='桥架-1'")).Single();
            Assert.Equal("ppName", comp2.GetUCompPropertyRows().Single().Name);
            Assert.Equal("A03002001", comp2.CompTemplateRow.Code);
            GCLDataSet.PicInfoRow pic2 = ((GCLDataSet.PicInfoRow[])loaded.PicInfo.Select()).Single();
            Assert.Equal("1层", pic2.FloorRow.Name);
            // IDs start at 1 and go on after the loaded ones
            GCLDataSet.FloorRow floor2 = loaded.Floor.NewFloorRow();
            loaded.Floor.Rows.Add(floor2);
            Assert.Equal(new[] { 1, 2 }, new[] { pic2.FloorRow.ID, floor2.ID });
        }

        [Fact]
        public void SavedRowsComeBackThroughTheReportQueries()
        {
            File.WriteAllBytes(Path.Combine(root, "proj", "LANTALIN.mdb"), new byte[0]);
            GCLDataSet ds = new GCLDataSet();
            GCLDataSet.FloorRow floor = (GCLDataSet.FloorRow)ds.Floor.Rows.Add(null, "1层", 3000, 0, 2);
            GCLDataSet.PicInfoRow pic = (GCLDataSet.PicInfoRow)ds.PicInfo.Rows.Add(null, floor.ID, "图形-1", 1);
            GCLDataSet.UBaseDataRow comp = (GCLDataSet.UBaseDataRow)ds.UBaseData.Rows.Add(null, 1, null, "桥架-1", "A03002001");
            GCLDataSet.UCompPrivatePropertyRow pp = (GCLDataSet.UCompPrivatePropertyRow)ds.UCompPrivateProperty.Rows.Add(null, comp.ID, pic.ID);
            foreach (object[] a in new[] { new object[] { "m", 1.5 }, new object[] { "m", 2.0 }, new object[] { null, 4.0 }, new object[] { "", 1.0 }, new object[] { "m", 100.0 } })
                ds.UCompAmount.Rows.Add(null, pp.ID, pic.ID, "DN100", "长度", a[0], null, null, a[1]);
            GCLDataSet.RelateInfoRow bill = (GCLDataSet.RelateInfoRow)ds.RelateInfo.Rows.Add(null, pp.ID, "010101", 1, null, null, 7, null, null, 3.0);
            ds.RelateInfo.Rows.Add(null, pp.ID, "010101", 2, null, bill.ID, 8, null, null, 1.5, null, null, "x'y");
            ds.AcceptChanges();
            ds.UCompAmount.Rows[4].Delete();
            ds.SaveToAccess(Folder);
            ds.SaveToAccess(Folder);

            // Reports.工程量汇总表1, as written there
            string sql = "SELECT Max(UBaseData.Code) as compCode,UCompAmount.Property, UCompAmount.Name, "+
                         "Sum(UCompAmount.Result *  Floor.Numb) AS amount,cstr(iif(isnull(UCompAmount.Unit),'',UCompAmount.Unit)) as unit, "+
                         "Max(UCompAmount.ModalID) as Mod_expID  "+
                         "FROM  UCompAmount, PicInfo, UCompPrivateProperty,UBaseData,Floor  "+
                         "where UCompAmount.PicID=PicInfo.ID  "+
                         "and UCompAmount.PPID=UCompPrivateProperty.ID "+
                         "and UCompPrivateProperty.CompID=UBaseData.ID "+
                         "and PicInfo.FloorId=Floor.ID "+
                         "GROUP BY UCompAmount.Property, UCompAmount.Name,cstr(iif(isnull(UCompAmount.Unit),'',UCompAmount.Unit)) "+
                         "order by  Max(UBaseData.Code),UCompAmount.Property,Max(UCompAmount.ModalID)";
            DataTable sums = ds.GetDataSetBySql(sql, Folder).Tables[0];
            Assert.Equal(2, sums.Rows.Count);
            Assert.Equal(7.0, (double)sums.Select("Unit='m'")[0]["Amount"]);
            Assert.Equal(10.0, (double)sums.Select("Unit=''")[0]["Amount"]);
            // Reports.楼层汇总工程量表按图形1 runs the drawing's ID into the next "and"
            sql = "SELECT Sum(UCompAmount.Result) AS amount FROM UCompAmount,UCompPrivateProperty where UCompAmount.PPID=UCompPrivateProperty.ID and UCompPrivateProperty.PicID=" + pic.ID + "and UCompAmount.PicID=" + pic.ID;
            Assert.Equal(8.5, (double)ds.GetDataSetBySql(sql, Folder).Tables[0].Rows[0]["amount"]);

            // Reports.清单工程量明细表: the child norms of bill 010101
            string cyType = "010101";
            sql = "Select * From (Select tmpRelateInfo.ItemID,tmpRelateInfo.Result,tmpRelateInfo.PPID,tmpRelateInfo.Desc,tmpRelateInfo.Property,-1 as Floor,tmpRelateInfo.Unit,tmpRelateInfo.ModalNo,tmpRelateInfo.picID "+
                         "From RelateInfo,(Select RelateInfo.ModalNo,RelateInfo.ItemID,RelateInfo.Result*Floor.Numb as Result,RelateInfo.PPID,RelateInfo.Desc,RelateInfo.Property,RelateInfo.PID,RelateInfo.Unit,RelateInfo.ModalNo,PicInfo.ID as picID "+
                         "From RelateInfo,UCompPrivateProperty,Floor,PicInfo Where RelateInfo.Type=2 And RelateInfo.PPID=UCompPrivateProperty.ID And UCompPrivateProperty.PicID=PicInfo.ID and PicInfo.FloorId=Floor.ID) as tmpRelateInfo Where RelateInfo.ID=tmpRelateInfo.PID And RelateInfo.ModalNo='" + cyType.Replace("'", "''") + "')  Order By ItemID";
            DataRow child = ds.GetDataSetBySql(sql, Folder).Tables[0].Rows.Cast<DataRow>().Single();
            Assert.Equal(new object[] { pic.ID, 3.0, "x'y" }, new object[] { (int)child["picID"], (double)child["Result"], child["Desc"] });
        }

        [Fact]
        public void NormQueryKeepsOnlyTheGivenDescriptions()
        {
            GCLDataSet.RelateNormDataTable norms = new GCLDataSet.RelateNormDataTable();
            foreach (string desc in new[] { "a'b", "c", "d" })
                norms.Rows.Add(null, null, null, null, null, null, null, desc);
            // Mono has no OleDb, so the constructor's adapters cannot be made; the filter needs none of them.
            DH_Query query = (DH_Query)System.Runtime.Serialization.FormatterServices.GetUninitializedObject(typeof(DH_Query));
            MethodInfo filter = typeof(DH_Query).GetMethod("RelateNormDataTableFilterRefs", BindingFlags.NonPublic | BindingFlags.Instance);

            GCLDataSet.RelateNormDataTable kept = (GCLDataSet.RelateNormDataTable)filter.Invoke(query, new object[] { norms, new[] { "a'b", "c" } });
            Assert.Equal(new[] { "a'b", "c" }, kept.Rows.Cast<GCLDataSet.RelateNormRow>().Select(r => r.Desc));
            Assert.Same(norms, filter.Invoke(query, new object[] { norms, new string[0] }));
        }
    }
}
