/*
 * Lists the current visitor's rows from order_temp in DataGrid1, newest id first, matching userid
 * against the value of the username cookie. Visitors without that cookie, or with the value no,
 * are sent to index.aspx.
 */
namespace solneren
{
	using System;
	using System.Data;
	using System.Web;
	using System.Web.SessionState;
	using System.Web.UI;
	using System.Web.UI.WebControls;
	using System.Web.UI.HtmlControls;
	using System.Data.OleDb;

	/// <summary>
	///Web窗体页orderRecord 的摘要说明。
	/// </summary>
	public class orderRecord : System.Web.UI.Page
	{

		protected System.Web.UI.HtmlControls.HtmlForm Form1;

		protected System.Web.UI.WebControls.DataGrid DataGrid1;

		private void Page_Load(object sender, System.EventArgs e)
		{
			// 在此处放置用户代码以初始化页面
			if ((Request.Cookies["username"] == null) || (Request.Cookies["username"].Value == "no"))
			{
				Response.Write("<script language='javascript'>alert('您还“没有登陆”，请先登陆!')</script>");
				// Redirect with one argument ends the request, so the lookup below runs only for a
				// visitor with a signed-in cookie.
				Response.Redirect("./index.aspx");
				Response.End();
			}
			OleDbConnection conn;
			string sqltmp;
			conn = db2.CreateConnection();
			conn.Open();
			//' Create instance of DataSet
			string userid = Request.Cookies["username"].Value;
			sqltmp = "select * from order_temp where userid=?";
			OleDbDataAdapter da2 = new OleDbDataAdapter(sqltmp,conn);
			// The ? placeholder keeps the cookie text out of the SQL string.
			da2.SelectCommand.Parameters.Add(new OleDbParameter("@userid", userid));
	        DataSet ds3 = new DataSet();
	        da2.Fill(ds3,"rong");
	        // Sorting happens on the in-memory DataView, not in the query.
	        ds3.Tables["rong"].DefaultView.Sort = "id desc"; 
	        DataGrid1.DataSource = ds3.Tables["rong"].DefaultView;
	        DataGrid1.DataBind();
	        conn.Close();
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
