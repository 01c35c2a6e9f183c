<%@ Control Language="C#" AutoEventWireup="true" Inherits="LanmeTia.ListViewNoHeaderUserControl" %>
<asp:Label ID="Label1" runat="server" />
