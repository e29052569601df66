/*
 * On every load, reads the tiao column of all set_all rows into a table named rong and binds it to
 * the repeater. The connection is opened just before the fill and closed once the data is bound.
 */
namespace solneren
{
	using System;
	using System.Data;
	using System.Web;
	using System.Web.UI.WebControls;
	using System.Web.UI.HtmlControls;
	using System.Data.OleDb;

	public class tiao : System.Web.UI.Page
	{
		protected System.Web.UI.WebControls.Repeater Repeater1;

		private void Page_Load(object sender, System.EventArgs e)
		{
			OleDbConnection myConnection = db2.CreateConnection();
			myConnection.Open();
			string strSQL;
			strSQL = "select tiao from set_all ";
			OleDbDataAdapter SqlDa = new OleDbDataAdapter(strSQL,myConnection);
			DataSet ds = new DataSet();
			SqlDa.Fill(ds,"rong");
			Repeater1.DataSource = ds.Tables["rong"].DefaultView;
			Repeater1.DataBind();
			myConnection.Close();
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
