/*
 * Shows the about text. On load it puts search.ascx in PlaceHolder1, reads the about_us column of
 * set_all through db2, and binds those rows to rptList.
 */
namespace solneren
{
	using System;
	using System.Data;
	using System.Data.OleDb;
	using System.Web;
	using System.Web.UI.WebControls;
	using System.Web.UI.HtmlControls;

	/// <summary>
	///		about1 的摘要说明。
	///	</summary>
	public class about1 : System.Web.UI.UserControl
	{
		protected System.Web.UI.WebControls.PlaceHolder PlaceHolder1;
		protected System.Web.UI.WebControls.Repeater rptList;
		private void Page_Load(object sender, System.EventArgs e)
		{
			// 在此处放置用户代码以初始化页面
			PlaceHolder1.Controls.Clear();
			PlaceHolder1.Controls.Add(LoadControl("search.ascx"));
			OleDbConnection objConnection=db2.CreateConnection();//先要打开连接数据库
			objConnection.Open();
			string str_sql="select about_us from set_all";
			OleDbDataAdapter ObjCommand = new OleDbDataAdapter(str_sql,objConnection);    // 创建命令集，filhis
			DataSet objDataSet= new DataSet();
			// Every row of set_all is bound, so the repeater shows one item per row. The table
			// name rong is only the key used to read the table back out of the DataSet.
			ObjCommand.Fill(objDataSet,"rong");
			rptList.DataSource=objDataSet.Tables["rong"].DefaultView;
			rptList.DataBind();
			objConnection.Close();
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
