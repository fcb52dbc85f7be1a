using System;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace _900VB6LIKEMODULES
{
    public class LVSearch : ListView
    {
        private const int LVM_FIRST = 0x1000;

        /// <summary>
        /// Only stored and returned; nothing in this control reads it.
        /// </summary>
        private ListView.SelectedIndexCollection itemSelection;

        // Get the number of items displayed in a list view's client window.
        public int countPerPage()
        {
            // Rows that fit fully from the top row down, as LVM_GETCOUNTPERPAGE counts them (Mono
            // does not answer that message), clamped so the count never exceeds Items.Count: with
            // 20 items and room for 25 rows, 20 is returned.
            Rectangle top = Items.Count > 0 ? GetItemRect(TopItem.Index) : Rectangle.Empty;
            int count = top.Height > 0 ? (ClientSize.Height - top.Top) / top.Height : 0;

            if (count > Items.Count)
            {
                count = Items.Count;
            }
            else
            {
                if (count > Items.Count - TopItem.Index)
                {
                    count = Items.Count - TopItem.Index;
                }
            }

            return count;
        }

        public ListView.SelectedIndexCollection VirtualSelectedItems
        {
            get
            {
                return itemSelection;
            }
            set
            {
                itemSelection = value;
            }
        }

        // TopIndexChanged メソッドを呼出しインターフェイスを定義
        public delegate void _TopIndexChanged(object sender);

        // 定義したインターフェイスで、イベントを生成
        public event _TopIndexChanged TopIndexChanged;

        private const int LVIF_TEXT = 0x0001;
        private const int LVM_GETITEM = (LVM_FIRST + 75);
        private const int WM_VSCROLL = 0x0115;

        // Windows メッセージ処理ルーチンでスクロールを検出してイベント発生
        protected override void WndProc(ref System.Windows.Forms.Message m)
        {
            // Raised before the base handler processes the scroll, so TopItem may still show the
            // earlier position. Only WM_VSCROLL raises the event.
            if (m.Msg == WM_VSCROLL)
            {
                TopIndexChanged?.Invoke(this);
            }
            base.WndProc(ref m);
        }

        public LVSearch()
            : base()
        {
            SetStyle(ControlStyles.OptimizedDoubleBuffer |
                ControlStyles.AllPaintingInWmPaint, true);
            // Without this flag OnNotifyMessage below is never called.
            SetStyle(ControlStyles.EnableNotifyMessage, true);
        }

        /// <summary>
        /// Always true; assignments are ignored, so double buffering cannot be turned off.
        /// </summary>
        protected override bool DoubleBuffered
        {
            get
            {
                return true;
            }
            set
            {
            }
        }

        protected override void OnNotifyMessage(Message m)
        {
            // Any exception from the base handler is discarded here.
            try
            {
                if (m.Msg != 0x14)
                {
                    base.OnNotifyMessage(m);
                }
            }
            catch (Exception)
            {
            }
        }
    }
}
