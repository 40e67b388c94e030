using System;
using System.Web.UI;

/// <summary>
/// The guard of every admin page (Controls/YX_CheckLogin.ascx): without a logged-in admin it sends
/// the browser to the login page before the page does any work.
/// </summary>
public class Admin_YX_CheckLogin : UserControl
{
    protected override void OnInit(EventArgs e)
    {
        base.OnInit(e);
        if (Session["YX_Admin"] == null)
        {
            Response.Redirect("/admin/index.aspx", true);
        }
    }
}

/// <summary>
/// The admin pages' footer (Controls/Admin_Btm.ascx).
/// </summary>
public class Admin_Admin_Btm : UserControl
{
}
