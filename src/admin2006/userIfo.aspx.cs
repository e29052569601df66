/*
 * Shows one user's records to an administrator. Page_Load first runs cookie checks, and each
 * failed check writes a script alert with a redirect or history.back and ends the response. The
 * checks require admin_user and admin_lei to be present and not "no", admin_lei to be "0", and
 * admin_limit to be present, not "no" and not "待分配". Only on a first, non-postback request with a
 * userid query value does Bind_rptList run, filling Repeater1 from users_tab and Repeater2 from
 * user_group.
 */
namespace solneren.admin2006
{
	using System;
	using System.Data;
	using System.Web;
	using System.Web.UI.WebControls;
	using System.Web.UI.HtmlControls;
	using System.Data.OleDb;


	/// <summary>
	///		userIfo 的摘要说明。
	///	</summary>
	public class userIfo : System.Web.UI.Page
	{
		protected System.Web.UI.WebControls.Repeater Repeater1;
		protected System.Web.UI.WebControls.Repeater Repeater2;
		private void Page_Load(object sender, System.EventArgs e)
		{
			// Response.End stops the page here, so the later code never runs when the cookie is
			// missing.
			if(Request.Cookies["admin_user"] == null || Request.Cookies["admin_user"].Value == "no")
			{
				Response.Cookies["admin_user"].Value = "no";
				Response.Write("<script language='javascript'>alert('您还没有登陆,请先登陆！');window.location.href='./login.aspx';</script>");
				Response.End();
			}
			if(Request.Cookies["admin_lei"] == null || Request.Cookies["admin_lei"].Value == "no")
			{
				Response.Write("<script language='javascript'>alert('您还没有登陆,请先登陆！');window.location.href='./login.aspx';</script>");
				Response.End();
			}
			string temp1_lei=Request.Cookies["admin_lei"].Value;
			// Only an admin_lei of exactly "0" passes. Any other value is sent back with
			// history.back.
			if (temp1_lei!="0")
			{
				Response.Write("<script language='javascript'> window.alert('对不起！您的权限不够，只能管理订单！');history.back();</script>");
				Response.End();
			}
			//*****************店长辖下权限********************
			string limit_lei="待分配";
			if (limit_lei!="no")
			{
				if(Request.Cookies["admin_limit"] == null || Request.Cookies["admin_limit"].Value == "no")
				{
					Response.Write("<script language='javascript'>alert('您还没有登陆,请先登陆！');window.location.href='./login.aspx';</script>");
					Response.End();
				}

				string temp1=Request.Cookies["admin_limit"].Value;
				if (temp1==limit_lei)
				{
					Response.Write("<script language='javascript'> window.alert('对不起！您的辖下没有分店可管理！');window.location.href='./help.aspx'</script>");
					Response.End();
				}
			}
			//*****************管理权限结束********************
			if (!IsPostBack)
			{
				// The userid value is passed on as text. A missing value leaves both repeaters
				// unbound.
				string id_str=Request.QueryString["userid"];
				if ( id_str!=null)
					Bind_rptList(Convert.ToString(id_str));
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
		/// <summary>
		/// Both queries pass the same value as a positional OleDb parameter. It is matched to
		/// users_tab.username in the first query and to user_group.userid in the second, and both
		/// share the one open connection.
		/// </summary>
		private void Bind_rptList(string ord_num)
		{
			string str;
			OleDbConnection objConnection=db.CreateConnection();//连数据库
			objConnection.Open();
			str="Select * From users_tab where username=?";	
			OleDbDataAdapter myDataAdapter= new OleDbDataAdapter(str,objConnection);
			myDataAdapter.SelectCommand.Parameters.Add(new OleDbParameter("?", ord_num));
			DataSet ds = new DataSet();
			myDataAdapter.Fill(ds);
			Repeater1.DataSource=ds.Tables[0].DefaultView;
			Repeater1.DataBind();
			
			str="Select * From user_group where userid=?";	
			OleDbDataAdapter myDataAdapter2= new OleDbDataAdapter(str,objConnection);
			myDataAdapter2.SelectCommand.Parameters.Add(new OleDbParameter("?", ord_num));
			DataSet ds2 = new DataSet();
			myDataAdapter2.Fill(ds2);
			Repeater2.DataSource=ds2.Tables[0].DefaultView;
			Repeater2.DataBind();

			objConnection.Close();//关闭数据库
		}

	}
}
