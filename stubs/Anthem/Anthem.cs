// Stand-in for the Anthem.NET AJAX controls, which no registry serves: each control the pages name
// derives from its System.Web.UI.WebControls namesake and adds UpdateAfterCallBack. The pages post
// back whole (AutoPostBack in the markup) instead of calling back, so the flag has nothing to do.
using System;
using System.Web;
using System.Web.UI;

namespace Anthem
{
    public class Button : System.Web.UI.WebControls.Button { public bool UpdateAfterCallBack { get; set; } }
    public class Calendar : System.Web.UI.WebControls.Calendar { public bool UpdateAfterCallBack { get; set; } }
    public class CheckBox : System.Web.UI.WebControls.CheckBox { public bool UpdateAfterCallBack { get; set; } }
    public class DropDownList : System.Web.UI.WebControls.DropDownList { public bool UpdateAfterCallBack { get; set; } }
    public class GridView : System.Web.UI.WebControls.GridView { public bool UpdateAfterCallBack { get; set; } }
    public class ImageButton : System.Web.UI.WebControls.ImageButton { public bool UpdateAfterCallBack { get; set; } }
    public class Label : System.Web.UI.WebControls.Label { public bool UpdateAfterCallBack { get; set; } }
    public class Panel : System.Web.UI.WebControls.Panel { public bool UpdateAfterCallBack { get; set; } }
    public class RangeValidator : System.Web.UI.WebControls.RangeValidator { public bool UpdateAfterCallBack { get; set; } }
    public class RequiredFieldValidator : System.Web.UI.WebControls.RequiredFieldValidator { public bool UpdateAfterCallBack { get; set; } }
    public class TextBox : System.Web.UI.WebControls.TextBox { public bool UpdateAfterCallBack { get; set; } }
    public class ValidationSummary : System.Web.UI.WebControls.ValidationSummary { public bool UpdateAfterCallBack { get; set; } }

    public static class Manager
    {
        public static void RegisterStartupScript(Type type, string key, string script, bool addScriptTags)
        {
            ((Page)HttpContext.Current.Handler).ClientScript.RegisterStartupScript(type, key, script, addScriptTags);
        }
    }
}
