/*
 * Defines the contract between pages and controls: controls expose an operate code and accept
 * visibility, and pages collect them and apply their states.
 */
using System.Web;
using System.Web.UI.WebControls;

namespace zenlerio
{
    // 权限控件接口
    public interface IPermissionControl
    {
        void SetVisible(bool isVisible);    // 设置是否可见
        string GetOperateCode();            // 获取操作代码
    }

    // 权限页面接口
    public interface IPermissionPage
    {
        void RegisterPermissionControl(IPermissionControl control);  // 注册权限控件
        void SetOperateControlState();                              // 设置权限控件状态
    }
}
