using System;
using System.Linq;
using CadApiHelper.Dictionary;
using CadApiHelper.Entities;
using CadApiHelper.Geometry;
using Xunit;
using ZwSoft.ZwCAD.DatabaseServices;
using static CadApiHelper.Tests.Drawing;

namespace CadApiHelper.Tests
{
    /// <summary>
    /// J16: data stored in the drawing, as Xrecords of a named dictionary and as objects saved with
    /// BinaryFormatter in an Xrecord or in an entity's xdata.
    /// </summary>
    public class DrawingDataTests
    {
        [Serializable]
        public class Trecho
        {
            public string Nome;
            public double[] Vazoes;
            public object Extra;
        }

        [Fact]
        public void XrecordsAreAddedReadListedAndDeleted()
        {
            New("J16.dwg");
            var dictionary = new ChDictionary("WELRAVO");
            Assert.True(dictionary.AddXrecord("a", new ResultBuffer(new TypedValue(1000, "um"))));
            Assert.True(dictionary.AddXrecord("b", new ResultBuffer(new TypedValue(1000, "dois"))));
            Assert.True(dictionary.AddXrecord("a", new ResultBuffer(new TypedValue(1000, "tres"))));
            Assert.False(dictionary.AddXrecord("c", null));
            Assert.Equal(new[] { "a", "b" }, dictionary.GetAllXRecKeys());
            Assert.Equal("tres", dictionary.GetXRecord("a").AsArray()[0].Value);
            Assert.Null(dictionary.GetXRecord("z"));
            // The same name opens the same dictionary.
            Assert.Equal(new[] { "tres", "dois" }, new ChDictionary("WELRAVO").GetAllXRecords().Select(rb => rb.AsArray()[0].Value));

            Assert.True(dictionary.DelXRecord("a"));
            Assert.False(dictionary.DelXRecord("a"));
            Assert.Equal(new[] { "b" }, dictionary.GetAllXRecKeys());
            dictionary.DelAllXRecords();
            Assert.Empty(dictionary.GetAllXRecKeys());
        }

        [Fact]
        public void AnObjectIsSavedInAnXrecordAndInXdataAndReadBack()
        {
            New("J16b.dwg");
            var serializer = new ZenviVanSerializable<Trecho>();
            var trecho = new Trecho { Nome = "AF-1", Vazoes = Enumerable.Range(0, 50).Select(i => i * 0.1).ToArray() };
            Assert.True(serializer.AddToDictionary("WELRAVO", "trecho", trecho));
            var read = serializer.GetInstanceFromDictionary("WELRAVO", "trecho");
            Assert.Equal(trecho.Nome, read.Nome);
            Assert.Equal(trecho.Vazoes, read.Vazoes);
            Assert.Null(serializer.GetInstanceFromDictionary("WELRAVO", "nada"));
            // A record that holds a type other than Trecho's own, its arrays and collections is not read.
            Assert.True(serializer.AddToDictionary("WELRAVO", "outro", new Trecho { Nome = "AF-3", Extra = new System.Text.StringBuilder("x") }));
            Assert.Null(serializer.GetInstanceFromDictionary("WELRAVO", "outro"));
            Assert.True(serializer.AddRangeToDictionary(new ChDictionary("LISTA"), new[] { trecho, new Trecho { Nome = "AF-2" } }.ToList()));
            // A dictionary opened from a null id cannot be written to: neither store reports success.
            var none = new ChDictionary(ObjectId.Null);
            Assert.Equal((false, false), (serializer.AddToDictionary(none, "trecho", trecho), serializer.AddRangeToDictionary(none, new[] { trecho }.ToList())));
            Assert.Equal(new[] { "AF-1", "AF-2" }, serializer.GetListInstanceFromDictionary("LISTA").Select(t => t.Nome));
            // An arc and a circle read back still valid.
            var segments = new ZenviVanSerializable<IChSegment>();
            segments.AddRangeToDictionary(new ChDictionary("SEGMENTOS"), new IChSegment[] { ChArc.Create(P(1, 0), P(0, 1), P(-1, 0)), ChCircle.Create(P(0, 0), 2) }.ToList());
            Assert.Equal(new[] { true, true }, segments.GetListInstanceFromDictionary("SEGMENTOS").Select(s => s.IsValid));

            // Saved as 127-byte binary chunks after the application's name.
            var line = ChCreateEntities.CreateLine(P(0, 0), P(1, 0));
            Assert.True(serializer.SetToXData("WELRAVO", line, trecho));
            var chunks = ChEntity.GetXdata(line).AsArray();
            Assert.Equal("WELRAVO", chunks[0].Value);
            Assert.All(chunks.Skip(1), v => Assert.InRange(((byte[])v.Value).Length, 1, 127));
            Assert.Equal(trecho.Vazoes, serializer.GetInstanceFromXData("WELRAVO", line).Vazoes);
            Assert.Null(serializer.GetInstanceFromXData("OUTRA", line));
        }
    }
}
