/*
 * Entry page of the admin area. It redirects to login.aspx unless an admin_user cookie exists and
 * check_lei.check_admin accepts its value. It then sends the user to allorders.aspx with an alert
 * when check_lei.v_test returns false.
 */
using System;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;

namespace solneren.admin2006
{
	/// <summary>
	/// index 的摘要说明。
	/// </summary>
	public class index : System.Web.UI.Page
	{

		private void Page_Load(object sender, System.EventArgs e)
		{
			//判断是否已登陆
			if(Request.Cookies["admin_user"]==null)
				Response.Redirect("./login.aspx");//如果没有登陆跳转到登陆页面
			else
			{
				string values=Request.Cookies["admin_user"].Value;
				// Response.Redirect ends the response, so the test-version check only runs for
				// accepted cookies.
				if(!check_lei.check_admin(values))
						Response.Redirect("./login.aspx");
			}
			//判断是否为测试版
			if(!check_lei.v_test())
			{
				Response.Write("<script language='javascript'>alert('您现在使用的是测试版，用户或是订单数量超过10，请删除部分用户或订单后再测试功能');location.href='./allorders.aspx';</script>");
				Response.End();
			}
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
