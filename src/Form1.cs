using System;
using System.Windows.Forms;
using System.Runtime.InteropServices;

using Excel = Microsoft.Office.Interop.Excel;
using System.Linq;

namespace FlowMaker
{
    public partial class Form1 : Form
    {
        /// <summary>
        /// Path of the workbook picked in btnFile_Click; button1_Click returns at once while it is
        /// null or empty.
        /// </summary>
        string xFileName;
        /// <summary>
        /// Kind of device under test, chosen from the product text. BASE_STATION is 0 and REPEATER
        /// is 1, so a field never assigned reads as BASE_STATION.
        /// </summary>
        private enum DUT_TYPE : int {
            BASE_STATION = 0,
            REPEATER
        }

        /// <summary>
        /// Set in button1_Click before any writer runs. GetLteTxSpuPos reads this field directly,
        /// while the WCDMA helpers receive it as a parameter. If the product text contains neither
        /// "BS" nor "Repeater", the value from the previous click stays in place, or BASE_STATION
        /// on the first click.
        /// </summary>
        private DUT_TYPE dutType;

        public Form1()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Turns a 1-based column number into Excel letters, building the name from its last letter
        /// forward. Each pass takes (n - 1) % 26 as the offset from 'A' and divides the rest by 26.
        /// So 28 gives offset 1 ('B'), then n becomes 1 and gives 'A', for "AB". A number of 0 or
        /// less skips the loop and gives "".
        /// </summary>
        string GetExcelColumnName(int columnNumber)
        {
            string columnName = "";

            while (columnNumber > 0)
            {
                // Subtracting 1 first makes 26 map to offset 25 ('Z'). The next division then
                // gives 0, which ends the loop instead of adding another letter.
                int mod = (columnNumber - 1) % 26;
                columnName = Convert.ToChar(65 + mod).ToString() + columnName;
                columnNumber = (columnNumber - mod) / 26;
            }

            return columnName;
        }

        /// <summary>
        /// Inverse of GetExcelColumnName for one- and two-letter names only: "H" gives 8 and "AB"
        /// gives 1 * 26 + 2 = 28. Null gives -1. An empty or longer name also gives -1, after a
        /// message is written to the console. Characters are not checked to be letters, so other
        /// characters give their offset from 'A' as it stands.
        /// </summary>
        public static int TranslateColumnNameToIndex(string columnName)
        {
            if (columnName == null)
            {
                return -1;
            }

            //Make the column name upper case, just in case the name would be in lower case
            columnName = columnName.ToUpper().Trim();

            int colIndex = -1;

            switch (columnName.Length)
            {
                case 1:
                    {
                        colIndex = columnName.ElementAt(0) - 'A' + 1;
                    }
                    break;
                case 2:
                    {
                        colIndex = (columnName.ElementAt(0) - 'A' + 1) * 26 + (columnName.ElementAt(1) - 'A' + 1);
                    }
                    break;
                default:
                    {
                        Console.WriteLine(columnName + " error !!");
                    }
                    break;
            }

            return colIndex;
        }

        /// <summary>
        /// Builds a tab name from the standard and the band number: "LTE" and "B3" give "LTE 3".
        /// Replace removes every "B" in band, not only a leading one.
        /// </summary>
        private string GetLTESheetName(string standard, string band) {
            string band_number = band.Replace("B", "");

            return standard + " " + band_number;
        }

        /// <summary>
        /// Column of a result on an LTE tab. Starting at H (8), each bandwidth owns a block 26
        /// columns wide (5M, 10M, 15M, 20M are blocks 0 to 3). QAM modulations sit 13 columns into
        /// the block, and HV and LV are one column left and right of NV. For 10M, 16QAM and LV: 8 +
        /// 26 + 13 + 1 = 48, which is "AV".
        /// </summary>
        private string GetLTEColumnPos(string volt, string bw, string mod) {
            string column = "H";////NV

            int basew = 0;
            int block_width = 26;

            int offsetIndex = -1;
            switch (bw) {
                case "5M":
                    offsetIndex = 0;
                    break;
                case "10M":
                    offsetIndex = 1;
                    break;
                case "15M":
                    offsetIndex = 2;
                    break;
                case "20M":
                    offsetIndex = 3;
                    break;
                // An unlisted bandwidth has no block, so the method returns "" before the
                // modulation and voltage are looked at.
                default:
                    return "";
            }

            // PSK is tested first, so text holding both "PSK" and "QAM" takes offset 0. Text
            // holding neither also stays at offset 0.
            if (mod.IndexOf("PSK")>=0) {
                basew = 0;
            } else if (mod.IndexOf("QAM") >=0) {
                basew = basew + 13;
            } else ;

            int increment = 0;
            switch (volt) {
                case "NV":
                    increment = 0;
                    break;
                case "HV":
                    increment = -1;
                    break;
                case "LV":
                    increment = 1;
                    break;
                // An unlisted voltage keeps increment 0 and lands in the NV column.
                default:
                    break;
            }

            int index = TranslateColumnNameToIndex(column) + block_width * offsetIndex + basew + increment;
            return GetExcelColumnName(index);
        }

        /// <summary>
        /// Row of a single-cell LTE result. Rows start at 9, with POWER at +12, OBW at +24 and ACLR
        /// at +36; any other test id stays at 9. Frequency ranges are 4 rows apart, and NT, HT, LT,
        /// WT take rows 0 to 3 inside each range. So POWER, H, LT gives 9 + 12 + 8 + 2 = 31. A
        /// result of -1 means the step has no cell.
        /// </summary>
        private int GetLteRowPos(string testId, string freqRange, string temp, string band, string bw) {
            int row = 9;
            int basew = 0;
            int baseh = 0;
            // The words are tested in this order, so an id containing more than one of them takes
            // the first match.
            if (testId.IndexOf("POWER")>=0) {
                row = row+ 12;
            } else if (testId.IndexOf("OBW") >= 0) {
                row = row + 24;
            } else if (testId.IndexOf("ACLR")>= 0) {
                row = row + 36;
            }

            //LTE ACLR的高中低频点顺序和Power、OBW不同
            if (testId.IndexOf("ACLR") >=0) {
                // ACLR has only two range blocks, 4 rows apart. B8 at 10M uses L and M, every
                // other band and bandwidth uses L and H, and the remaining range gives -1. ACLR,
                // B3, H, WT gives 9 + 36 + 4 + 3 = 52.
                if (band == "B8" && bw == "10M") {
                    switch (freqRange) {
                        case "L":
                            baseh = 0;
                            break;
                        case "M":
                            baseh = baseh + 4;
                            break;
                        default:
                            return -1;
                    }
                } else {
                    switch (freqRange) {
                        case "L":
                            baseh = 0;
                            break;
                        case "H":
                            baseh = baseh + 4;
                            break;
                        default:
                            return -1;
                    }
                }
            } else {
                // A range other than L, M or H adds nothing, like L.
                if (freqRange.Equals("L")) {
                    baseh = 0;
                } else if (freqRange.Equals("M")) {
                    baseh = baseh + 4;
                } else if (freqRange.Equals("H")) {
                    baseh = baseh + 8;
                }
            }

            switch (temp) {
                case "NT":
                    basew = 0;
                    break;
                case "HT":
                    basew = basew + 1;
                    break;
                case "LT":
                    basew = basew + 2;
                    break;
                case "WT":
                    basew = basew + 3;
                    break;
                // An unlisted temperature falls back to the NT row.
                default:
                    break;
            }

            return row + baseh + basew;
        }

        /// <summary>
        /// Comma-separated references for an LTE OOB step, in the same column as the single
        /// results. The first block starts at row 53 and further blocks follow every 12 rows, each
        /// shifted by range and temperature. UL steps take 4 blocks, or 3 when bw is 5M and
        /// bAbove23 is set; every other direction takes 2. For UL, 10M, M, HT in band B3, the rows
        /// are 58, 70, 82 and 94 on tab "LTE 3".
        /// </summary>
        private string GetLteOobPos(string standard, string direction, string volt, string temp, string bw, string mod, string band, string freqRange, bool bAbove23) {
            int row = 52 + 1;
            int base_height = 12;

            int basew = 0;
            int baseh = 0;

            string sheet_name = GetLTESheetName(standard, band);
            string column = GetLTEColumnPos(volt, bw, mod);

            switch (freqRange) {
                case "L":
                    baseh = 0;
                    break;
                case "M":
                    baseh = baseh + 4;
                    break;
                case "H":
                    baseh = baseh + 8;
                    break;
            }

            switch (temp) {
                case "NT":
                    basew = 0;
                    break;
                case "HT":
                    basew = basew + 1;
                    break;
                case "LT":
                    basew = basew + 2;
                    break;
                case "WT":
                    basew = basew + 3;
                    break;
                default:
                    break;
            }

            string otherCells = "";
            if (direction == "UL") {
                int count = 4;
                // Both operands are plain bools, so & acts as a logical AND here.
                if (bw == "5M" & bAbove23) {
                    count = 3;
                }
                for (int subblockIndex = 0; subblockIndex < count; subblockIndex++) {
                    int row_pos = row + subblockIndex * base_height + baseh + basew;
                    otherCells += (sheet_name + "!" + column + Convert.ToString(row_pos) + ",");
                }
            } else {
                for (int subblockIndex = 0; subblockIndex < 2; subblockIndex++) {
                    int row_pos = row + subblockIndex * base_height + baseh + basew;
                    otherCells += (sheet_name + "!" + column + Convert.ToString(row_pos) + ",");
                }
            }

            // Each pass appends a comma after its reference, so only the trailing one is trimmed.
            otherCells = otherCells.TrimEnd(new char[] { ',' });
            return otherCells;
        }

        /// <summary>
        /// LTE transmitter spurious references, in blocks 12 rows apart with range and temperature
        /// offsets. The start row is 77 for DL and 101 for any other direction. For UL, the block
        /// count is 2 for B1, B3 and B7 and 5 for B5, B8 and B28. For any other direction, it is 2
        /// for B1 and B3, 3 for B7, 5 or 4 for B5 and B8, and 4 or 3 for B28 (base station first).
        /// Unlisted bands take 2. DL, B7, L, NT gives rows 77, 89 and 101.
        /// </summary>
        private string GetLteTxSpuPos(string standard, string direction, string volt, string temp, string bw, string mod, string band, string freqRange) {
            int base_height = 12;

            int basew = 0; int  baseh = 0;
            int row = 101;

            if (direction == "DL") {
                row = 77;
            }

            string sheet_name = GetLTESheetName(standard, band);
            string column = GetLTEColumnPos(volt, bw, mod);

            switch (freqRange) {
                case "L":
                    baseh = 0;
                    break;
                case "M":
                    baseh = baseh + 4;
                    break;
                case "H":
                    baseh = baseh + 8;
                    break;
            }

            switch (temp) {
                case "NT":
                    basew = 0;
                    break;
                case "HT":
                    basew = basew + 1;
                    break;
                case "LT":
                    basew = basew + 2;
                    break;
                case "WT":
                    basew = basew + 3;
                    break;
                default:
                    break;
            }

            string otherCells = "";

            int count = 2;
            if (direction == "UL") {
                switch (band) {
                    case "B1":
                    case "B3":
                    case "B7":
                        count = 2;
                        break;
                    case "B5":
                    case "B8":
                    case "B28":
                        count = 5;
                        break;
                }
            }
            else {
                switch (band) {
                    case "B1":
                    case "B3":
                        count = 2;
                        break;
                    case "B5":
                    case "B8":
                        // This reads the dutType field, so the count depends on button1_Click
                        // having set it for the current workbook.
                        if (dutType == DUT_TYPE.BASE_STATION) {
                            count = 5;
                        }
                        else {
                            count = 4;
                        }
                        break;
                    case "B7":
                        count = 3;
                        break;
                    case "B28":
                        if (dutType == DUT_TYPE.BASE_STATION) {
                            count = 4;
                        }
                        else {
                            count = 3;
                        }
                        break;
                }
            }

            for (int subblockIndex = 0; subblockIndex < count; subblockIndex++) {
                int row_pos = row + subblockIndex * base_height + baseh + basew;
                otherCells += (sheet_name + "!" + column + Convert.ToString(row_pos) + ",");
            }

            otherCells = otherCells.TrimEnd(new char[] { ',' });
            return otherCells;
        }
        /// <summary>
        /// LTE receiver spurious references: always two blocks 12 rows apart. The start row depends
        /// only on band: 137 for B5 and B8, 113 for B7, 125 for B28, and 101 for every other band.
        /// B7, M, HT gives rows 118 and 130.
        /// </summary>
        private string GetLteRxSpuPos(string standard, string volt, string temp, string bw, string mod, string band, string freqRange) {
            int base_height = 12;

            int basew = 0; int baseh = 0;
            int row = 101;

            if (band == "B5" || band == "B8") {
                row = 137;
            } else if (band == "B7") {
                row = 113;
            } else if (band == "B28") {
                row = 125;
            }

            string sheet_name = GetLTESheetName(standard, band);
            string column = GetLTEColumnPos(volt, bw, mod);

            switch (freqRange) {
                case "L":
                    baseh = 0;
                    break;
                case "M":
                    baseh = baseh + 4;
                    break;
                case "H":
                    baseh = baseh + 8;
                    break;
            }

            switch (temp) {
                case "NT":
                    basew = 0;
                    break;
                case "HT":
                    basew = basew + 1;
                    break;
                case "LT":
                    basew = basew + 2;
                    break;
                case "WT":
                    basew = basew + 3;
                    break;
                default:
                    break;
            }

            string otherCells = "";

            //Rx的UL和DL只有最开头的row 1差距
            int count = 2;
            for (int subblockIndex = 0; subblockIndex < count; subblockIndex++) {
                int row_pos = row + subblockIndex * base_height + baseh + basew;
                otherCells += (sheet_name + "!" + column + Convert.ToString(row_pos) + ",");
            }

            otherCells = otherCells.TrimEnd(new char[] { ',' });
            return otherCells;
        }

        /// <summary>
        /// Same naming rule as GetLTESheetName: "WCDMA" and "B1" give "WCDMA 1".
        /// </summary>
        private string GetWcdmaSheetName(string standard, string band) {
            string band_number = band.Replace("B", "");

            return standard + " " + band_number;
        }
        /// <summary>
        /// WCDMA receiver spurious references; the dutType parameter hides the field of the same
        /// name. The start row for a base station is 157 for B1 and 193 for other bands; for a
        /// repeater it is 141 and 177. B1 takes 3 blocks 12 rows apart, other bands 4. Repeater,
        /// B1, H, NT gives rows 149, 161 and 173.
        /// </summary>
        private string GetWcdmaRxSpuPos(string standard, DUT_TYPE dutType, string volt, string temp, string mod, string band, string freqRange)
        {
            int base_height = 12;

            int basew = 0; int  baseh = 0;
            int row = 0;
            if (dutType == DUT_TYPE.BASE_STATION) {
                if (band == "B1") {
                    row = 157;
                }
                else {
                    row = 193;
                }
            } else {
                if (band == "B1") {
                    row = 141;
                }
                else {
                    row = 177;
                }
            }

            string sheet_name = GetWcdmaSheetName(standard, band);
            string column = GetWcdmaColumnPos(volt, mod);

            switch (freqRange)  {
                case "L":
                    baseh = 0;
                    break;
                case "M":
                    baseh = baseh + 4;
                    break;
                case "H":
                    baseh = baseh + 8;
                    break;
            }

            switch (temp) {
                case "NT":
                    basew = 0;
                    break;
                case "HT":
                    basew = basew + 1;
                    break;
                case "LT":
                    basew = basew + 2;
                    break;
                case "WT":
                    basew = basew + 3;
                    break;
                default:
                    break;
            }

            string otherCells = "";

            //Rx的UL和DL只有最开头的row 1差距
            int count = 4;
            if(band == "B1")  {
                count = 3;
            }
            for (int subblockIndex = 0; subblockIndex < count; subblockIndex++) {
                int row_pos = row + subblockIndex * base_height + baseh + basew;
                otherCells += (sheet_name + "!" + column + Convert.ToString(row_pos) + ",");
            }

            otherCells = otherCells.TrimEnd(new char[] { ',' });
            return otherCells;
        }

        /// <summary>
        /// WCDMA transmitter spurious references: 7 blocks 12 rows apart, or 4 for B1. They start
        /// at row 109 for a base station and 93 for a repeater. Base station, B1, L, LT gives rows
        /// 111, 123, 135 and 147.
        /// </summary>
        private string GetWcdmaTxSpuPos(string standard, DUT_TYPE dutType, string volt, string temp, string mod, string band, string freqRange) {
            int base_height = 12;

            int basew = 0; int baseh = 0;
            int row = 93;

            if (dutType == DUT_TYPE.BASE_STATION) {
                row = 109;
            }

            string sheet_name = GetWcdmaSheetName(standard, band);
            string column = GetWcdmaColumnPos(volt, mod);

            switch (freqRange) {
                case "L":
                    baseh = 0;
                    break;
                case "M":
                    baseh = baseh + 4;
                    break;
                case "H":
                    baseh = baseh + 8;
                    break;
            }

            switch (temp) {
                case "NT":
                    basew = 0;
                    break;
                case "HT":
                    basew = basew + 1;
                    break;
                case "LT":
                    basew = basew + 2;
                    break;
                case "WT":
                    basew = basew + 3;
                    break;
                default:
                    break;
            }

            string otherCells = "";

            int count = 7;
            if (band == "B1") {
                count = 4;
            }
            for (int subblockIndex = 0; subblockIndex < count; subblockIndex++) {
                int row_pos = row + subblockIndex * base_height + baseh + basew;
                otherCells += (sheet_name + "!" + column + Convert.ToString(row_pos) + ",");
            }

            otherCells = otherCells.TrimEnd(new char[] { ',' });
            return otherCells;
        }
        /// <summary>
        /// WCDMA OOB references: four blocks 12 rows apart, starting at row 61, or 45 for a
        /// repeater. Base station, M, HT gives rows 66, 78, 90 and 102.
        /// </summary>
        private string GetWcdmaOobPos(string standard, DUT_TYPE dutType, string volt, string temp, string mod, string band, string freqRange)
        {
            int row = 61;
            int base_height = 12;

            int basew = 0; int baseh = 0;

            if (dutType == DUT_TYPE.REPEATER) {
                row = 45;
            }

            string sheet_name = GetWcdmaSheetName(standard, band);
            string column = GetWcdmaColumnPos(volt, mod);

            switch (freqRange) {
                case "L":
                    baseh = 0;
                    break;
                case "M":
                    baseh = baseh + 4;
                    break;
                case "H":
                    baseh = baseh + 8;
                    break;
            }

            switch (temp) {
                case "NT":
                    basew = 0;
                    break;
                case "HT":
                    basew = basew + 1;
                    break;
                case "LT":
                    basew = basew + 2;
                    break;
                case "WT":
                    basew = basew + 3;
                    break;
                default:
                    break;
            }

            string otherCells = "";

            for (int subblockIndex = 0; subblockIndex < 4; subblockIndex++) {
                int row_pos = row + subblockIndex * base_height + baseh + basew;
                otherCells += (sheet_name + "!" + column + Convert.ToString(row_pos) + ",");
            }

            otherCells = otherCells.TrimEnd(new char[] { ',' });
            return otherCells;
        }

        /// <summary>
        /// WCDMA ACLR references: two blocks 8 rows apart from row 45. Only L and H have cells; M
        /// gives "" so nothing is written. H, WT gives rows 52 and 60. An unlisted range keeps L's
        /// offset.
        /// </summary>
        private string GetWcdmaAclrPos(string standard, string volt, string temp, string mod, string band, string freqRange) {
            int row = 45;
            int base_height = 8;

            int basew = 0; int baseh = 0;
            string sheet_name = GetWcdmaSheetName(standard, band);
            string column = GetWcdmaColumnPos(volt, mod);

            switch (freqRange) {
                case "L":
                    baseh = 0;
                    break;
                case "M":
                    return "";
                case "H":
                    baseh = baseh + 4;
                    break;
            }

            switch (temp) {
                case "NT":
                    basew = 0;
                    break;
                case "HT":
                    basew = basew + 1;
                    break;
                case "LT":
                    basew = basew + 2;
                    break;
                case "WT":
                    basew = basew + 3;
                    break;
                default:
                    break;
            }

            string otherCells = "";

            for (int subblockIndex = 0; subblockIndex < 2; subblockIndex++) {
                int row_pos = row + subblockIndex * base_height + baseh + basew;
                otherCells += (sheet_name + "!" + column + Convert.ToString(row_pos) + ",");
            }

            otherCells = otherCells.TrimEnd(new char[] { ',' });
            return otherCells;
        }

        /// <summary>
        /// Row of a single-cell WCDMA result: 9, plus 12 for POWER or 24 for OBW, plus the range
        /// and temperature offsets. The result is never below 9, so GetCellPos always gives a cell.
        /// OBW, M, HT gives 9 + 24 + 4 + 1 = 38.
        /// </summary>
        private int GetWcdmaRowPos(string testId, string freqRange, string temp)
        {
            int wl_offset = 9;
            int baseh = 0;
            int basew = 0;
            if (testId.IndexOf("POWER")>=0) {
                wl_offset = wl_offset+ 12;
            } else if (testId.IndexOf("OBW")>=0) {
                wl_offset = wl_offset + 24;
            }
            if (freqRange.Equals("L")) {
                baseh = 0;
            } else if (freqRange.Equals("M")) {
                baseh = baseh + 4;
            } else if (freqRange.Equals("H")) {
                baseh = baseh + 8;
            }

            switch (temp) {
                case "NT":
                    basew = 0;
                    break;
                case "HT":
                    basew = basew + 1;
                    break;
                case "LT":
                    basew = basew + 2;
                    break;
                case "WT":
                    basew = basew + 3;
                    break;
                default:
                    break;
            }

            return wl_offset + baseh + basew;
        }

        /// <summary>
        /// Column of a WCDMA result: like the LTE rule but without a bandwidth block. Start at H
        /// (8), add 13 for QAM, then -1 for HV or +1 for LV. QAM with HV gives 8 + 13 - 1 = 20,
        /// which is "T".
        /// </summary>
        private string GetWcdmaColumnPos(string volt, string mod)
        {
            string column = "H";////NV
            int basew = 0;
            if (mod.IndexOf("PSK")>=0) {
                basew = 0;
            } else if (mod.IndexOf("QAM")>=0) {
                basew = basew + 13;
            } else ;

            int increment = 0;

            switch (volt) {
                case "NV":
                    increment = 0;
                    break;
                case "HV":
                    increment = -1;
                    break;
                case "LV":
                    increment = 1;
                    break;
                default:
                    break;
            }

            int index = TranslateColumnNameToIndex(column) + basew + increment;
            return GetExcelColumnName(index);
        }

        /// <summary>
        /// Runs the whole write for the chosen file in a visible Excel instance. It reads cells C3,
        /// C5, C6, C7 and C8 of General into pro, standard, band, bw and mod, then dispatches on
        /// the standard. Any standard other than the three listed writes nothing, but the workbook
        /// is still closed and saved.
        /// </summary>
        private void button1_Click(object sender, EventArgs e)
        {
            Excel.Application xlApp  = null;
            Excel.Workbook xlWorkbook = null;
            Excel._Worksheet GeneralWorksheet = null;
            Excel._Worksheet TestFlowWorksheet = null;

            if (string.IsNullOrEmpty(xFileName)) {
                return;
            }

            try {
                xlApp = new Excel.Application();
                xlApp.Visible = true;
                xlWorkbook = xlApp.Workbooks.Open(xFileName,
                                       Type.Missing, false, Type.Missing,Type.Missing,
                                       Type.Missing, Type.Missing, Type.Missing,
                                       Type.Missing, Type.Missing, Type.Missing, Type.Missing,
                                       Type.Missing, Type.Missing, Type.Missing);

                // Sheets are looked up by name; a workbook without either tab throws here, and the
                // exception lands in the catch.
                GeneralWorksheet = (Excel._Worksheet)xlWorkbook.Sheets["General"];
                TestFlowWorksheet = (Excel._Worksheet)xlWorkbook.Sheets["TestFlow"];

                // Value is dynamic, and an empty cell gives null; each cell is read as text, so an
                // empty cell gives "" for the IndexOf calls below.
                Excel.Range range = GeneralWorksheet.Cells[3, "C"];
                string pro = Convert.ToString((object)range.Value);

                Excel.Range range2 = GeneralWorksheet.Cells[5, "C"];
                string standard = Convert.ToString((object)range2.Value);

                Excel.Range range3 = GeneralWorksheet.Cells[6, "C"];
                string band = Convert.ToString((object)range3.Value);

                Excel.Range range4 = GeneralWorksheet.Cells[7, "C"];
                string bw = Convert.ToString((object)range4.Value);

                Excel.Range range5 = GeneralWorksheet.Cells[8, "C"];
                string mod = Convert.ToString((object)range5.Value);

                // "BS" is tested before "Repeater", so text containing both selects BASE_STATION.
                if (pro.IndexOf("BS") >= 0) {
                    dutType = DUT_TYPE.BASE_STATION;
                } else if (pro.IndexOf("Repeater") >= 0) {
                    dutType = DUT_TYPE.REPEATER;
                }

                // The comparisons are exact and case-sensitive. The NR writer builds its tab from
                // "NR" itself, and the WCDMA writer takes no bandwidth.
                if (standard == "LTE") {
                    WriteLTEResultPos(TestFlowWorksheet, pro, standard, band, bw, mod);
                } else if (standard == "NR") {
                    WriteNRResultPos(TestFlowWorksheet, band, bw, mod);
                } else if (standard == "WCDMA") {
                    WriteWCDMAResultPos(TestFlowWorksheet, dutType, standard, band, mod);
                }
            }
            catch (Exception ex)
            {
                // On failure the method only shows the message; the workbook and Excel are still
                // closed below.
                MessageBox.Show(ex.Message);
            }
            finally
            {
                // Close(true) saves the workbook before it is released, and the application quits
                // after that. If Open failed, xlWorkbook is still null and only Excel is shut
                // down.
                if (xlWorkbook != null) {
                    xlWorkbook.Close(true, Type.Missing, Type.Missing);
                    ReleaseExcelObject(xlWorkbook);
                }
                if (xlApp != null) {
                    xlApp.Quit();
                    ReleaseExcelObject(xlApp);
                }
            }
        }

        /// <summary>
        /// Text of one TestFlow cell: an empty cell gives "" and a number typed as 15 gives "15".
        /// </summary>
        private string GetCellText(Excel._Worksheet sheet, int row, string column) {
            Excel.Range range = sheet.Cells[row, column];
            return Convert.ToString((object)range.Value);
        }

        /// <summary>
        /// A single result position as "tab!ColumnRow". A row of -1 or 0 means the step has no
        /// cell and gives "".
        /// </summary>
        private string GetCellPos(string tab, string column, int row) {
            if (row <= 0) {
                return "";
            }
            return tab + "!" + column + Convert.ToString(row);
        }

        /// <summary>
        /// Puts a step's result position into column I of its TestFlow row and adds it, with the
        /// row number, as a line to textBox2. A step with no cell ("") leaves the row as it is.
        /// </summary>
        private void WriteStepPos(Excel._Worksheet sheet, int row, string pos) {
            if (pos == "") {
                return;
            }

            Excel.Range range = sheet.Cells[row, "I"];
            range.Value = pos;
            textBox2.AppendText(Convert.ToString(row) + " " + pos + "\r\n");
        }

        /// <summary>
        /// Writes the result position of each LTE step of TestFlow, from row 2 down to the first
        /// row without a test id. bAbove23 is set when the product text contains "23".
        /// </summary>
        private void WriteLTEResultPos(Excel._Worksheet sheet, string pro, string standard, string band, string bw, string mod) {
            bool bAbove23 = pro.IndexOf("23") >= 0;

            // The loop has no upper bound: it stops at the first row whose column A is empty, so a
            // blank row ends the walk.
            for (int row = 2; ; row++) {
                string testId = GetCellText(sheet, row, "A");
                if (testId == "") {
                    break;
                }
                string direction = GetCellText(sheet, row, "B");
                string volt = GetCellText(sheet, row, "C");
                string temp = GetCellText(sheet, row, "D");
                string freqRange = GetCellText(sheet, row, "E");

                string pos = "";
                // Order matters. "RXSPU" contains "SPU", so it has to be tested before the
                // transmitter spurious case, and any id containing "OOB" is taken before either.
                if (testId.IndexOf("OOB") >= 0) {
                    pos = GetLteOobPos(standard, direction, volt, temp, bw, mod, band, freqRange, bAbove23);
                } else if (testId.IndexOf("RXSPU") >= 0) {
                    pos = GetLteRxSpuPos(standard, volt, temp, bw, mod, band, freqRange);
                } else if (testId.IndexOf("SPU") >= 0) {
                    pos = GetLteTxSpuPos(standard, direction, volt, temp, bw, mod, band, freqRange);
                } else {
                    // All other ids get one cell. A row of -1 from GetLteRowPos makes GetCellPos
                    // return "", so the row is left unchanged.
                    pos = GetCellPos(GetLTESheetName(standard, band), GetLTEColumnPos(volt, bw, mod),
                                     GetLteRowPos(testId, freqRange, temp, band, bw));
                }

                WriteStepPos(sheet, row, pos);
            }
        }

        /// <summary>
        /// Writes the result position of each NR step of TestFlow. The tab is "NR" and the band
        /// number, named by the same rule as the LTE tabs. UL steps take the UL helpers and DL
        /// steps the DL ones; any other direction writes nothing.
        /// </summary>
        private void WriteNRResultPos(Excel._Worksheet sheet, string band, string bw, string mod) {
            // With band "B1" the tab is "NR 1".
            string tab = GetLTESheetName("NR", band);

            for (int row = 2; ; row++) {
                string testId = GetCellText(sheet, row, "A");
                if (testId == "") {
                    break;
                }
                string direction = GetCellText(sheet, row, "B");
                string volt = GetCellText(sheet, row, "C");
                string temp = GetCellText(sheet, row, "D");
                string freqRange = GetCellText(sheet, row, "E");
                string scs = GetCellText(sheet, row, "F");
                string rb = GetCellText(sheet, row, "G");
                // Columns F, G and H hold subcarrier spacing, RB and waveform; they are read only
                // for NR.
                string waveform = GetCellText(sheet, row, "H");

                string pos = "";
                if (direction == "UL") {
                    if (testId.IndexOf("OOB") >= 0) {
                        pos = GetNrULOobPos(tab, scs, volt, temp, mod, waveform, freqRange);
                    } else if (testId.IndexOf("SPU") >= 0) {
                        // Any id containing "SPU", receiver ones included, goes to the UL spurious
                        // helper.
                        pos = GetNrULSpuPos(tab, testId, volt, scs, rb, waveform, temp, freqRange);
                    } else {
                        pos = GetCellPos(tab, GetNrColumnPos(volt, scs),
                                         GetNrULRowPos(temp, mod, rb, waveform, testId, freqRange));
                    }
                } else if (direction == "DL") {
                    if (testId.IndexOf("OOB") >= 0) {
                        pos = GetNrDLOobPos(tab, scs, volt, temp, mod, freqRange);
                    } else if (testId.IndexOf("SPU") >= 0) {
                        // Receiver spurious ids also land here; GetNrDLSpuPos picks the later
                        // start row for "RXSPU-KC".
                        pos = GetNrDLSpuPos(tab, testId, volt, scs, temp, freqRange);
                    } else {
                        pos = GetCellPos(tab, GetNrColumnPos(volt, scs), GetNrDLRowPos(temp, mod, testId, freqRange));
                    }
                }

                WriteStepPos(sheet, row, pos);
            }
        }

        /// <summary>
        /// Writes the result position of each WCDMA step of TestFlow. The tab comes from the band,
        /// and the counts and rows of the multi-cell helpers from dutType.
        /// </summary>
        private void WriteWCDMAResultPos(Excel._Worksheet sheet, DUT_TYPE dutType, string standard, string band, string mod) {
            // Column B is not read for WCDMA; the differences between device kinds come from
            // dutType instead.
            for (int row = 2; ; row++) {
                string testId = GetCellText(sheet, row, "A");
                if (testId == "") {
                    break;
                }
                string volt = GetCellText(sheet, row, "C");
                string temp = GetCellText(sheet, row, "D");
                string freqRange = GetCellText(sheet, row, "E");

                string pos = "";
                // OOB comes first, then RXSPU before the broader SPU test, and ACLR only after the
                // spurious cases.
                if (testId.IndexOf("OOB") >= 0) {
                    pos = GetWcdmaOobPos(standard, dutType, volt, temp, mod, band, freqRange);
                } else if (testId.IndexOf("RXSPU") >= 0) {
                    pos = GetWcdmaRxSpuPos(standard, dutType, volt, temp, mod, band, freqRange);
                } else if (testId.IndexOf("SPU") >= 0) {
                    pos = GetWcdmaTxSpuPos(standard, dutType, volt, temp, mod, band, freqRange);
                } else if (testId.IndexOf("ACLR") >= 0) {
                    pos = GetWcdmaAclrPos(standard, volt, temp, mod, band, freqRange);
                } else {
                    pos = GetCellPos(GetWcdmaSheetName(standard, band), GetWcdmaColumnPos(volt, mod),
                                     GetWcdmaRowPos(testId, freqRange, temp));
                }

                WriteStepPos(sheet, row, pos);
            }
        }

        /// <summary>
        /// NR DL spurious references: two cells 12 rows apart from row 405, or 429 when the id is
        /// "RXSPU-KC" in any letter case. L, NT and unlisted values have no case and add 0.
        /// RXSPU-KC, H, HT gives rows 438 and 450.
        /// </summary>
        private string GetNrDLSpuPos(string tab, string testId, string volt, string scs, string temp, string freqRange) {
            int  base_height = 12;
            int  basew = 0;
            int  baseh = 0;

            int row = 405;
            if (testId.ToUpper() == "RXSPU-KC") {
                row = 429;
            }

            string column = GetNrColumnPos(volt, scs);
            switch (freqRange) {
                case "M":
                    baseh = baseh + 4;
                    break;
                case "H":
                    baseh = baseh + 8;
                    break;
            }

            switch (temp) {
                case "HT":
                    basew = basew + 1;
                    break;
                case "LT":
                    basew = basew + 2;
                    break;
                case "WT":
                    basew = basew + 3;
                    break;
            }

            string otherCells = "";
            int count = 2;
            for (int subblockIndex = 0; subblockIndex < count; subblockIndex++) {
                int row_pos = row + subblockIndex * base_height + baseh + basew;
                otherCells += (tab + "!" + column + Convert.ToString(row_pos) + ",");
            }

            otherCells = otherCells.TrimEnd(new char[] { ',' });
            return otherCells;
        }

        /// <summary>
        /// NR DL OOB references: three blocks 60 rows apart from row 225. Modulation picks a 12-row
        /// band inside each block: QPSK 0, 16QAM 12, 64QAM 24, 256QAM 36, 1024QAM 48. Any other
        /// modulation gives "". 64QAM, M, LT gives rows 255, 315 and 375.
        /// </summary>
        private string GetNrDLOobPos(string tab, string scs, string volt, string temp, string mod, string freqRange) {
            int row = 225;
            int base_height = 60;

            string column = GetNrColumnPos(volt, scs);

            int baseh = 0;
            switch (freqRange) {
                case "M":
                    baseh = baseh + 4;
                    break;
                case "H":
                    baseh = baseh + 8;
                    break;
            }

            int basew = 0;
            switch (temp) {
                case "HT":
                    basew = basew + 1;
                    break;
                case "LT":
                    basew = basew + 2;
                    break;
                case "WT":
                    basew = basew + 3;
                    break;
            }

            int extra_offset = 0;
            // Each QAM test needs both the order number and "QAM" somewhere in the text, so
            // "16QAM" and "QAM16" both match; QPSK is checked first.
            if (mod.IndexOf("QPSK")>=0) {
                extra_offset = extra_offset;
            } else if (mod.IndexOf("16")>=0 && mod.IndexOf("QAM") >=0) {
                extra_offset = extra_offset + 12;
            } else if (mod.IndexOf("64") >= 0 && mod.IndexOf("QAM") >= 0) {
                extra_offset = extra_offset + 24;
            } else if ( mod.IndexOf("256")>=0 && mod.IndexOf("QAM") >=0) {
                extra_offset = extra_offset + 36;
            } else if (mod.IndexOf("1024") >= 0 && mod.IndexOf("QAM") >= 0) {
                extra_offset = extra_offset + 48;
            } else {
                return "";
            }

            string otherCells = "";

            for (int subblockIndex = 0; subblockIndex < 3; subblockIndex++) {
                int row_pos = row + subblockIndex * base_height + baseh + basew + extra_offset;
                otherCells += (tab + "!" + column + Convert.ToString(row_pos) + ",");
            }

            otherCells = otherCells.TrimEnd(new char[] { ',' });
            return otherCells;
        }

        /// <summary>
        /// Row of a single-cell NR DL result: base 9, plus 0 to 3 for temperature and 0/4/8 for
        /// range. For OBW, PSK adds 12 and QAM adds 24, giving 21 and 33 before offsets. Ids
        /// without "SPU" or "FE-KC" add 36 for POWER-KC, 96 for ACLR-KC or 156 for ACLR2-KC, then
        /// 12 rows per modulation step up to 48. ACLR-KC, 256QAM, H, WT gives 9 + 96 + 36 + 8 + 3 =
        /// 152.
        /// </summary>
        private int GetNrDLRowPos(string temp, string mod, string testId, string freq_range) {

            int wl_height = 9;
            int basew = 0;
            if (temp == "HT") {
                basew = basew + 1;
            } else if (temp == "LT") {
                basew = basew + 2;
            } else if (temp == "WT") {
                basew = basew + 3;
            }

            int baseh = 0;
            switch (freq_range) {
                case "M":
                    baseh = baseh + 4;
                    break;
                case "H":
                    baseh = baseh + 8;
                    break;
            }

            int item_offset = 0;
            //for obw  mod offset
            if (testId.ToUpper().IndexOf("OBW") >=0) {
                if (mod.IndexOf("PSK")>=0) {
                    wl_height = wl_height + 12; 
                } else if (mod.ToUpper().IndexOf("QAM") >= 0) {
                    item_offset += 24;
                } else {
                    // Returns 0 rather than -1; GetCellPos treats both as no cell.
                    return 0;
                }
            } else if (testId.ToUpper().IndexOf("SPU")<0 && testId.ToUpper().IndexOf("FE-KC")<0 ) { 
                // Ids in this branch other than the three named keep the base row and take only
                // the modulation offset.
                if (testId.ToUpper() == "POWER-KC") {
                    wl_height = wl_height + 36;
                } else if (testId.ToUpper() == "ACLR-KC") {
                    wl_height = wl_height + 96;
                } else if (testId.ToUpper() == "ACLR2-KC") {
                    wl_height = wl_height + 156;
                }

                if (mod.IndexOf("QPSK") >= 0) {
                    item_offset = item_offset;
                } else if (mod.IndexOf("16") >= 0 && mod.IndexOf("QAM")>=0) {
                    item_offset = item_offset + 12;
                } else if(mod.IndexOf("64") >= 0 && mod.IndexOf("QAM")>=0) {
                    item_offset = item_offset + 24;
                } else if (mod.IndexOf("256") >= 0 && mod.IndexOf("QAM")>=0) {
                    item_offset = item_offset + 36;
                } else if (mod.IndexOf("1024") >= 0 && mod.IndexOf("QAM")>=0) {
                    item_offset = item_offset + 48;
                } else {
                    // An unrecognised modulation gives 0, so the step gets no cell.
                    return 0;
                }

            } 

            wl_height = wl_height +  basew + baseh + item_offset;
            return wl_height;
        }

        /// <summary>
        /// Row of a single-cell NR UL result: base 9, plus 0 to 3 for temperature and 0/4/8 for
        /// range. ACLR-KC has only two range blocks: M gives -1 and H is 4 rows down. The test id
        /// then selects the section and the modulation, waveform and RB offsets inside it. A -1
        /// result means the step has no cell.
        /// </summary>
        private int GetNrULRowPos(string temp, string mod, string rb, string waveform, string testId, string freq_range) {
            // bw & scs 不管, rb & mod 参考excel的分布
            // 高低频只管行号偏移，

            int wl_height = 9;
            int basew = 0;
            if (temp == "NT") {
                basew = basew;
            }else if (temp == "HT") {
                basew = basew + 1;
            } else if (temp == "LT") {
                basew = basew + 2;
            } else if (temp == "WT") {
                basew = basew + 3;
            }

            int baseh = 0;
            switch (freq_range) {
                case "L":
                    baseh = baseh;
                    break;
                case "M":
                    if (testId.ToUpper() == "ACLR-KC") {
                        return -1;
                    } else {
                        baseh = baseh + 4;
                    }
                    break;
                case "H":
                    if (testId.ToUpper() == "ACLR-KC") {
                        baseh = baseh + 4;
                    } else {
                        baseh = baseh + 8;
                    }
                    break;
            }

            int item_offset = 0;
            //for obw mod offset
            if (testId.ToUpper().IndexOf("OBW") >= 0) {
                // The OBW section starts at row 21. QAM lies 12 rows after PSK, and a waveform
                // containing "CP" moves a further 24 rows. Any other modulation gives -1.
                wl_height = wl_height + 12;

                if(mod.ToUpper().IndexOf("PSK")>=0) {
                    item_offset = item_offset;
                } else if (mod.ToUpper().IndexOf("QAM") >= 0) {
                    item_offset = item_offset + 12;
                } else {
                    return -1;
                }

                if (waveform.IndexOf("CP") >= 0) {
                    item_offset = item_offset + 24;
                }
            } else if (testId.ToUpper() == "POWER-KC" ) {
                // POWER-KC starts at row 69. A waveform containing "DFT" needs BPSK (0) or QPSK
                // (+36), otherwise -1. One containing "CP" adds 72 with no modulation check, and
                // other waveforms add nothing. RB then adds 0 for FULL, 12 for LEFT or 24 for
                // RIGHT, else -1. DFT, QPSK, RIGHT, M, HT gives 9 + 60 + 36 + 24 + 4 + 1 = 134.
                wl_height = wl_height + 60;
                if (waveform.IndexOf("DFT") >= 0) {
                    if (mod.IndexOf("BPSK") >= 0) {
                        item_offset = item_offset;
                    } else if (mod.IndexOf("QPSK") >= 0) {
                        item_offset = item_offset + 36;
                    } else {
                        return -1;
                    }
                } else if (waveform.IndexOf("CP") >= 0) {
                    item_offset = item_offset + 72;
                }

                //在上面的mod if的基础上继续加上RB offset
                if (rb.IndexOf("FULL") >= 0) {
                    item_offset = item_offset;
                } else if (rb.IndexOf("LEFT") >= 0) {
                    item_offset = item_offset + 12;
                } else if (rb.IndexOf("RIGHT") >= 0) {
                    item_offset = item_offset + 24;
                } else {
                    return -1;
                }
            } else if (testId.ToUpper() == "ACLR-KC") {
                // ACLR-KC starts at row 177. Only a waveform exactly equal to "CP" moves 8 further
                // and then 8 per modulation step (QPSK 0 up to 256QAM 24), with other modulations
                // giving -1. Any other waveform stays at the base. CP, 16QAM, H, LT gives 9 + 168
                // + 8 + 8 + 4 + 2 = 199.
                wl_height = wl_height + 168;
                if (waveform == "CP") {
                    wl_height = wl_height + 8;
                    if ( mod.IndexOf("QPSK")>=0) {
                        wl_height = wl_height;
                    } else if (mod.IndexOf("16")>=0 && mod.IndexOf("QAM")>=0) {
                        wl_height = wl_height + 8;
                    } else if (mod.IndexOf("64") >= 0 && mod.IndexOf("QAM")>=0) {
                        wl_height = wl_height + 16;
                    } else if (mod.IndexOf("256") >= 0 && mod.IndexOf("QAM")>=0) {
                        wl_height = wl_height + 24;
                    } else {
                        return -1;
                    }
                }
            } else if (testId.ToUpper().IndexOf("SPU")<0 && testId.ToUpper().IndexOf("FE-KC")<0 ) { //不支持
                if (testId.ToUpper() == "") {
                    return -1;
                } else if (testId.ToUpper() == "ACLR2-KC") {
                    return -1; //没有ACLR 2
                }

                // Here an unrecognised modulation adds nothing instead of returning -1, so the
                // step keeps the QPSK row.
                if (mod.IndexOf("QPSK") >= 0) {
                    item_offset = item_offset;
                } else if (mod.IndexOf("16") >= 0 && mod.IndexOf("QAM") >= 0) {
                    item_offset = item_offset + 12;
                } else if (mod.IndexOf("64") >= 0 && mod.IndexOf("QAM") >= 0) {
                    item_offset = item_offset + 24;
                } else if (mod.IndexOf("256") >= 0 && mod.IndexOf("QAM") >= 0) {
                    item_offset = item_offset + 36;
                } else if (mod.IndexOf("1024") >= 0 && mod.IndexOf("QAM") >= 0) {
                    item_offset = item_offset + 48;
                }
            }

            // Ids containing "SPU" or "FE-KC" skip every branch and keep only the base row with
            // range and temperature.
            return wl_height + basew + baseh + item_offset;
        }

        /// <summary>
        /// NR UL OOB references: four blocks 8 rows apart from row 217. M gives "", H is 4 rows
        /// down, and L or an unlisted range adds 0. A waveform exactly equal to "CP" adds 32, then
        /// 32 per modulation step, with other modulations giving "". Other waveforms add nothing.
        /// CP, 64QAM, H, NT gives rows 317, 325, 333 and 341.
        /// </summary>
        private string GetNrULOobPos(string tab, string scs, string volt, string temp, string mod, string waveform, string freqRange) {
            int row = 217;
            int base_height = 8;

            string column = GetNrColumnPos(volt, scs);
            int baseh = 0;
            switch (freqRange) {
                case "M":
                    return "";
                case "H":
                    baseh = baseh + 4;
                    break;
            }

            int basew = 0;
            switch (temp) {
                case "HT":
                    basew = basew + 1;
                    break;
                case "LT":
                    basew = basew + 2;
                    break;
                case "WT":
                    basew = basew + 3;
                    break;
            }

            int extra_offset = 0;
            if (waveform == "CP") {
                extra_offset = extra_offset + 32;
                if (mod.IndexOf("QPSK")>=0) {
                    extra_offset = extra_offset;
                } else if (mod.IndexOf("16")>=0 && mod.IndexOf("QAM")>=0) {
                    extra_offset = extra_offset + 32;
                }else if (mod.IndexOf("64") >=0 && mod.IndexOf("QAM")>=0) {
                    extra_offset = extra_offset + 64;
                } else if (mod.IndexOf("256")>=0 && mod.IndexOf("QAM")>=0) {
                    extra_offset = extra_offset + 96;
                } else {
                    return "";
                }
            }

            string otherCells = "";

            for (int subblockIndex = 0; subblockIndex < 4; subblockIndex++) {
                int row_pos = row + subblockIndex * base_height + baseh + basew + extra_offset;
                otherCells += (tab + "!" + column + Convert.ToString(row_pos) + ",");
            }

            otherCells = otherCells.TrimEnd(new char[] { ',' });
            return otherCells;
        }

        /// <summary>
        /// NR UL spurious references: two cells 12 rows apart from row 377. RB text with OUTER and
        /// FULL adds 48, EDGE and RIGHT adds 24, and EDGE with LEFT or anything unmatched adds 0. A
        /// waveform containing "CP" adds 72. CP, OUTER FULL, L, NT gives rows 497 and 509.
        /// </summary>
        private string GetNrULSpuPos(string tab, string testId, string volt, string scs, string rb, string waveform, string temp, string freqRange) {
            int base_height = 12;
            int basew = 0;
            int baseh = 0;

            int row = 377;

            string column = GetNrColumnPos(volt, scs);
            switch (freqRange) {
                case "M":
                    baseh = baseh + 4;
                    break;
                case "H":
                    baseh = baseh + 8;
                    break;
            }

            switch(temp) {
                case "HT":
                    basew = basew + 1;
                    break;
                case "LT":
                    basew = basew + 2;
                    break;
                case "WT":
                    basew = basew + 3;
                    break;
            }

            int rb_offset = 0;
            if (rb.IndexOf("OUTER") >=0 && rb.IndexOf("FULL")>=0) {
                rb_offset = rb_offset + 48;
            } else if (rb.IndexOf("EDGE")>=0 && rb.IndexOf("LEFT")>=0) {
                rb_offset = rb_offset;
            } else if (rb.IndexOf("EDGE")>=0 && rb.IndexOf("RIGHT")>=0) {
                rb_offset = rb_offset + 24;
            }

            int waveform_offset = 0;
            if ( waveform.IndexOf("CP")>=0) {
                waveform_offset = waveform_offset + 72;
            }

            string otherCells = "";
            int count = 2;
            for (int subblockIndex = 0; subblockIndex < count; subblockIndex++) {
                int row_pos = row + subblockIndex * base_height + baseh + basew + waveform_offset + rb_offset;
                otherCells += (tab + "!" + column + Convert.ToString(row_pos) + ",");
            }

            otherCells = otherCells.TrimEnd(new char[] { ',' });
            return otherCells;
        }

        /// <summary>
        /// Column of an NR result. The spacing picks a 16-column block starting at 11 ("K"): 15
        /// gives 11, 30 gives 27, 60 gives 43. An unlisted spacing is treated as 15, and HV and LV
        /// shift one column left or right. So 30 with LV gives 28, "AB", and 60 with HV gives 42,
        /// "AP".
        /// </summary>
        private string GetNrColumnPos(string volt, string scs) {
            // 实际是 dftrb2
            int wstep = 16; //5ms
            int basew = 11;

            // The spacing must match the text exactly, so a value with a unit attached falls to
            // the 15 block.
            if (scs.Equals("15")) {
                basew = basew;
            } else if (scs.Equals("30"))  {
                basew = basew + wstep;
            } else if (scs.Equals("60")) {
                basew = basew + wstep * 2;
            }

            int increment = 0;

            switch (volt) {
                case "NV":
                    increment = 0;
                    break;
                case "HV":
                    increment = -1;
                    break;
                case "LV":
                    increment = 1;
                    break;
            }

            basew = basew + increment;

            return GetExcelColumnName(basew);
        }

        /// <summary>
        /// Releases one COM reference, if obj is a COM object, and forces a collection, so Excel
        /// can exit once all references are gone. Setting obj to null only clears the local
        /// parameter, not the caller's variable.
        /// </summary>
        private static void ReleaseExcelObject(object obj)
        {
            try
            {
                if (obj != null && Marshal.IsComObject(obj))
                {
                    Marshal.ReleaseComObject(obj);
                    obj = null;
                }
            }
            catch (Exception ex)
            {
                obj = null;
                // The caught exception is thrown again to the caller. When the caller is
                // button1_Click's finally block, it leaves the click handler.
                throw ex;
            }
            finally
            {
                // Runs whether or not the release succeeded.
                GC.Collect();
            }

        }

        /// <summary>
        /// Stores and shows the chosen path; Cancel keeps the earlier choice. The dialog sets no
        /// filter, so any file can be picked, and button1_Click later opens it with Excel.
        /// </summary>
        private void btnFile_Click(object sender, EventArgs e)
        {
            OpenFileDialog file = new OpenFileDialog();
            if (file.ShowDialog() == DialogResult.OK)
            {
                xFileName = file.FileName;
                textBox1.Text = file.FileName;
            }
        }
    }
}
