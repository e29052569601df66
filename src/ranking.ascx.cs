/*
 * Shows the 6 users with the highest u_cent, with newer ids first on ties, in Repeater1.
 * ranking_num gives each one a running position, and temp_fun1 shortens text.
 */
namespace solneren
{
	using System;
	using System.Data;
	using System.Web;
	using System.Web.UI;
	using System.Web.UI.WebControls;
	using System.Web.UI.HtmlControls;
	using System.Data.OleDb;

	/// <summary>
	///ranking 的摘要说明。
	/// </summary>
	public class ranking : System.Web.UI.UserControl
	{
		protected System.Web.UI.WebControls.Repeater Repeater1;

		/// <summary>
		/// Counter behind ranking_num. A new control instance starts at 0 on each request, so
		/// numbering restarts at 1.
		/// </summary>
		private int i = 0;

		private void Page_Load(object sender, System.EventArgs e)
		{
			// 在此处放置用户代码以初始化页面
			OleDbConnection conn;
			string sqltmp;
			conn = db2.CreateConnection();
			conn.Open();
			//' Create instance of DataSet
			sqltmp = "select top 6 * from users_tab order by u_cent desc,id desc" ;
			OleDbDataAdapter da2 = new OleDbDataAdapter(sqltmp,conn);
	        DataSet ds3 = new DataSet();
	        da2.Fill(ds3,"rong");
	        Repeater1.DataSource = ds3.Tables["rong"].DefaultView;
	        Repeater1.DataBind();
	        conn.Close();
		}

		public string ranking_num()
		{
			// Each call advances the count, so the first call returns 1 and the sixth returns 6.
			i = i	+ 1;
			return i.ToString();
		}

		/// <summary>
		/// Text of 12 or more characters is cut to its first 11; shorter text comes back unchanged.
		/// </summary>
		public string temp_fun1(string temp_str)
		{
			if (temp_str.Length <12)
				return temp_str;
			else
				return temp_str.Substring(0,11);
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
