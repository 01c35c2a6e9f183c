<%@ Page Language="C#" %>
<%@ Register TagPrefix="LanmeTia" Namespace="LanmeTia" Assembly="LanmeTia" %>
<script runat="server">
    // Stands in for the tool pane.
    protected void Page_Init(object sender, EventArgs e)
    {
        Part.WebUrl = Request.QueryString["WebUrl"] ?? string.Empty;
        Part.ListViewUrl = Request.QueryString["ListViewUrl"] ?? string.Empty;
        Part.ShowHeader = Convert.ToBoolean(Request.QueryString["ShowHeader"]);
    }

    // Renders the part's child controls, as a web part zone does.
    protected override void Render(HtmlTextWriter writer)
    {
        foreach (Control child in ((Control)Part).Controls) child.RenderControl(writer);
    }
</script>
<LanmeTia:ListViewNoHeader ID="Part" runat="server" />
