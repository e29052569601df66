/*
 * Runs the login and permission checks for pages that supply their settings in the query string
 * instead of as constants. manage_str names a permission code that must appear in the admin_manage
 * cookie, and manager_lei names an admin ID that is turned away when it equals the admin_limit
 * cookie. Each check runs only when its parameter is present, and a failed check ends the response
 * after an alert.
 */
using System;
using System.Data.OleDb;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;


namespace solneren.admin2006
{
	/// <summary>
	/// check_admin aspx页面的权限验证工作被放到此文件中。
	/// </summary>
	public class check_admin : System.Web.UI.Page
	{
		
		private void Page_Load(object sender, System.EventArgs e)
		{
			//控制管理员的权限部份:如果当前页面不允许当前浏览则输出错误信息！
			//写入防止用户非法登陆的验证代码
			if(Request.Cookies["admin_user"]==null || Request.Cookies["admin_user"].Value=="no" ) 
			{
				Response.Cookies["admin_user"].Value = "no"; 
				Response.Write("<script language='javascript'>alert('您还没有登陆,请先登陆！');window.location.href='./login.aspx';</script>");
				Response.End();
			}
			
			//从URL栏中获得管理范围的管理员管理范围数
			string str;
			str=Request.QueryString["manage_str"];
			// Without manage_str the permission check is skipped, and only the login check
			// applies.
			if(str!=null)
			{


				if(Request.Cookies["admin_manage"]==null || Request.Cookies["admin_manage"].Value=="no" ) 
				{
					Response.Write("<script language='javascript'>alert('您还没有登陆,请先登陆！');window.location.href='./login.aspx';</script>");
					Response.End();
				}

				string str_manage;
				str_manage=Request.Cookies["admin_manage"].Value;


				// This is a substring search: the code passes when it occurs anywhere in the
				// cookie value.
				if(str_manage.IndexOf(str,0)<0)
				{
					Response.Write("<script language='javascript'> window.alert('对不起！您的权限不够，请与管理员联系！');history.back();</script>");
					Response.End();
				}
			} 


			//控制管理员的权限部份:如果当前页面不允许当前浏览则输出错误信息！
			//从URL栏中获得辖下管理员的ID
			//QueryString/manager_lei

			string str_admin;
			str_admin=Request.QueryString["manager_lei"];
				
			if(str_admin!=null)
			{
				if(Request.Cookies["admin_limit"]==null || Request.Cookies["admin_limit"].Value=="no" ) 
				{
					Response.Write("<script language='javascript'>alert('您还没有登陆,请先登陆！');window.location.href='./login.aspx';</script>");
					Response.End();
				}
                
				
				String str_limit;
				str_limit=Request.Cookies["admin_limit"].Value;


				// A matching ID is sent to help.aspx; any other admin_limit value passes.
				if(str_limit==str_admin)
				{
					Response.Write("<script language='javascript'> window.alert('对不起！您的辖下没有分店可管理！');window.location.href='./help.aspx'</script>");
					Response.End();
				}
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
