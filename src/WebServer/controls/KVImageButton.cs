/*
 * Adds an operate code to the standard ImageButton and registers the button with its page during
 * Init when that page implements IPermissionPage. The page later reads the code and calls
 * SetVisible to show or hide the image button.
 */
using System;
using System.ComponentModel;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace zenlerio
{
    [ToolboxData("<{0}:KVImageButton runat=server></{0}:KVImageButton>")]
    public class KVImageButton : ImageButton, IPermissionControl
    {
        #region 成员
        /// <summary>
        /// Held only for the current request rather than in view state. It is null when the markup
        /// gives no OperateCode.
        /// </summary>
        private string _pcode;
        #endregion

        #region 属性
        [Description("控件操作代码，标识该控件是 增加【ADD】，删除【DEL】，修改【EDIT】"), DefaultValue("")]
        public string OperateCode
        {
            get
            {
                return _pcode;
            }
            set
            {
                _pcode = value;
            }
        }
        #endregion

        #region 功能函数
        public string GetOperateCode()
        {
            return _pcode;
        }

        public void SetVisible(bool isVisible)
        {
            Visible = isVisible;
        }
        #endregion

        #region 覆盖事件
        protected override void OnInit(EventArgs e)
        {
            base.OnInit(e);

            // 如果当前页面是权限页面,则注册
            IPermissionPage permissionPage = Page as IPermissionPage;
            // Without IPermissionPage the button is not registered, and nothing here changes its
            // visibility.
            if (permissionPage != null)
            {
                permissionPage.RegisterPermissionControl(this);
            }
        }
        #endregion
    }
}
