using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using ClosedXML.Excel;
using Xunit;

namespace FlowMaker.Tests
{
    /// <summary>
    /// Drives Form1 as the program does: the picked file is set as btnFile sets it, then the Write
    /// handler runs. All tests sit in one class, so the forms run one at a time.
    /// </summary>
    public class Form1Tests : IDisposable
    {
        private readonly List<string> files = new List<string>();

        public void Dispose()
        {
            foreach (string file in files)
            {
                File.Delete(file);
            }
        }

        /// <summary>
        /// A workbook with General filled in and one TestFlow row per step, columns A onwards.
        /// </summary>
        private string MakeWorkbook(string pro, string standard, string band, string bw, string mod, params object[][] steps)
        {
            string path = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".xlsx");
            files.Add(path);
            using (var book = new XLWorkbook())
            {
                IXLWorksheet general = book.AddWorksheet("General");
                general.Cell(3, "C").Value = pro;
                general.Cell(5, "C").Value = standard;
                general.Cell(6, "C").Value = band;
                general.Cell(7, "C").Value = bw;
                general.Cell(8, "C").Value = mod;

                IXLWorksheet testFlow = book.AddWorksheet("TestFlow");
                testFlow.Cell(1, "A").Value = "Test";
                testFlow.Cell(1, "I").Value = "Result";
                for (int step = 0; step < steps.Length; step++)
                {
                    for (int column = 0; column < steps[step].Length; column++)
                    {
                        testFlow.Cell(step + 2, column + 1).Value = XLCellValue.FromObject(steps[step][column]);
                    }
                }
                book.SaveAs(path);
            }
            return path;
        }

        private static string[] ReadColumnI(string path, int steps)
        {
            using (var book = new XLWorkbook(path))
            {
                IXLWorksheet testFlow = book.Worksheet("TestFlow");
                var column = new string[steps];
                for (int step = 0; step < steps; step++)
                {
                    column[step] = testFlow.Cell(step + 2, "I").GetString();
                }
                return column;
            }
        }

        /// <summary>
        /// Picks path (null: nothing picked), presses Write and returns what the box below shows.
        /// </summary>
        private static string Write(string path)
        {
            using (var form = new Form1())
            {
                if (path != null)
                {
                    typeof(Form1).GetField("xFileName", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(form, path);
                    form.Controls["textBox1"].Text = path;
                }
                typeof(Form1).GetMethod("button1_Click", BindingFlags.NonPublic | BindingFlags.Instance)
                    .Invoke(form, new object[] { form.Controls["button1"], EventArgs.Empty });
                return form.Controls["textBox2"].Text;
            }
        }

        /// <summary>
        /// Like Write, while a timer closes each message box that the Write button shows; returns
        /// how many were shown.
        /// </summary>
        private static int WriteClosingMessages(string path)
        {
            int shown = 0;
            using (var timer = new Timer { Interval = 200 })
            {
                timer.Tick += (sender, e) =>
                {
                    foreach (Form open in Application.OpenForms.Cast<Form>().Where(open => !(open is Form1)).ToArray())
                    {
                        shown++;
                        open.Close();
                    }
                };
                timer.Start();
                Write(path);
            }
            return shown;
        }

        [Fact]
        public void Write_LteWorkbook_FillsColumnIAndListsPositions()
        {
            string path = MakeWorkbook("BS 40W", "LTE", "B28", "10M", "64QAM",
                new object[] { "POWER-KC", "DL", "LV", "HT", "M" },
                new object[] { "ACLR-KC", "DL", "NV", "NT", "M" },
                new object[] { "OOB-KC", "DL", "HV", "WT", "L" },
                new object[] { "TXSPU-KC", "DL", "NV", "NT", "H" });

            string box = Write(path);

            Assert.Equal(new[] {
                "LTE 28!AV26",
                "",
                "LTE 28!AT56,LTE 28!AT68",
                "LTE 28!AU85,LTE 28!AU97,LTE 28!AU109,LTE 28!AU121" }, ReadColumnI(path, 4));
            Assert.Equal("2 LTE 28!AV26\r\n4 LTE 28!AT56,LTE 28!AT68\r\n5 LTE 28!AU85,LTE 28!AU97,LTE 28!AU109,LTE 28!AU121\r\n", box);
        }

        /// <summary>
        /// The subcarrier spacings are typed as numbers, as a user types them, and read as text.
        /// </summary>
        [Fact]
        public void Write_NrWorkbook_FillsColumnIWithScsTypedAsNumbers()
        {
            string path = MakeWorkbook("BS", "NR", "n78", "100M", "64QAM",
                new object[] { "POWER-KC", "DL", "NV", "HT", "M", 30 },
                new object[] { "OOB-KC", "UL", "HV", "NT", "H", 60, null, "CP" });

            Write(path);

            Assert.Equal(new[] {
                "NR n78!AA74",
                "NR n78!AP317,NR n78!AP325,NR n78!AP333,NR n78!AP341" }, ReadColumnI(path, 2));
        }

        /// <summary>
        /// The tab comes from the band (B1), not from the bandwidth (5M).
        /// </summary>
        [Fact]
        public void Write_WcdmaWorkbook_FillsColumnIOnTheBandsTab()
        {
            string path = MakeWorkbook("Repeater", "WCDMA", "B1", "5M", "QPSK",
                new object[] { "ACLR-KC", "DL", "HV", "HT", "H" },
                new object[] { "RXSPU-KC", "DL", "NV", "NT", "L" });

            Write(path);

            Assert.Equal(new[] {
                "WCDMA 1!G50,WCDMA 1!G58",
                "WCDMA 1!H141,WCDMA 1!H153,WCDMA 1!H165" }, ReadColumnI(path, 2));
        }

        /// <summary>
        /// An empty product cell reads as "": the steps are still written.
        /// </summary>
        [Fact]
        public void Write_EmptyProduct_FillsColumnI()
        {
            string path = MakeWorkbook(null, "LTE", "B28", "10M", "64QAM",
                new object[] { "POWER-KC", "DL", "LV", "HT", "M" });

            Assert.Equal("2 LTE 28!AV26\r\n", Write(path));
        }

        /// <summary>
        /// A workbook without TestFlow shows the message once and stops before General is read.
        /// </summary>
        [Fact]
        public void Write_WorkbookWithoutTestFlow_ShowsMessageAndStops()
        {
            string path = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".xlsx");
            files.Add(path);
            using (var book = new XLWorkbook())
            {
                book.AddWorksheet("General");
                book.SaveAs(path);
            }

            Assert.Equal(1, WriteClosingMessages(path));
        }

        [Fact]
        public void Write_BeforeAnyFileIsPicked_DoesNothing()
        {
            Assert.Equal("", Write(null));
        }

        [Fact]
        public void Write_OtherStandard_WritesNothingAndSaves()
        {
            string path = MakeWorkbook("BS", "GSM", "B1", "5M", "QPSK",
                new object[] { "POWER-KC", "DL", "NV", "NT", "M", null, null, null, "keep" });
            DateTime before = new DateTime(2000, 1, 1, 0, 0, 0, DateTimeKind.Utc);
            File.SetLastWriteTimeUtc(path, before);

            Assert.Equal("", Write(path));

            Assert.Equal(new[] { "keep" }, ReadColumnI(path, 1));
            Assert.True(File.GetLastWriteTimeUtc(path) > before);
        }

        /// <summary>
        /// A row helper's -1 or 0 and a multi-cell helper's "" all mean no cell.
        /// </summary>
        [Fact]
        public void Write_StepWithoutCell_LeavesColumnIAsItWas()
        {
            string path = MakeWorkbook("BS", "NR", "n78", "100M", "BPSK",
                new object[] { "ACLR-KC", "UL", "NV", "NT", "M", 30, "FULL", "CP", "keep -1" },
                new object[] { "POWER-KC", "DL", "NV", "NT", "M", 30, null, null, "keep 0" },
                new object[] { "OOB-KC", "UL", "NV", "NT", "M", 30, null, "CP", "keep cells" });

            Assert.Equal("", Write(path));

            Assert.Equal(new[] { "keep -1", "keep 0", "keep cells" }, ReadColumnI(path, 3));
        }

        /// <summary>
        /// LTE B28 DL transmitter spurious has 4 blocks for a base station and 3 for a repeater; UL
        /// out-of-band at 5M has 4, or 3 when the product text holds "23".
        /// </summary>
        [Theory]
        [InlineData("BS 40W", 4, 4)]
        [InlineData("Repeater", 3, 4)]
        [InlineData("Repeater >23dBm", 3, 3)]
        public void Write_ProductSetsSubBlockCounts(string pro, int txSpuCells, int oobCells)
        {
            string path = MakeWorkbook(pro, "LTE", "B28", "5M", "QPSK",
                new object[] { "TXSPU-KC", "DL", "NV", "NT", "L" },
                new object[] { "OOB-KC", "UL", "NV", "NT", "L" });

            Write(path);

            string[] column = ReadColumnI(path, 2);
            Assert.Equal(txSpuCells, column[0].Split(',').Length);
            Assert.Equal(oobCells, column[1].Split(',').Length);
        }
    }
}
