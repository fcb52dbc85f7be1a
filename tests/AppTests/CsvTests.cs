/*
 * Tests Csv saving and loading in a new temp directory per test, which Dispose deletes, since
 * xUnit disposes each test's instance. The tests cover the field format, the round trip and the
 * numbered names used when OverWrite is off.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using Xunit;
using _900VB6LIKEMODULES;

namespace AppTests
{
    public class CsvTests : IDisposable
    {
        readonly string dir = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "csv-" + Guid.NewGuid().ToString("N"))).FullName;

        public void Dispose() { Directory.Delete(dir, true); }

        [Fact]
        public void SaveThenLoad_RoundTripsRows()
        {
            string path = Path.Combine(dir, "data.csv");
            var c = new Csv();
            // Five values give four fields: strings and numbers are quoted, null is written empty,
            // true adds no field of its own, and the following 001 is written as ="001".
            c.Add("配達", 12, null, true, "001");
            c.Add("a,b", "x");
            Assert.True(c.Save(path));
            Assert.Equal("\"配達\",\"12\",,=\"001\"\r\n\"a,b\",\"x\"\r\n", File.ReadAllText(path, Encoding.GetEncoding("Shift_JIS")));
            var r = new Csv();
            Assert.True(r.Load(path));
            // Load turns the empty field into an empty string and ="001" back into 001, and keeps
            // the comma inside "a,b".
            Assert.Equal(new[] { new List<string> { "配達", "12", "", "001" }, new List<string> { "a,b", "x" } }, r.LoadData);
            Assert.False(r.Load(Path.Combine(dir, "none.csv")));
            Assert.Equal(2, r.LoadData.Count);   // a failed load keeps the rows
        }

        [Fact]
        public void Save_WithoutOverWrite_KeepsTheFileAndNumbersTheNewName()
        {
            string path = Path.Combine(dir, "data.csv");
            var c = new Csv();
            c.Add("1");
            // Without OverWrite the first save takes the name as given and each later save the
            // next free number: data(1).csv, then data(2).csv.
            Assert.True(c.Save(path));
            Assert.True(c.Save(path));
            Assert.EndsWith("data(1).csv", c.Path);
            Assert.True(c.Save(path));
            Assert.EndsWith("data(2).csv", c.Path);
            Assert.Equal("\"1\"\r\n", File.ReadAllText(Path.Combine(dir, "data(2).csv")));
            c.Add("2");
            // With OverWrite the save writes the given path itself with both rows, so the
            // directory still holds three files.
            c.OverWrite = true;
            Assert.True(c.Save(path));
            Assert.Equal(path, c.Path);
            Assert.Equal("\"1\"\r\n\"2\"\r\n", File.ReadAllText(path));
            Assert.Equal(3, Directory.GetFiles(dir).Length);
        }
    }
}
