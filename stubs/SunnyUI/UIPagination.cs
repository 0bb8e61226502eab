// Stand-in for Sunny.UI.UIPagination (SunnyUI library): previous/next buttons and a page label.
// A click changes ActivePage and raises PageChanged; setting TotalCount or PageSize raises nothing.
using System;
using System.Windows.Forms;

namespace Sunny.UI
{
    public class UIPagination : UIPanel
    {
        public delegate void OnPageChangeEventHandler(object sender, object pagingSource, int pageIndex, int count);

        public event OnPageChangeEventHandler PageChanged;

        private readonly Label label = new Label { Dock = DockStyle.Fill, TextAlign = System.Drawing.ContentAlignment.MiddleLeft };
        private int totalCount, pageSize = 20, activePage = 1;

        public UIPagination()
        {
            var prev = new Button { Text = "<", Dock = DockStyle.Left, Width = 40 };
            var next = new Button { Text = ">", Dock = DockStyle.Left, Width = 40 };
            prev.Click += (s, e) => GoTo(activePage - 1);
            next.Click += (s, e) => GoTo(activePage + 1);
            Controls.Add(label);
            Controls.Add(next);
            Controls.Add(prev);
            ShowPage();
        }

        public int TotalCount { get { return totalCount; } set { totalCount = value; ShowPage(); } }

        public int PageSize { get { return pageSize; } set { pageSize = value; ShowPage(); } }

        public int ActivePage => activePage;

        private int PageCount => Math.Max(1, (totalCount + pageSize - 1) / pageSize);

        private void GoTo(int page)
        {
            page = Math.Max(1, Math.Min(page, PageCount));
            if (page == activePage) return;
            activePage = page;
            ShowPage();
            PageChanged?.Invoke(this, null, activePage, pageSize);
        }

        private void ShowPage()
        {
            activePage = Math.Min(activePage, PageCount);
            label.Text = "  第 " + activePage + " / " + PageCount + " 页，共 " + totalCount + " 条";
        }
    }
}
