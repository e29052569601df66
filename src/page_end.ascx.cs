/*
 * Binds every row of set_all to Repeater1 on each load, postbacks included, using a fresh
 * connection that is closed once the data is bound.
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
	///page_end 的摘要说明。
	/// </summary>
	public class page_end : System.Web.UI.UserControl
	{
		protected System.Web.UI.WebControls.Repeater Repeater1;

		private void Page_Load(object sender, System.EventArgs e)
		{
			// 在此处放置用户代码以初始化页面
			OleDbConnection conn;
			string sqltmp;
			conn = db2.CreateConnection();
			conn.Open();
			//' Create instance of DataSet
			sqltmp = "select * from set_all " ;
			OleDbDataAdapter da2 = new OleDbDataAdapter(sqltmp,conn);
	        DataSet ds3 = new DataSet();
	        // Fill loads all rows into the table named rong, so the repeater reads from memory and
	        // the connection can be closed right after binding.
	        da2.Fill(ds3,"rong");
	        Repeater1.DataSource = ds3.Tables["rong"].DefaultView;
	        Repeater1.DataBind();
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
