/*
 * Shows one news article. Page_Load puts a search box in PlaceHolder2, binds the news_tab row
 * named by the id query value to Repeater1, and puts a short headline list in PlaceHolder1.
 * pre_fun builds the link to the article before or after the current one.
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
	///news_content 的摘要说明。
	/// </summary>
	public class news_content : System.Web.UI.UserControl
	{
		protected System.Web.UI.WebControls.PlaceHolder PlaceHolder1;
		protected System.Web.UI.WebControls.PlaceHolder PlaceHolder2;
		protected System.Web.UI.WebControls.Repeater Repeater1;

		private void Page_Load(object sender, System.EventArgs e)
		{
			// 在此处放置用户代码以初始化页面
			PlaceHolder2.Controls.Clear();
			PlaceHolder2.Controls.Add(LoadControl("search.ascx"));
			// Without an id the repeater is never bound and shows no items.
			if (Request.QueryString["id"] != null)
				data_bind(Request.QueryString["id"].ToString());
				
			PlaceHolder1.Controls.Clear();
			PlaceHolder1.Controls.Add(LoadControl("news_list3.ascx"));
		}

		private void data_bind(string tab_id)
		{
			OleDbConnection conn;
			string sqltmp;
			conn = db2.CreateConnection();
			conn.Open();
			//' Create instance of DataSet
			sqltmp = "select * from news_tab where id=" + System.Convert.ToInt32(tab_id);
			// Convert.ToInt32 on the line above turns a non-numeric id into a FormatException, so
			// only an integer reaches the SQL text.
			OleDbDataAdapter da2 = new OleDbDataAdapter(sqltmp,conn);
	        DataSet ds3 = new DataSet();
	        da2.Fill(ds3,"rong");
	        Repeater1.DataSource = ds3.Tables["rong"].DefaultView;
	        Repeater1.DataBind();
	        conn.Close();
		}

		/// <summary>
		/// Loads all news rows ordered by sort_num and then id, both descending, and finds tab_id
		/// in the first column. It returns a link to the row before it (lei_int -1) or after it
		/// (lei_int 1), or 没有了 at either end. Example: with ids 9, 7, 4 and tab_id 7, -1 links to 9
		/// and 1 links to 4; tab_id 9 with -1 gives 没有了. An unknown id, or any other lei_int,
		/// returns an empty string.
		/// </summary>
		public string pre_fun(string tab_id,int lei_int)
		{
			OleDbConnection conn;
			string sqltmp;
			string pre_str = "";
			conn = db2.CreateConnection();
			conn.Open();
			sqltmp = "select * from news_tab where news_lei='新闻' order by  sort_num desc, id desc";
			OleDbDataAdapter da2 = new OleDbDataAdapter(sqltmp,conn);
	        DataSet ds3 = new DataSet();
	        da2.Fill(ds3,"rong");
	        DataTable tb1 = ds3.Tables["rong"];
	        for(int i=0;i < tb1.Rows.Count;i++)
	        {
	        	// The match is on text, so tab_id 07 never matches id 7.
	        	if (tab_id == tb1.Rows[i].ItemArray[0].ToString() )
	        	{
			        if (lei_int == -1)
			        {
			        	if (i == 0)
			        		pre_str = "没有了";
			        	else
				        	pre_str = "<a href='./news.aspx?id=" + tb1.Rows[i+lei_int].ItemArray[0].ToString() + "'>" + tb1.Rows[i+lei_int].ItemArray[1].ToString() +  "</a>";
			        }
			        if (lei_int == 1)
			        {
			        	if (i == (tb1.Rows.Count -1))
			        		pre_str = "没有了";
			        	else
				        	pre_str = "<a href='./news.aspx?id=" + tb1.Rows[i+lei_int].ItemArray[0].ToString() + "'>" + tb1.Rows[i+lei_int].ItemArray[1].ToString() +  "</a>";
			        }
	        	}
	        }
	        conn.Close();
			
			return pre_str;
			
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
