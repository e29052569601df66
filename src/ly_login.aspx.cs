/*
 * Admin login page for the guestbook. Button1_Click looks up admin_tab using the entered name, the
 * MD5 hash of the entered password, and an admin_manage value that contains ly. A match sets the
 * GuestBookAdmin cookie to yes and sends the browser to news.aspx?action=ly. Every outcome is
 * reported through inline script, so any navigation after a click happens in the browser.
 */
namespace solneren
{
    using System;
    using System.Web;
    using System.Web.Security;
    using System.Web.UI;
    using System.Web.UI.WebControls;
    using System.Web.UI.HtmlControls;
    using System.Data.OleDb;

    /// <summary>
    ///Web窗体页ly_login 的摘要说明。
    /// </summary>
    public class ly_login : System.Web.UI.Page
    {
        protected System.Web.UI.WebControls.TextBox user_name;
        protected System.Web.UI.WebControls.TextBox user_pwd;
        protected System.Web.UI.WebControls.Button Button1;

        private void Page_Load(object sender, System.EventArgs e)
        {
            // 在此处放置用户代码以初始化页面
        }

        #region Web 窗体设计器生成的代码
        protected override void OnInit(EventArgs e)
        {
            //
            // CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
            //
            InitializeComponent();
            base.OnInit(e);
        }
		
        /// <summary>
        /// 设计器支持所需的方法 - 不要使用代码编辑器修改
        /// 此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.Button1.Click += new System.EventHandler(this.Button1_Click);
            this.Load += new System.EventHandler(this.Page_Load);

        }
        #endregion

        private void btnLogin_Click(object sender, System.EventArgs e)
        {

        }

        private void Button1_Click(object sender, System.EventArgs e)
        {
            // Only fields that are exactly empty are refused; whitespace-only input goes on to the
            // database lookup.
            if ((user_name.Text == "") || (user_pwd.Text == ""))
            {
                Response.Write("<script language='javascript'>alert('请填写完整!!');history.go(-1);</script>");
            }
            else
            {
                OleDbConnection conn;
                string sqltmp;
                conn = db2.CreateConnection();
                conn.Open();
                
                // The ? markers are positional, so the name parameter must be added before the
                // password one. LIKE '%ly%' admits any account whose admin_manage contains ly
                // anywhere in its text.
                sqltmp = "select * from admin_tab where admin_name=? and admin_pwd=? and admin_manage like '%ly%'";
                                      
                OleDbCommand cmd1 = new OleDbCommand(sqltmp, conn);
                cmd1.Parameters.Add(new OleDbParameter("@admin_name", user_name.Text));
                // admin_pwd must hold the hex MD5 digest in the form
                // HashPasswordForStoringInConfigFile produces, not the plain password.
                cmd1.Parameters.Add(new OleDbParameter("@admin_pwd", FormsAuthentication.HashPasswordForStoringInConfigFile(user_pwd.Text, "md5")));
                OleDbDataReader odr = cmd1.ExecuteReader();
                if (odr.Read() == false)

                {
                    odr.Close();
                    Response.Write("<script language='javascript'>alert('用户名或密码错误!!(或者您没有足够的权限!)');history.go(-1);</script>");
                }
                else
                {
                    odr.Close();
                    // No expiry is set, so this is a session cookie; ly_logout overwrites it with
                    // no.
                    Response.Cookies["GuestBookAdmin"].Value = "yes";
                    Response.Write("<script language='javascript'>alert('登陆成功!!');</script>");
                    Response.Write("<script language='javascript'>window.location.href='./news.aspx?action=ly';</script>");

                }
                conn.Close();
            }
        }
    }
}
