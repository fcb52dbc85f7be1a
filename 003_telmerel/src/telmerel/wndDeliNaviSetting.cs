// 配達ナビ設定
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

namespace telmerel
{
    /// <summary>
    /// 配達ナビ設定: delivery navigation and simple navigation on/off (_020_db_Navi.Enabled /
    /// SimpleNaviEnabled), the handheld terminals of this machine's licence (DEVICE: in use or not,
    /// F3 takes the chosen one off the licence) and, per course slot, the terminal of each delivery
    /// point of the course (DELINAVISETTING, which the terminal send reads). F5 writes all of it;
    /// the points of every slot shown are kept until then.
    /// </summary>
    public class wndDeliNaviSetting : wndOutputPrnSettingBase
    {
        private readonly ComboBox navi, simple, course;
        private readonly DataGridView devices, points;
        private readonly List<_001_License.DEVICEDATA> devicelist;
        private readonly Dictionary<int, List<_020_db_Navi.SETTING>> slots = new Dictionary<int, List<_020_db_Navi.SETTING>>();

        // courseNo: the slot shown first (the main menu's course)
        public wndDeliNaviSetting(int courseNo, _020_db db)
            : base(@"SOFTWARE\MITEBEX\QDELI5\DELINAVIUSE", "配達ナビ設定", "WNDDELINAVISETTING", db.v6, db, Properties.Resources.qdeliicon)
        {
            navi = Choice("ENABLED", "配達ナビ", 'N', "使用する", "使用しない");
            simple = Choice("SIMPLE", "簡易ナビ", 'N', "使用する", "使用しない");
            course = Choice("COURSE", "コース", 'N', Enumerable.Range(0, 8).Select(i => (i + 1) + ":" + db.CourseBase.NameGet(i)).ToArray());
            devicelist = db.License.GetDeviceList(v6.intValue(db.connetdbnumber));
            devices = Grid(10, 450, 300, "端末", "製造番号", "使用|1:使用する|2:使用しない");
            devices.Name = "devices";
            points = Grid(470, 450, 300, "ｺｰﾄﾞ", "配達先", "端末|0:なし" + string.Concat(devicelist.Select(d => "|" + d.id + ":" + d.name)));
            points.Name = "points";
            devices.AllowUserToAddRows = points.AllowUserToAddRows = points.AllowUserToDeleteRows = false;
            devices.Columns[0].ReadOnly = devices.Columns[1].ReadOnly = points.Columns[0].ReadOnly = points.Columns[1].ReadOnly = true;
            foreach (var d in devicelist) devices.Rows[devices.Rows.Add(d.name, d.serialnumber, Item(devices, 2, d.enabled ? 1 : 2))].Tag = d;
            Key(Keys.F3, "F3:端末削除", () => { if (devices.CurrentRow != null) devices.Rows.Remove(devices.CurrentRow); });
            Start();
            navi.SelectedIndex = db.DeliNavi.Enabled() ? 0 : 1;
            simple.SelectedIndex = db.DeliNavi.SimpleNaviEnabled() ? 0 : 1;
            course.SelectedIndex = courseNo >= 0 && courseNo < 8 ? courseNo : 0;
            course.SelectedIndexChanged += (s, e) => CourseShow();
            Shown += (s, e) => CourseShow();
        }

        // the points of the chosen slot (InitSetting: the course's points with their terminals), the shown slot's choices kept
        private void CourseShow()
        {
            Keep();
            int slot = course.SelectedIndex;
            if (!slots.ContainsKey(slot)) slots[slot] = db.DeliNavi.InitSetting(slot, "", db.CourseBase.CourseTypeGet(slot), devicelist, this).SettingList;
            points.Rows.Clear();
            foreach (var m in slots[slot]) points.Rows[points.Rows.Add(m.coursecode, db.Course[slot].GetName(m.coursecode), Item(points, 2, m.tarminalid))].Tag = m;
        }

        private void Keep()
        {
            foreach (DataGridViewRow r in points.Rows) ((_020_db_Navi.SETTING)r.Tag).tarminalid = No(r.Cells[2].Value);
        }

        protected override void Save()
        {
            devices.EndEdit();
            points.EndEdit();
            Keep();
            db.DeliNavi.Enabled(navi.SelectedIndex == 0);
            db.DeliNavi.SimpleNaviEnabled(simple.SelectedIndex == 0);
            var kept = devices.Rows.Cast<DataGridViewRow>().Select(r => (_001_License.DEVICEDATA)r.Tag).ToList();
            foreach (DataGridViewRow r in devices.Rows) ((_001_License.DEVICEDATA)r.Tag).enabled = No(r.Cells[2].Value) == 1;
            db.License.RemoveDevice(devicelist.Except(kept).ToList(), this);
            db.License.PutDeviceEnable(kept, this);
            foreach (var s in slots) db.DeliNavi.PutSetting(s.Value, kept, s.Key, db.CourseBase.CourseTypeGet(s.Key), this);
        }
    }
}
