/*
 * Renders a user control that places the search control in its placeholder and binds a repeater to
 * the com_content values of the set_all table, using a connection from db2 that it opens and
 * closes on each load.
 */
namespace solneren
{
	using System;
	using System.Data;
	using System.Web;
	using System.Web.UI.WebControls;
	using System.Web.UI.HtmlControls;
    using System.Data.OleDb;

	/// <summary>
	///		com 的摘要说明。
	/// </summary>
	public class com : System.Web.UI.UserControl
	{
		protected System.Web.UI.WebControls.PlaceHolder PlaceHolder1;
		protected System.Web.UI.WebControls.Repeater rptList;

		private void Page_Load(object sender, System.EventArgs e)
		{
			// Clearing first keeps exactly one search control in the placeholder even if it
			// already holds children when the load handler runs.
			PlaceHolder1.Controls.Clear();
			PlaceHolder1.Controls.Add( LoadControl("search.ascx") );
            OleDbConnection mycn=db2.CreateConnection();	
            mycn.Open();
			string strSql = "select com_content from set_all";
			OleDbDataAdapter dcmd = new OleDbDataAdapter(strSql,mycn);
			DataSet ds = new DataSet();
			// The name rong is only the key used to read the filled table back on the next line.
			dcmd.Fill(ds,"rong");
			rptList.DataSource = ds.Tables["rong"].DefaultView;
			rptList.DataBind();
			mycn.Close();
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
