<%@ Page Language="C#" %>
<%@ Implements Interface="zenlerio.IPermissionPage" %>
<%@ Import Namespace="System.Collections.Generic" %>
<%@ Import Namespace="zenlerio" %>
<%@ Register TagPrefix="kv" Namespace="zenlerio" Assembly="WebServer" %>
<script runat="server">
    #region 成员
    private readonly List<IPermissionControl> _controls = new List<IPermissionControl>();
    #endregion

    #region 功能函数
    // 注册权限控件
    public void RegisterPermissionControl(IPermissionControl control)
    {
        _controls.Add(control);
    }

    // 只显示查询字符串 codes（如 ?codes=ADD,EDIT）授予的操作代码
    public void SetOperateControlState()
    {
        string[] codes = (Request.QueryString["codes"] ?? "").Split(',');
        foreach (IPermissionControl control in _controls)
        {
            control.SetVisible(Array.IndexOf(codes, control.GetOperateCode()) >= 0);
        }
    }
    #endregion

    #region 覆盖事件
    protected override void OnLoad(EventArgs e)
    {
        base.OnLoad(e);
        SetOperateControlState();
    }
    #endregion
</script>
<html>
<body>
    <form runat="server">
        <kv:KVButton runat="server" OperateCode="ADD" Text="Add"></kv:KVButton>
        <kv:KVLinkButton runat="server" OperateCode="DEL" Text="Delete"></kv:KVLinkButton>
        <kv:KVHyperLink runat="server" OperateCode="EDIT" NavigateUrl="Default.aspx" Text="Edit"></kv:KVHyperLink>
        <kv:KVImageButton runat="server" OperateCode="EDIT" ImageUrl="edit.png" AlternateText="Edit image"></kv:KVImageButton>
    </form>
</body>
</html>
