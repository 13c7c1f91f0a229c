/*
 * Checks NorsarelFlowPanel's paging. The inner flowLayoutContent holds only the first page of up
 * to 100 controls, and removing an item recomputes the page count.
 */
using System.Linq;
using System.Windows.Forms;
using GalroFen.ComView;
using Xunit;

namespace GalroFen.Tests
{
    public class NorsarelFlowPanelTests
    {
        [Fact]
        public void ShowsOnePageOfAHundredAndPagesOnRemove()
        {
            using (var panel = new NorsarelFlowPanel())
            {
                var items = Enumerable.Range(0, 201).Select(i => new Label { Text = "第" + i + "项" }).ToArray();
                panel.AddRange(items);
                Control content = panel.Controls.Find("flowLayoutContent", true).Single();
                // 201 items at 100 per page split as 100, 100 and 1, which gives three pages.
                Assert.Equal(3, panel.PageCount());
                Assert.Equal(100, content.Controls.Count);
                Assert.Same(items[0], content.Controls[0]);

                panel.Remove(items[0]);
                // 200 items fill exactly two pages. The shown page drops to 99 controls instead of
                // taking in the next item.
                Assert.Equal(2, panel.PageCount());
                Assert.Equal(99, content.Controls.Count);
            }
        }
    }
}
