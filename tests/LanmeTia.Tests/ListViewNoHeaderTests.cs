using System;
using System.IO;
using Xunit;

namespace LanmeTia.Tests
{
    /// <summary>
    /// Renders example/Default.aspx, and so the web part and its user control, on the data in
    /// example/App_Data/Site.xml, whose signed-in user may view Tasks but not Salaries.
    /// </summary>
    public class ListViewNoHeaderTests
    {
        /// <summary>
        /// Climbs five folders from the test binaries' directory, so a deeper or shallower build
        /// output folder breaks every test.
        /// </summary>
        private static readonly Host Site = Host.Create(Path.GetFullPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "../../../../../example")));

        [Fact]
        public void RendersViewWithHeaderRowHidden()
        {
            string html = Site.Get("WebUrl=sub&ListViewUrl=/Lists/Tasks/AllItems.aspx");
            Assert.Contains("<td>Write report</td><td>Done</td>", html);
            // Matches the header row markup the stub emits, so the control must hide that row by
            // styling it rather than by removing it.
            Assert.Contains("<tr class=\"ms-viewheadertr\" style=\"display: none\">", html);
        }

        [Fact]
        public void RendersHeaderRowWhenShowHeaderIsTrue()
        {
            string html = Site.Get("WebUrl=sub&ListViewUrl=Lists/Tasks/AllItems.aspx&ShowHeader=true");
            Assert.Contains("<tr class=\"ms-viewheadertr\"><th>Title</th>", html);
            Assert.DoesNotContain("display: none", html);
        }

        [Fact]
        public void EmptyListViewUrlAsksForOne()
        {
            Assert.Contains("Please specify valid site relative list view URL", Site.Get("WebUrl=sub&ListViewUrl="));
        }

        /// <summary>
        /// One case misses the web and the other misses the view, and both must give the same
        /// settings echo and message.
        /// </summary>
        [Theory]
        [InlineData("nope", "Lists/Tasks/AllItems.aspx")]
        [InlineData("sub", "Lists/Nope/AllItems.aspx")]
        public void MissingWebOrViewShowsSettingsAndError(string webUrl, string listViewUrl)
        {
            string html = Site.Get("WebUrl=" + webUrl + "&ListViewUrl=" + listViewUrl);
            Assert.Contains("WebUrl=" + webUrl + "<br />ListViewUrl=" + listViewUrl + "<br />", html);
            Assert.Contains("ex.Message=", html);
            Assert.Contains("The list view may not exist in the specified sub site.", html);
        }

        [Fact]
        public void UserWithoutViewRightsSeesNothingOfTheList()
        {
            string html = Site.Get("WebUrl=sub&ListViewUrl=Lists/Salaries/AllItems.aspx");
            Assert.Contains("No view rights over list view (Lists/Salaries/AllItems.aspx)", html);
            // Checks that no list data leaks alongside the rights message.
            Assert.DoesNotContain("Alice", html);
        }
    }
}
