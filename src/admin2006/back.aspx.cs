/*
 * Restores the database file after the login and permission checks. On a first request with
 * back=solneren, it replaces solneren.aspx in ../database/ with a copy of back.aspx from the same
 * folder.
 */
using System;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;


namespace solneren.admin2006
{
	/// <summary>
	/// back 的摘要说明。
	/// </summary>
	public class back : System.Web.UI.Page
	{
	
		private void Page_Load(object sender, System.EventArgs e)
		{
			//判断是否已登陆
			if(Request.Cookies["admin_user"]==null || Request.Cookies["admin_user"].Value=="no")
			{
				//写入cookies 准备一个验证值
				Response.Cookies["admin_user"].Value="no";
				Response.Write("<script language='javascript'>alert('您还没有登陆,请先登陆！');window.location.href='./login.aspx';</script>");
				Response.End();
			}
			//判断栏目编号，查找是否有权限
			string mark="16";
			// Permission code "16" is matched as a substring of the admin_manage cookie, so any
			// cookie value that contains it passes.
			if(mark!="no")
			{
				if(Request.Cookies["admin_manage"]==null || Request.Cookies["admin_manage"].Value=="no")
				{
					Response.Write("<script language='javascript'>alert('您还没有登陆,请先登陆！');window.location.href='./login.aspx';</script>");
					Response.End();
				}
				string re=Request.Cookies["admin_manage"].Value;
				if(re.IndexOf(mark,0)<0)
				{
					Response.Write("<script language='javascript'> window.alert('对不起！您的权限不够，请与管理员联系！');history.back();</script>");
					Response.End();
				}

			}
			// 在此处放置用户代码以初始化页面
			if(!IsPostBack)
			{
				string back_bak=Request.QueryString["back"];

				
				if(back_bak=="solneren")
				{				
					string db_file,db_file1;
					db_file=System.Web.HttpContext.Current.Server.MapPath ("../database/")+"solneren.aspx";
					db_file1=System.Web.HttpContext.Current.Server.MapPath ("../database/") +"back.aspx";
					// The old file is deleted first because File.Copy without the overwrite flag
					// throws when the target already exists.
					System.IO.File.Delete(db_file);
					System.IO.File.Copy(db_file1,db_file);
					
					Response.Write ("<script language='javascript'> window.alert('数据库还原成功！');</script>");	
					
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
