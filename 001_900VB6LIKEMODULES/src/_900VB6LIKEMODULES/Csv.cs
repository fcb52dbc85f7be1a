/*
 * Builds CSV text row by row and writes it to a file, and reads a CSV file back into a list of
 * rows of strings. Add wraps each value in Siegae, joins the values with Delimitter and keeps the
 * finished row in SaveData. Save joins the kept rows through GetSaveData and writes them; unless
 * overwriting or appending, it picks a numbered file name when the target already exists. Load
 * reads the whole file and hands the text to LoadAnalyze, which splits it into rows and cells.
 * Clear resets both lists, and LoadAnalyze calls it first, so loading also drops any rows still
 * waiting to be saved.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.IO;

namespace _900VB6LIKEMODULES
{
    public class Csv
    {
        //---------------------------------------------------------------------
        public enum MODE
        {
            STANDARD,
            /// <summary>
            /// In ExcelCsv mode a true boolean passed to Add puts "=" before the next written cell,
            /// and LoadAnalyze drops a leading "=" from each cell; STANDARD does neither.
            /// </summary>
            ExcelCsv
        };

        //---------------------------------------------------------------------
        public enum SUFFIX
        {
            /// <summary>
            /// Chooses the form of the number that suffixstr adds when Save has to avoid an
            /// existing file; STANDARD gives (n) with no padding.
            /// </summary>
            STANDARD = 0,
            DOUBLE_DIGITS,              // 2桁状
            TRIPLE_DIGITS,              // 3桁状
            DOUBLE_DIGITS_WITH_PARENTHESES,     //(01)
            TRIPLE_DIGITS_WITH_PARENTHESES      //(001)
        }

        //---------------------------------------------------------------------
        public string Siegae { get; set; }      //文字を囲む記号
        //---------------------------------------------------------------------
        public string Delimitter { get; set; }  //区切り記号
        //---------------------------------------------------------------------
        public string LineEnding { get; set; }        //行の終端記号
        //---------------------------------------------------------------------
        public System.Text.Encoding Encoding { get; set; }  //コードページ
        //---------------------------------------------------------------------
        public bool OverWrite { get; set; }  //上書きOK?
        //---------------------------------------------------------------------
        public SUFFIX Suffix { get; set; }  //別名保存時のファイル名の接尾辞
        //---------------------------------------------------------------------
        public MODE Mode { get; set; }  //ファイル形式

        /// <summary>
        /// Holds the last path given to Load or chosen by Save, and is set even when the read or
        /// write then fails.
        /// </summary>
        public string Path { set; get; } //現在パス


        //---------------------------------------------------------------------
        //---------------------------------------------------------------------

        /* 保存用 */
        private List<string> SaveData;

        /* 読込用 */
        public List<List<string>> LoadData;

        //---------------------------------------------------------------------
        public Csv():this(MODE.ExcelCsv)
        {
        }

        //---------------------------------------------------------------------
        public Csv(MODE _mode)
        {
            // Defaults are a double-quote encloser, comma delimiter, CRLF row end and Shift_JIS,
            // which is used by every Save and Load overload that takes no encoding.
            Siegae = "\"";
            Delimitter = ",";
            LineEnding = "\r\n";
            Encoding = Encoding.GetEncoding("Shift_JIS");

            Mode = _mode;
            OverWrite = false;
            Suffix = Csv.SUFFIX.STANDARD;

            // Clear creates both lists, so they are never null after construction.
            this.Clear();
        }

        //---------------------------------------------------------------------
        public void Clear()
        {
            // New lists are created rather than emptied, so a list taken earlier from LoadData or
            // returned by LoadAnalyze keeps its rows.
            SaveData = new List<string>();
            LoadData = new List<List<string>>();
        }

        //---------------------------------------------------------------------
        public void Add(params object[] value)
        {
            //一行にまとめられたデータで保管する
            String CsvCell ="";
            // dlmitter starts empty so the first cell gets no leading delimiter; after any written
            // or null cell it becomes Delimitter.
            String dlmitter = "";

            // prefix carries over between iterations: a boolean sets it and the next written value
            // uses it up, and a null in between does not clear it.
            string prefix = "";
            foreach (object o in value)
            {
                // Null values are written as empty cells, so later cells keep their columns.
                if (o != null)
                {
                    // Booleans are never written as cells. In ExcelCsv mode true sets prefix to
                    // "=" and false clears it; in STANDARD mode they are skipped with no effect.
                    // Example in ExcelCsv: Add(true, "007", "a") produces ="007","a" followed by
                    // LineEnding.
                    if (o.GetType() == typeof(System.Boolean))
                    {
                        if (Mode == MODE.ExcelCsv)
                        {
                            prefix = "";
                            bool bol = (bool)o;
                            if (bol == true)
                            {
                                prefix = "=";

                            }

                        }

                    }
                    else
                    {

                        string str = "";
                        if (o.GetType() == typeof(System.String))
                        {
                            str = (string)o;
                        }
                        else
                        {
                            // Other types go through ToString, so numbers and dates follow the
                            // current culture's format.
                            str = o.ToString();
                        }
                        // Every written cell gets Siegae on both sides, numbers included, so 5
                        // becomes "5".
                        CsvCell += dlmitter + prefix + Siegae + str + Siegae;
                        dlmitter = Delimitter;

                        prefix = "";

                    }
                }
                else
                {
                    // A null writes only the delimiter, giving an empty unquoted cell: Add("a",
                    // null, "b") produces "a",,"b".
                    CsvCell += dlmitter;
                    dlmitter = Delimitter;
                }
      
            }
            // A call with no values, or only booleans, still adds a row made of just LineEnding.
            CsvCell += LineEnding;

            // Rows stay in SaveData after Save, so a later Save writes them again together with
            // any added since; only Clear or LoadAnalyze removes them.
            SaveData.Add(CsvCell);
        }
        //---------------------------------------------------------------------
        public string GetSaveData()
        {
            // Each row already ends in LineEnding, so rows are concatenated with nothing between
            // them; no rows gives an empty string.
            string saveStr = "";
            foreach (string s in this.SaveData)
            {
                saveStr += s;
            }
            return saveStr;
        }

        //---------------------------------------------------------------------
        public bool Save(string path)
        {
            // These shorter overloads take OverWrite from the property; only the four-argument
            // form can override it per call.
            return Save(path, false, OverWrite,Encoding);
        }

        //---------------------------------------------------------------------
        public bool Save(string path, Encoding enc)
        {
            return Save(path,false,OverWrite,enc);
        }

        //---------------------------------------------------------------------
        public bool Save(string path, bool append)
        {
            return Save(path, append, OverWrite, Encoding);       
        }

        //---------------------------------------------------------------------
        public bool Save(string path,bool append,bool overwrite,Encoding enc)
        {
            // Returns false when opening or writing throws; the exception itself is dropped.
            bool isSaveSuccess = false;

            string extension = System.IO.Path.GetExtension(path);
            string path_without_ext = System.IO.Path.GetFileNameWithoutExtension(path);
            string dir = System.IO.Path.GetDirectoryName(path);

            // Without overwrite or append, an existing file is kept and a free name is searched from 1
            // upward, e.g. data.csv with STANDARD becomes data(1).csv, then data(2).csv.
            if (overwrite == false && append == false)
            {
                //同名ファイルが存在した場合は、上書きせずに別名で保存する
                if (System.IO.File.Exists(path))
                {
                    int n1 = 1;

                    // A file name with no directory part gives an empty dir here, so the new name
                    // stays relative.
                    path = System.IO.Path.Combine(dir, path_without_ext + suffixstr(this.Suffix , n1) + extension);
                    while (System.IO.File.Exists(path))
                    {
                        n1++;
                        path = System.IO.Path.Combine(dir, path_without_ext + suffixstr(this.Suffix , n1) + extension);
                    }
                }
            }

            // Path is set to the final, possibly renamed, name before writing, so it holds that
            // name even if the write fails.
            this.Path = path;

            try
            {
                // With append true the rows are added to the end of the given file; the rename
                // search is skipped.
                using (StreamWriter sw = new StreamWriter(path, append, enc))
                {
                    sw.Write(GetSaveData());
                    sw.Flush();
                    sw.Close();
                }
                // Reached only when opening and writing both succeeded.
                isSaveSuccess = true;
            }
            catch (Exception)
            {
            }

            return isSaveSuccess;
        }

        /// <summary>
        /// Formats the number placed before the extension. With n = 7: DOUBLE_DIGITS gives 07,
        /// DOUBLE_DIGITS_WITH_PARENTHESES gives (07), TRIPLE_DIGITS gives 007,
        /// TRIPLE_DIGITS_WITH_PARENTHESES gives (007), and STANDARD or any other value gives (7).
        /// Padding sets only a minimum width, so n = 100 with DOUBLE_DIGITS gives 100.
        /// </summary>
        string suffixstr(SUFFIX sx, int n)
        {
            string sfxstr = "";

            switch (sx)
            {
                case SUFFIX.DOUBLE_DIGITS:
                    sfxstr = string.Format("{0:D2}", n);
                    break;
                case SUFFIX.DOUBLE_DIGITS_WITH_PARENTHESES:
                    sfxstr = string.Format("({0:D2})", n);
                    break;
                case SUFFIX.TRIPLE_DIGITS:
                    sfxstr = string.Format("{0:D3}", n);
                    break;
                case SUFFIX.TRIPLE_DIGITS_WITH_PARENTHESES:
                    sfxstr = string.Format("({0:D3})", n);
                    break;
                default:
                    sfxstr = string.Format("({0})", n);
                    break;
            }
            return sfxstr;
        }

        //---------------------------------------------------------------------
        public bool Load(string path)
        {
            // Uses the Encoding property, which is Shift_JIS unless changed.
            return Load(path, Encoding);
        }

        //---------------------------------------------------------------------
        public bool Load(string path,Encoding enc)
        {
            bool isLoadSuccess = false;

            // Path is set before the existence check, so it holds the given path even when this
            // returns false.
            this.Path = path;

            // A missing file, or a failure while opening or reading, returns false and leaves
            // LoadData and SaveData untouched, because Clear runs only inside LoadAnalyze.
            if (File.Exists(path) == true)
            {
                try
                {
                    using (StreamReader rw = new StreamReader(path, enc))
                    {
                        this.LoadAnalyze(rw.ReadToEnd());
                        rw.Close();
                        isLoadSuccess = true;
                    }
                }
                catch (Exception)
                {

                }

            }
            return isLoadSuccess;
        }

        //---------------------------------------------------------------------
        public List<List<string>> LoadAnalyze(String strall)
        {
            // Clear runs even for an empty string, so empty input leaves both lists empty and
            // returns an empty LoadData.
            Clear();
            if (strall.Length > 0)
            {
                // Rows are split on \n only, and each \r is removed per line below, so LF and CRLF
                // files both work. An empty piece, such as the one after a final \n, is skipped,
                // but a blank line in a CRLF file is "\r" and becomes a row with one empty cell.
                string[] lines = (strall.Split('\n'));
                foreach (string cs in lines)
                {
                    if (cs.Length > 0)
                    {
                        List<string> g = new List<string>();
                        // Cells are always split on commas, whatever Delimitter holds, and each
                        // tab is turned into a comma first so tab-separated lines split the same
                        // way; the \x1a character is dropped.
                        string[] cells = (cs.Replace("\r", "").Replace("\n", "").Replace("\x1a", "").Replace("\t", ",").Split(','));

                        for (int n1 = 0; n1 < cells.Length; n1++)
                        {
                            string x1 = cells[n1];
                            if (x1.Length > 0)
                            {
                                //EXCEL互換の時は、先頭の"="を取り除く

                                if ((Mode == MODE.ExcelCsv) && (x1.Substring(0, 1).Equals("=")))
                                {
                                    x1 = x1.Substring(1, x1.Length - 1);
                                }

                                // A cell starting with a quote may have been cut at a comma inside
                                // it. The opening quote is dropped, and if the rest does not end
                                // in a quote, the following cells are appended with their comma
                                // restored until one ends in a quote. Example: "a,b",c splits into
                                // "a, b" and c; the first becomes a, then a,b", and after the
                                // closing quote is cut below it is a,b. With no closing quote, the
                                // rest of the line joins this one cell.
                                if ((x1.Length > 0) && x1.Substring(0, 1).Equals("\""))
                                {
                                    x1 = x1.Substring(1, x1.Length - 1);
                                    //”で終わりななかったら  ,   次の文を結合する
                                    if ((x1.Length == 0) || (x1.Substring((x1.Length - 1)).Equals("\"") == false))
                                    {
                                        n1++;
                                        for (; n1 < cells.Length; n1++)
                                        {
                                            string x2 = cells[n1];
                                            x1 += "," + x2;

                                            if ((x2.Length > 0) && (x2.Substring((x2.Length - 1)).Equals("\"") == true))
                                            {
                                                break;
                                            }

                                        }
                                    }

                                }
                                // One trailing quote is removed from any cell, quoted or not, so
                                // ab" reads as ab.
                                if ((x1.Length > 0) && x1.Substring((x1.Length - 1)).Equals("\""))
                                {
                                    x1 = x1.Substring(0, x1.Length - 1);
                                }
                            }
                            //CSV（行）のカラムに追加
                            
                            g.Add(x1);

                        }
                        //CSVのデータに追加
                        LoadData.Add(g);
                    }
                }
            }


            // The returned list is the LoadData field itself; the next Clear replaces the field
            // rather than emptying this list.
            return LoadData;
        }
    }
}
