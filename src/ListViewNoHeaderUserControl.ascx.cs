using System;
using System.IO;
using System.Web;
using System.Web.UI.WebControls;
using System.Web.UI;
using Microsoft.SharePoint;

namespace LanmeTia
{
    /// <summary>
    /// Renders one list view from the configured web into Label1, or a message in its place when
    /// settings are empty, wrong or not permitted.
    /// </summary>
    public class ListViewNoHeaderUserControl : UserControl
    {
        /// <summary>
        /// Label1 carries both the rendered view HTML and any message, so every message must be
        /// HTML-encoded wherever it includes a setting.
        /// </summary>
        protected Label Label1;

        //Web Part Properties

        //Destination Site Web URL
        public string WebUrl { get; set; }

        //Site relative URL of the list view
        public string ListViewUrl { get; set; }

        public bool ShowHeader { get; set; }

        #region Private Subroutines
        private void showMessage(string strMessage)
        {
            Label1.Text = strMessage;
            Label1.Visible = true;
        }

        /// <summary>
        /// Check view rights over list
        /// </summary>
        /// <returns></returns>
        private bool checkViewRightOverList()
        {
            // Stays false unless the permission check runs and passes, so an unfound view never
            // counts as viewable.
            bool boolReturn = false;
            // Elevation lets the view and list be opened even when the user cannot, while the
            // check still runs against the real current user taken from the request context.
            SPSecurity.RunWithElevatedPrivileges(delegate()
            {
                using (SPSite oSite = new SPSite(SPContext.Current.Site.ID))
                {

                    using (SPWeb oWeb = oSite.OpenWeb(WebUrl))
                    {
                        try
                        {
                            SPView oView = oWeb.GetViewFromUrl(this.ListViewUrl);

                            SPList oList = oView.ParentList;

                            // Only ViewListItems is tested; the user is read from SPContext, not
                            // from the elevated web.
                            if (oList.DoesUserHavePermissions(SPContext.Current.Web.CurrentUser, SPBasePermissions.ViewListItems))
                            {
                                boolReturn = true;
                            }
                        }
                        catch (System.Exception ex)
                        {
                            // Any failure inside the check, such as a missing view, reaches
                            // Page_Load's catch as this exception.
                            throw new InvalidDataException("Invalid list structure", ex);
                        }
                    }
                }
            });
            return boolReturn;
        }

        #endregion

        protected void Page_Load(object sender, EventArgs e)
        {
            try
            {
                //Default Web URL
                using (SPSite oSite = new SPSite(SPContext.Current.Site.ID))
                {

                    using (SPWeb oWeb = oSite.OpenWeb(WebUrl))
                    {
                        //Empty List Name/URL? Show a message
                        if (string.IsNullOrEmpty(ListViewUrl))
                        {
                            showMessage("Please specify valid site relative list view URL. Current value is (" + HttpUtility.HtmlEncode(ListViewUrl) + ")");
                            return;
                        }
                        // A leading slash is removed once, before both the permission check and
                        // the render use the URL, so both see the same value.
                        if (ListViewUrl.StartsWith("/")) ListViewUrl = ListViewUrl.Substring(1);
                        // The permission check comes before rendering; without it the view would
                        // be rendered for users who may not read its items.
                        if (!checkViewRightOverList())
                        {
                            showMessage("Web: " + HttpUtility.HtmlEncode(WebUrl) + "<br />No view rights over list view (" + HttpUtility.HtmlEncode(ListViewUrl) + ")");
                            return;
                        }
                        SPView oListView = oWeb.GetViewFromUrl(ListViewUrl);
                        if (oListView == null)
                        {
                            showMessage("Please specify valid site relative list view URL. Current value is (" + HttpUtility.HtmlEncode(ListViewUrl) + ")");
                            return;
                        }

                        //Render List View As HTML
                        string HTML = oListView.RenderAsHtml(/*workspaceMode*/false, /*renderStandalone*/false, /*docLibUrl*/ListViewUrl);

                        if (!ShowHeader)
                        {
                            // Hides the header row by exact attribute text; if the rendered markup
                            // spells the class differently, the header stays visible.
                            HTML = HTML.Replace("class=\"ms-viewheadertr\"", "class=\"ms-viewheadertr\" style=\"display: none\"");
                        }

                        Label1.Text = HTML;
                    }
                }
            }
            catch (System.Exception ex)
            {
                // Shows the settings, exception message and stack trace to the user, all
                // HTML-encoded.
                showMessage("WebUrl=" + HttpUtility.HtmlEncode(WebUrl) + "<br />ListViewUrl=" + HttpUtility.HtmlEncode(ListViewUrl) + "<br />ShowHeader=" + ShowHeader + "<br />ex.Message=" + HttpUtility.HtmlEncode(ex.Message) + "<br />ex.StackTrace=" + HttpUtility.HtmlEncode(ex.StackTrace) + "<br />The list view may not exist in the specified sub site.");
            }
        }
    }
}
