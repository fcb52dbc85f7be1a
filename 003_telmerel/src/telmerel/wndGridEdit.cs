// 表 (DataGridView) の入力: 新しい行 (＊) の値と、編集中のファンクションキー
using System.Windows.Forms;

namespace telmerel
{
    public static class wndGridEdit
    {
        /// <summary>
        /// h for a grid's cell events, run once the edit has landed: under Mono a cell of the new row (＊)
        /// reads empty until the row has been added, which follows CellValueChanged and CellEndEdit.
        /// </summary>
        public static DataGridViewCellEventHandler Landed(DataGridView g, DataGridViewCellEventHandler h)
        {
            return (s, e) =>
            {
                if (e.RowIndex >= 0 && e.RowIndex == g.NewRowIndex) g.BeginInvoke(h, s, e);
                else h(s, e);
            };
        }

        /// <summary>
        /// For a window's ProcessCmdKey: while a grid cell is being edited, whose edit box keeps the keys from
        /// KeyPreview, an F-key ends the edit and goes to the window's key handler; true when it did.
        /// </summary>
        public static bool FKey(Form f, Keys keyData, KeyEventHandler down)
        {
            Keys k = keyData & Keys.KeyCode;
            IDataGridViewEditingControl ec = f.ActiveControl as IDataGridViewEditingControl;
            if (ec == null || k < Keys.F1 || k > Keys.F12) return false;
            ec.EditingControlDataGridView.EndEdit();
            Application.DoEvents();   // the Landed handlers of the edit
            down(f, new KeyEventArgs(keyData));
            return true;
        }
    }
}
