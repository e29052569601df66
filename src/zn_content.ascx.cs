/*
 * Shows one news_tab article chosen by the id query value, next to a search control and a list
 * control. It also builds previous/next links among the rows whose news_lei is '指南'. pre_fun is
 * public and returns an HTML anchor string rather than binding anything.
 */
using System;
using System.Data;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using FreeTextBoxControls;

namespace solneren
{
	/// <summary>
	///	zn_content 的摘要说明。
	/// </summary>
	public class zn_content : System.Web.UI.UserControl
	{
		protected System.Web.UI.WebControls.Repeater Repeater1;
		protected System.Web.UI.WebControls.PlaceHolder PlaceHolder2;

		protected System.Web.UI.WebControls.PlaceHolder PlaceHolder1;

	
		private void Page_Load(object sender, System.EventArgs e)
		{
			PlaceHolder2.Controls.Clear();
			PlaceHolder2.Controls.Add(LoadControl("search.ascx"));
			
			// Without an id the repeater is left unbound and shows no article.
			if (Request.QueryString["id"]!=null)
				data_bind(Request.QueryString["id"].ToString());

			PlaceHolder1.Controls.Clear();
			PlaceHolder1.Controls.Add(LoadControl("zn_list3.ascx"));

		}

		#region 绑定数据
		private void data_bind(string tab_id)
		{
			System.Data.OleDb.OleDbConnection objConn=db2.CreateConnection();
			objConn.Open();
			string sql="select * from news_tab where id=?";
			System.Data.OleDb.OleDbDataAdapter myda=new System.Data.OleDb.OleDbDataAdapter(sql,objConn);
			// OleDb binds parameters by position, so the "@id" name is not matched against the ?
			// placeholder, and the string id is converted to an integer when the command runs.
			myda.SelectCommand.Parameters.Add("@id",System.Data.OleDb.OleDbType.Integer).Value=tab_id;
			DataSet ds=new DataSet();
			myda.Fill(ds,"rong");
			Repeater1.DataSource=ds.Tables["rong"].DefaultView;
			Repeater1.DataBind();

			objConn.Close();
		}
		#endregion

		#region 前篇与后篇
		public string pre_fun(string tab_id, int lei_int)
		{
			System.Data.OleDb.OleDbConnection objConn=db2.CreateConnection();
			objConn.Open();
			string sql,return_str="";

			// Reads every '指南' row in display order, so neighbours are found by row position, not
			// by id arithmetic.
			sql="select * from news_tab where news_lei='指南' order by  sort_num desc, id desc";
	
			System.Data.OleDb.OleDbDataAdapter myda=new System.Data.OleDb.OleDbDataAdapter(sql,objConn);
			DataSet ds=new DataSet();
			myda.Fill(ds,"rong");
			DataTable myDataTable = ds.Tables["rong"];
			
			for (int i=0; i<myDataTable.Rows.Count; i++)
			{
				// Column 0 is compared with tab_id as text and supplies the link id, and column 1
				// supplies the link text. With ids 9, 7, 4 in that order and tab_id "7", lei_int
				// -1 links to 9 and lei_int 1 links to 4; at the first or last row "没有了" is
				// returned instead. An unmatched id, or a lei_int other than -1 or 1, returns the
				// empty string.
				if (tab_id==myDataTable.Rows[i].ItemArray[0].ToString())
				{
					if (lei_int==-1)
						if (i==0)
							return_str="没有了";
						else
							return_str="<a href='./orderzn.aspx?id="+myDataTable.Rows[i+lei_int].ItemArray[0].ToString()+"'>"+myDataTable.Rows[i+lei_int].ItemArray[1].ToString()+"</a>";
					if (lei_int==1)
						if (i==myDataTable.Rows.Count-1)
							return_str="没有了";
						else
							return_str="<a href='./orderzn.aspx?id="+myDataTable.Rows[i+lei_int].ItemArray[0].ToString()+"'>"+myDataTable.Rows[i+lei_int].ItemArray[1].ToString()+"</a>";
				}

			}

			objConn.Close();

			return return_str;
		}
		#endregion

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
