using System;
using System.IO;
using System.Linq;
using CFigureBase;
using CGCLDataService;
using MiviTro.Geometry;
using MiviTro.Professional.Control;
using PelteDor.Calculate;
using Xunit;

namespace GCL.Tests
{
    /// <summary>The quantities of a drawing (PelteDor.Calculate.CCalculate) with the component templates the program ships.</summary>
    public class CalculationTests
    {
        private readonly GCLDataSet data = new GCLDataSet();
        private readonly MiviTroBaseControl vdc = new MiviTroBaseControl();

        public CalculationTests()
        {
            string dir = AppDomain.CurrentDomain.BaseDirectory;
            while (!File.Exists(Path.Combine(dir, "007_GCL", "DataSet.xml"))) dir = Path.GetDirectoryName(dir);
            data.ReadXml(Path.Combine(dir, "007_GCL", "DataSet.xml"));
            vdc.EnsureDocument();
        }

        /// <summary>A component of the template with its properties and selected expressions, as the component tree makes it.</summary>
        private int Component(int templateId)
        {
            GCLDataSet.CompTemplateRow t = (GCLDataSet.CompTemplateRow)data.CompTemplate.Select("ID=" + templateId)[0];
            GCLDataSet.UBaseDataRow c = data.UBaseData.NewUBaseDataRow();
            data.UBaseData.Rows.Add(c);
            c.Type = 1; c.RefID = t.ID; c.Name = t.Name; c.Code = t.Code;
            foreach (GCLDataSet.CompPropertyRow p in t.GetCompPropertyRows())
            {
                GCLDataSet.UCompPropertyRow u = data.UCompProperty.NewUCompPropertyRow();
                data.UCompProperty.Rows.Add(u);
                u.CompID = c.ID; u.Name = p.Name; u.Value = p.IsDefaultValueNull() ? "" : p.DefaultValue; u.ModalID = p.ID;
            }
            foreach (GCLDataSet.CompExpressionRow e in t.GetCompExpressionRows())
            {
                GCLDataSet.UCompExpressionRow u = data.UCompExpression.NewUCompExpressionRow();
                data.UCompExpression.Rows.Add(u);
                u.CompID = c.ID; u.Name = e.Name; u.Expression = e.Expression; u.Unit = e.Unit; u.ExpressionVar = e.ExpressionVar; u.ModalID = e.ID; u.Selected = true;
            }
            return c.ID;
        }

        private void Pipe(int compId, double length)
        {
            BaseLine pipe = new BaseLine();
            pipe.SetUnRegisterDocument(vdc.ActiveDocument);
            pipe.InitializeProperties();
            pipe.setDocumentDefaults();
            pipe.VertexList.Add(new Vertex(0, 0, 0));
            pipe.VertexList.Add(new Vertex(length, 0, 0));
            pipe.TypeID = compId.ToString();
            vdc.ActiveDocument.ActionLayout.Entities.AddItem(pipe);
        }

        private GCLDataSet.UCompAmountRow[] Calculate(int compId)
        {
            CCalculate cal = new CCalculate();
            cal.UserData = data;
            cal.PicId = 7;
            cal.Vdbc = vdc;
            cal.CalDrawing();
            return data.UCompAmount.Select("PicID=7").Cast<GCLDataSet.UCompAmountRow>().Where(a => a.UCompPrivatePropertyRow.CompID == compId).ToArray();
        }

        [Fact]
        public void PipesOfOneComponentGiveOneRowOfTheirLength()
        {
            int supply = Component(3);   // 给水管 A01004005, 管道长度 = L (m)
            Pipe(supply, 2500);
            Pipe(supply, 1500);
            GCLDataSet.UCompAmountRow[] rows = Calculate(supply);
            Assert.Equal(new object[] { "管道长度", "m", "2.5+1.5", 4.0 }, new object[] { rows.Single().Name, rows[0].Unit, rows[0].ResultExp, rows[0].Result });
            Assert.Single(Calculate(supply));   // a second run replaces the drawing's rows
        }

        [Fact]
        public void DuctAreaFormulaTakesItsSpecAndLength()
        {
            int duct = Component(18);    // 矩形风管 A03002002 400*300, 风管面积 = (GW+GH)*2*0.001*L (m2)
            Pipe(duct, 5000);
            GCLDataSet.UCompAmountRow row = Calculate(duct).Single();
            Assert.Equal("(300+400)*2*0.001*(5)", row.ResultExp);
            Assert.Equal(7.0, row.Result);
        }
    }
}
