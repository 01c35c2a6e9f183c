// Stand-in for SharePoint's server object model, which can't be had here: only the members that
// LanmeTia calls. The content database is App_Data/Site.xml under the web application's root,
// read again each time an SPSite is opened; its User attribute stands in for sign-in.
using System;
using System.IO;
using System.Linq;
using System.Text;
using System.Web;
using System.Web.Hosting;
using System.Xml.Linq;

namespace Microsoft.SharePoint
{
    public enum SPBasePermissions
    {
        ViewListItems
    }

    public static class SPSecurity
    {
        public delegate void CodeToRunElevated();

        /// <summary>
        /// Runs the delegate under the caller's identity, unlike SharePoint, which runs it with
        /// elevated rights.
        /// </summary>
        public static void RunWithElevatedPrivileges(CodeToRunElevated code)
        {
            code();
        }
    }

    public class SPContext
    {
        public SPSite Site { get; private set; }
        public SPWeb Web { get; private set; }

        public static SPContext Current
        {
            get
            {
                SPSite oSite = new SPSite();
                return new SPContext { Site = oSite, Web = oSite.OpenWeb(string.Empty) };
            }
        }
    }

    public class SPSite : IDisposable
    {
        private readonly XElement _site;

        internal SPSite()
        {
            _site = XElement.Load(HostingEnvironment.MapPath("~/App_Data/Site.xml"));
        }

        public SPSite(Guid id) : this()
        {
            if (id != ID) throw new FileNotFoundException("There is no site with ID " + id + ".");
        }

        public Guid ID
        {
            get { return new Guid((string)_site.Attribute("ID")); }
        }

        public SPWeb OpenWeb(string url)
        {
            string strUrl = url.StartsWith("/") ? url.Substring(1) : url;
            XElement web = _site.Elements("Web").FirstOrDefault(w => string.Equals((string)w.Attribute("Url"), strUrl, StringComparison.OrdinalIgnoreCase));
            if (web == null) throw new FileNotFoundException("There is no web at /" + strUrl + ".");
            return new SPWeb(web, new SPUser { LoginName = (string)_site.Attribute("User") });
        }

        public void Dispose()
        {
        }
    }

    public class SPUser
    {
        internal string LoginName;
    }

    public class SPWeb : IDisposable
    {
        private readonly XElement _web;

        internal SPWeb(XElement web, SPUser user)
        {
            _web = web;
            CurrentUser = user;
        }

        public SPUser CurrentUser { get; private set; }

        public SPView GetViewFromUrl(string url)
        {
            XElement view = _web.Elements("List").Elements("View").FirstOrDefault(v => string.Equals((string)v.Attribute("Url"), url, StringComparison.OrdinalIgnoreCase));
            return view == null ? null : new SPView(view);
        }

        public void Dispose()
        {
        }
    }

    public class SPList
    {
        private readonly XElement _list;

        internal SPList(XElement list)
        {
            _list = list;
        }

        public bool DoesUserHavePermissions(SPUser user, SPBasePermissions permissions)
        {
            // Ignores the permissions argument and grants any right to a login listed as a Viewer,
            // unlike SharePoint, which checks the rights asked for.
            return _list.Elements("Viewer").Any(v => string.Equals((string)v.Attribute("Login"), user.LoginName, StringComparison.OrdinalIgnoreCase));
        }
    }

    public class SPView
    {
        private readonly XElement _view;

        internal SPView(XElement view)
        {
            _view = view;
        }

        public SPList ParentList
        {
            get { return new SPList(_view.Parent); }
        }

        /// <summary>
        /// A table of the view's fields over the list's items; the arguments change nothing here.
        /// </summary>
        public string RenderAsHtml(bool workspaceMode, bool renderStandalone, string docLibUrl)
        {
            string[] fields = ((string)_view.Attribute("Fields")).Split(';');
            StringBuilder html = new StringBuilder("<table><tr class=\"ms-viewheadertr\">");
            foreach (string field in fields)
            {
                html.Append("<th>").Append(HttpUtility.HtmlEncode(field)).Append("</th>");
            }
            html.Append("</tr>");
            foreach (XElement item in _view.Parent.Elements("Item"))
            {
                html.Append("<tr>");
                foreach (string field in fields)
                {
                    html.Append("<td>").Append(HttpUtility.HtmlEncode((string)item.Attribute(field))).Append("</td>");
                }
                html.Append("</tr>");
            }
            return html.Append("</table>").ToString();
        }
    }
}

namespace Microsoft.SharePoint.Security
{
    // Lets ListViewNoHeader.cs name this namespace.
    internal class SecurityNamespace
    {
    }
}

namespace Microsoft.SharePoint.WebControls
{
    // Lets ListViewNoHeader.cs name this namespace.
    internal class WebControlsNamespace
    {
    }
}
