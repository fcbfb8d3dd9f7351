/*
 * Each test wraps a new engine document in the cvdDocument automation layer, makes calls through
 * the wrapper, and then reads the engine objects directly to prove that every call wrote through.
 * The checks cover entity and layer edits, script-style arrays, polyhatch paths, line-type
 * indexing with deleted entries, and read failures. Last come the vdxFcnv DWG and DGN open and
 * save calls, which must each return false and raise one error event. The tests that change a
 * document flag or write a temp file undo that in a finally block.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using IxreNia;
using MiviTro.Professional.vdFigures;
using Xunit;
using EngineDocument = MiviTro.Professional.vdObjects.vdDocument;

namespace GCL.Tests
{
    /// <summary>The automation objects (IxreNia) over an engine document, and the DWG/DGN bridge (vdxFcnv) without its native library.</summary>
    public class AutomationTests
    {
        [Fact]
        public void AutomationCallsChangeTheEngineDocument()
        {
            EngineDocument engine = new EngineDocument();
            // The wrapper and the test share one engine instance, so the asserts below can read
            // engine.Model and engine.Layers to see the wrapper's effects.
            VDrawI5.vdDocument doc = new cvdDocument(engine);
            VDrawI5.vdEntities entities = doc.ActiveLayOut.Entities;
            VDrawI5.vdLine line = entities.AddLine(new double[] { 0, 0, 0 }, new double[] { 100, 50, 0 });
            entities.AddCircle(new double[] { 50, 25, 0 }, 20);
            entities.AddText("IxreNia", new double[] { 0, -10, 0 }, 5);
            // The line is changed after it was added, so entity 0 must be the same engine vdLine:
            // its end becomes 120,60 while its start stays at 0.
            line.EndPoint = new double[] { 120, 60, 0 };
            VDrawI5.vdLayer layer = doc.Layers.Add("Pipes");
            layer.PenColor.ColorIndex = 5;
            line.LayerName = "Pipes";
            // The layer is renamed after the line was put on it, so the line must hold the layer
            // object itself: l.Layer is the same object found under "Ducts".
            layer.LayerName = "Ducts";

            Assert.Equal(3, engine.Model.Entities.Count);
            Assert.Equal(3, entities.Count);
            vdLine l = (vdLine)engine.Model.Entities[0];
            Assert.Equal(120, l.EndPoint.x);
            Assert.Equal(60, l.EndPoint.y);
            Assert.Equal(0, l.StartPoint.x);
            Assert.Equal("Ducts", l.Layer.Name);
            Assert.Same(l.Layer, engine.Layers.FindName("Ducts"));
            // ColorIndex 5 set through the wrapper reads back as 4 on the engine layer, which pins
            // down a shift of one between the two numberings.
            Assert.Equal(4, l.Layer.PenColor.ColorIndex);
            Assert.Equal(20, ((vdCircle)engine.Model.Entities[1]).Radius);
            Assert.Equal("IxreNia", ((vdText)engine.Model.Entities[2]).TextString);
            // Assert.Throws needs the exact exception type, so an unknown layer name must raise
            // vdGeneralException, while renaming a layer to "0" must raise a plain Exception.
            Assert.Throws<MiviTro.Professional.Exceptions.vdGeneralException>(() => line.LayerName = "NoSuchLayer");
            Assert.Throws<Exception>(() => layer.LayerName = "0");

            // A one-based script array is read from its lower bound.
            Array start = Array.CreateInstance(typeof(double), new[] { 3 }, new[] { 1 });
            start.SetValue(7.0, 1);
            start.SetValue(8.0, 2);
            start.SetValue(0.0, 3);
            entities.AddLine(start, new double[] { 10, 10, 0 });
            Assert.Equal(7, ((vdLine)engine.Model.Entities[3]).StartPoint.x);
            Assert.Equal(8, ((vdLine)engine.Model.Entities[3]).StartPoint.y);
            // A radius given as text is read as a number.
            Assert.True(new cvdCommand(engine.CommandAction).CmdCircle(new double[] { 0, 0, 0 }, "2.5"));
            // Index 4 follows the line, circle, text and second line added earlier.
            Assert.Equal(2.5, ((vdCircle)engine.Model.Entities[4]).Radius);
            // An arrow block name the document lacks reads back empty.
            VDrawI5.vdDimstyle style = doc.DimStyles.Add("Pipes");
            style.ArrowName = "NoSuchBlock";
            Assert.Equal("", style.ArrowName);
        }

        [Fact]
        public void PolyhatchLoopModesMatchCombineList()
        {
            EngineDocument engine = new EngineDocument();
            VDrawI5.vdPolyhatch hatch = (VDrawI5.vdPolyhatch)new cvdDocument(engine).CreateInstance(VDrawI5.VdConstObjectType.VD_POLYHATCH);
            hatch.AddPolyPath(1, new double[] { 0, 0, 0, 10, 0, 0, 10, 10, 0 });
            hatch.AddPolyPath(16, new double[] { 2, 2, 0, 4, 2, 0, 4, 4, 0 });
            // CombineList must give back the flag of each AddPolyPath call in the order they were
            // added: 1, then 16.
            Assert.Equal(new[] { 1, 16 }, ((Array)hatch.CombineList).Cast<int>().ToArray());
        }

        [Fact]
        public void LineTypeIndexSkipsDeletedEntriesWhenTheyAreIgnored()
        {
            EngineDocument engine = new EngineDocument();
            VDrawI5.vdDocument doc = new cvdDocument(engine);
            // With the first line type deleted and deleted entries ignored, the wrapper's
            // numbering skips that entry. dash.Index must come from the same numbering, so that
            // indexing with it returns DPIDash again.
            engine.LineTypes[0].Deleted = true;
            doc.IgnoreDeleted = true;
            try
            {
                VDrawI5.vdLineType dash = doc.LineTypes.FindName("DPIDash");
                Assert.Equal("DPIDash", doc.LineTypes[dash.Index].Name);
            }
            finally
            {
                doc.IgnoreDeleted = false;
            }
        }

        [Fact]
        public void CreateFromMemoryPassesOnAVdfReadFailure()
        {
            VDrawI5.vdDocument doc = new cvdDocument(new EngineDocument());
            // The VDF header (5, 1) with nothing after it.
            Assert.Throws<EndOfStreamException>(() => doc.CreateFromMemory(new byte[] { 5, 0, 0, 0, 1, 0, 0, 0 }, 8));
        }

        /// <summary>
        /// OpenDgn and SaveDgn take a progress callback of this shape; the test passes one that
        /// does nothing.
        /// </summary>
        private delegate void Percent(int value);

        [Fact]
        public void DwgAndDgnWithoutTheNativeConverterFail()
        {
            string file = Path.Combine(Path.GetTempPath(), "automation_" + Guid.NewGuid().ToString("N") + ".dwg");
            File.WriteAllBytes(file, new byte[] { (byte)'A', (byte)'C', (byte)'1', (byte)'0', (byte)'1', (byte)'5', 0, 0 });
            try
            {
                EngineDocument doc = new EngineDocument();
                List<string> errors = new List<string>();
                // Each failing call must raise GenericError exactly once, so the list collects
                // four messages in call order.
                doc.GenericError += (sender, member, message) => errors.Add(message);
                Percent percent = v => { };
                Assert.False(vdxFcnv.ConversionUtilities.OpenDwg(doc, file));
                Assert.False(vdxFcnv.ConversionUtilities.SaveDwg(doc, file));
                Assert.False(vdxFcnv.ConversionUtilities.OpenDgn(doc, Path.ChangeExtension(file, ".dgn"), percent));
                Assert.False(vdxFcnv.ConversionUtilities.SaveDgn(doc, Path.ChangeExtension(file, ".dgn"), percent));
                Assert.Equal(new[] { "Missing Libraries", "Missing Libraries", "Missing Libraries", "Missing Libraries" }, errors);
            }
            finally
            {
                File.Delete(file);
            }
        }
    }
}
