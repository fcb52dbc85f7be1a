// ｺｰｽ登録 (コース1～8のどれかの台帳)
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace telmerel
{
    public class wndCourse : wndMasterTable<_020_db_Course.DATA>
    {
        /// <summary>
        /// mode, id: _005_Functions always passes (0, 0); courseNo = slot 0-7 (menu number - 1; outside 0-7, as the menu's default -1 gives, opens slot 0).
        /// </summary>
        public wndCourse(int mode, int id, int courseNo, _020_db db) : base("ｺｰｽ登録", "WNDCOURSE", db.Course[courseNo >= 0 && courseNo < 8 ? courseNo : 0], db)
        {
            Font fnt = new Font("MS UI Gothic", 12f, FontStyle.Regular, GraphicsUnit.Point, 128);
            var comboBox1 = new ComboBox { Name = "comboBox1", DropDownStyle = ComboBoxStyle.DropDownList, Font = fnt, Width = 300 };
            comboBox1.Items.AddRange(Enumerable.Range(0, 8).Select(i => (object)((i + 1) + ":" + db.CourseBase.NameGet(i))).ToArray());
            // The combo starts on the slot the table was opened with.
            comboBox1.SelectedIndex = db.Course.IndexOf((_020_db_Course)table);
            comboBox1.SelectedIndexChanged += (s, e) =>
            {
                // Choosing another course swaps the table to that slot, reloads its list and shows
                // a new empty record.
                table = db.Course[comboBox1.SelectedIndex];
                LoadList();
                ShowRecord(table.InitNew());
            };
            panel1.Controls.Add(new Label { Text = "コース", Font = fnt, AutoSize = false, Size = new Size(150, 24), TextAlign = ContentAlignment.MiddleLeft, Margin = new Padding(3, 3, 0, 0) });
            panel1.Controls.Add(comboBox1);
            // The flow break keeps the course selector on a line of its own above the fields.
            panel1.SetFlowBreak(comboBox1, true);
            Field("Code", "コード", 80, d => d.Code, (d, s) => d.Code = s, 80);
            Field("Name", "コース名", 300, d => d.Name, (d, s) => d.Name = s, 220);
            Field("Kana", "フリガナ", 300, d => d.Kana, (d, s) => d.Kana = s);
            Field("ShortName", "略称", 120, d => d.ShortName, (d, s) => d.ShortName = s, 100);
            Field("StaffCode", "担当者ｺｰﾄﾞ", 80, d => d.StaffCode, (d, s) => d.StaffCode = s);
            // The hint shows that a blank 製造場所ｺｰﾄﾞ means every location.
            Field("Memo5", "製造場所ｺｰﾄﾞ", 80, d => d.Memo5, (d, s) => d.Memo5 = s, 0, "(空欄:すべて)");
            // Start runs after every field is defined.
            Start();
        }
    }
}
