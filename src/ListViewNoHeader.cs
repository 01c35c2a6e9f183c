using System.ComponentModel;
using System.Web.UI;
using System.Web.UI.WebControls.WebParts;
using System.Xml.Serialization;
using Microsoft.SharePoint;
using Microsoft.SharePoint.Security;
using Microsoft.SharePoint.WebControls;

namespace LanmeTia
{
    /// <summary>
    /// Hosts the user control and passes it the three shared settings.
    /// </summary>
    [ToolboxItemAttribute(false)]
    public class ListViewNoHeader : WebPart
    {
        // Visual Studio might automatically update this path when you change the Visual Web Part project item.
        private const string _ascxPath = @"~/_CONTROLTEMPLATES/LanmeTia/ListViewNoHeader/ListViewNoHeaderUserControl.ascx";
        /// <summary>
        /// Settings start empty, so a new web part shows the empty-URL message until configured.
        /// </summary>
        private string _WebUrl = string.Empty;
        private string _ListViewUrl = string.Empty;
        private bool _ShowHeader = false;

        /// <summary>
        /// Shared personalization stores one value for all users of the page, editable in the tool
        /// pane.
        /// </summary>
        [System.ComponentModel.Category("User Settings")]
        [System.ComponentModel.DisplayName("Site Relative Web URL")]
        [WebBrowsable(true)]
        [WebDisplayName("Web Url")]
        [WebDescription("Site Relative Web URL")]
        [Personalizable(PersonalizationScope.Shared)]
        public string WebUrl
        {
            get { return _WebUrl; }
            set { _WebUrl = value; }
        }

        [System.ComponentModel.DisplayName("Sub Site Relative URL of ListView")]
        [System.ComponentModel.Category("User Settings")]
        [WebBrowsable(true)]
        [WebDisplayName("List View Url")]
        [WebDescription("Sub Site Relative URL of ListView")]
        [Personalizable(PersonalizationScope.Shared)]
        public string ListViewUrl
        {
            get { return _ListViewUrl; }
            set { _ListViewUrl = value; }
        }

        [System.ComponentModel.Category("User Settings")]
        [System.ComponentModel.DisplayName("Show Header")]
        [WebBrowsable(true)]
        [WebDisplayName("Show Header")]
        [WebDescription("Show Header (true or false)")]
        [Personalizable(PersonalizationScope.Shared)]
        public bool ShowHeader
        {
            get { return _ShowHeader; }
            set { _ShowHeader = value; }
        }

        protected override void CreateChildControls()
        {
            // The cast fails if the control at this path does not derive from
            // ListViewNoHeaderUserControl.
            ListViewNoHeaderUserControl control = (ListViewNoHeaderUserControl)Page.LoadControl(_ascxPath);
            // Settings are copied before Controls.Add so they are in place when the control's
            // Page_Load runs.
            control.WebUrl = this.WebUrl;
            control.ListViewUrl = this.ListViewUrl;
            control.ShowHeader = this.ShowHeader;
            Controls.Add(control);
        }
    }
}
