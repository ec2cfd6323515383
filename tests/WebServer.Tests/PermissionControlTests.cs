/*
 * Tests that the KV button, link button, hyperlink and image button controls appear on a page
 * implementing IPermissionPage only when their operate code is granted, and render normally on a
 * plain page. PlainPage adds the given controls and runs the page lifecycle against an in-memory
 * request, returning the HTML. PermissionPage records each control that registers with it and, at
 * Load, sets visibility by comparing each code with one granted code.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using Xunit;

namespace zenlerio.Tests
{
    // 普通页面：不是权限页面，只放入控件并渲染
    public class PlainPage : Page
    {
        /// <summary>
        /// Controls are added in argument order, which is the order the registration assertion
        /// expects.
        /// </summary>
        public PlainPage(params Control[] controls)
        {
            foreach (Control control in controls)
            {
                Controls.Add(control);
            }
        }

        // 不用 HtmlForm 渲染控件
        public override void VerifyRenderingInServerForm(Control control)
        {
        }

        public string Render()
        {
            StringWriter writer = new StringWriter();
            // ProcessRequest runs the lifecycle synchronously, including Load and Render, so all
            // output is in writer before it is read.
            ProcessRequest(new HttpContext(new HttpRequest("", "http://localhost/Default.aspx", ""), new HttpResponse(writer)));
            return writer.ToString();
        }
    }

    // 权限页面：在 Load 时只显示授予的操作代码
    public class PermissionPage : PlainPage, IPermissionPage
    {
        private readonly string _grantedCode;
        public readonly List<IPermissionControl> Registered = new List<IPermissionControl>();

        public PermissionPage(string grantedCode, params Control[] controls) : base(controls)
        {
            _grantedCode = grantedCode;
        }

        public void RegisterPermissionControl(IPermissionControl control)
        {
            Registered.Add(control);
        }

        public void SetOperateControlState()
        {
            foreach (IPermissionControl control in Registered)
            {
                // This is an exact, case-sensitive match: with granted code "ADD", a control coded
                // "ADD" is shown and one coded "DEL" is hidden.
                control.SetVisible(control.GetOperateCode() == _grantedCode);
            }
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            // This runs after base.OnLoad and before rendering, so visibility is set in time for
            // Render.
            SetOperateControlState();
        }
    }

    public class PermissionControlTests
    {
        public static IEnumerable<object[]> Controls()
        {
            // Each row pairs a factory taking an operate code with markup expected only when that
            // control is rendered.
            yield return new object[] { (Func<string, WebControl>)(code => new KVButton { OperateCode = code }), "type=\"submit\"" };
            yield return new object[] { (Func<string, WebControl>)(code => new KVLinkButton { OperateCode = code }), "__doPostBack" };
            yield return new object[] { (Func<string, WebControl>)(code => new KVHyperLink { OperateCode = code, NavigateUrl = "edit.aspx" }), "href=\"edit.aspx\"" };
            yield return new object[] { (Func<string, WebControl>)(code => new KVImageButton { OperateCode = code }), "type=\"image\"" };
        }

        [Theory]
        [MemberData(nameof(Controls))]
        public void PermissionPageShowsOnlyGrantedControls(Func<string, WebControl> create, string rendered)
        {
            WebControl granted = create("ADD");
            WebControl denied = create("DEL");
            granted.ID = "granted";
            denied.ID = "denied";
            PermissionPage page = new PermissionPage("ADD", granted, denied);

            string html = page.Render();

            Assert.Equal(new[] { "ADD", "DEL" }, page.Registered.ConvertAll(control => control.GetOperateCode()));
            Assert.Contains(rendered, html);
            Assert.Contains("id=\"granted\"", html);
            // A hidden control emits nothing, so even its id must be absent.
            Assert.DoesNotContain("denied", html);
        }

        [Theory]
        [MemberData(nameof(Controls))]
        public void OrdinaryPageRendersControlAsUsual(Func<string, WebControl> create, string rendered)
        {
            WebControl control = create("ADD");
            control.ID = "add";

            // PlainPage does not implement IPermissionPage, so the control has no permission page
            // to register with and renders as usual.
            string html = new PlainPage(control).Render();

            Assert.Contains(rendered, html);
            Assert.Contains("id=\"add\"", html);
        }
    }
}
