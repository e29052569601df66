/*
 * Shows the signed-in user's name, balance, points and store from the cookies that the login
 * control sets, shortening the store name to 8 characters.
 */
namespace solneren
{
    using System;
    using System.Web;
    using System.Web.UI.WebControls;
    using System.Web.UI.HtmlControls;

    public class login2 : System.Web.UI.UserControl
    {
        protected System.Web.UI.WebControls.Label Label2;
        protected System.Web.UI.WebControls.Label Label3;
        protected System.Web.UI.WebControls.Label Label4;
        protected System.Web.UI.WebControls.Label Label5;

        protected System.Web.UI.WebControls.Label Label1;

        private void Page_Load(object sender, System.EventArgs e)
        {
            // Expects the username, u_money and u_cent cookies to exist. Request.Cookies returns
            // null for a missing cookie, so reading .Value would throw.
            Label1.Text=Request.Cookies["username"].Value;
            Label2.Text=Request.Cookies["u_money"].Value;
            Label3.Text=Request.Cookies["u_cent"].Value;
            // A store name longer than 8 characters keeps only its first 8; a 10-character name
            // loses its last 2.
            if(Request.Cookies["store_name"]==null)//没有所属分店
                Label5.Text="";
            else if(Request.Cookies["store_name"].Value.Length>8)
                Label5.Text=Request.Cookies["store_name"].Value.Remove(8,(Request.Cookies["store_name"].Value.Length-8)).ToString();
            else
                Label5.Text=Request.Cookies["store_name"].Value.ToString();
        }

        #region Web 窗体设计器生成的代码
        override protected void OnInit(EventArgs e)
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
            this.Load += new System.EventHandler(this.Page_Load);

        }
        #endregion
    }
}
