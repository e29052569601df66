/*
 * Shows one page of 26 users from users_tab, ranked by u_cent and then id, both descending, with
 * first, previous, next and last links that carry action=ranking and a ToPage value. The page
 * number is read from the query string on the first request only. A value that is missing or
 * rejected by isIdNum.IsID falls back to 1. Bind_rptList counts the rows, works out the page
 * count, picks the matching slice by SQL and binds it to Repeater1. It also sets i so that
 * ranking_num2 can hand out running rank numbers, while bgcolor_str alternates two colours through
 * j.
 */
namespace solneren
{
	using System;
	using System.Data;
	using System.Web;
	using System.Web.UI.WebControls;
	using System.Web.UI.HtmlControls;
	using System.Data.OleDb;

	public class ranking_all : System.Web.UI.UserControl
	{
		protected System.Web.UI.WebControls.Label lbCurrentPage;
		protected System.Web.UI.WebControls.HyperLink hlkLastPage;
		protected System.Web.UI.WebControls.HyperLink hlkNextPage;
		protected System.Web.UI.WebControls.HyperLink hlkPrevPage;
		protected System.Web.UI.WebControls.HyperLink hlkFirstPage;
		protected System.Web.UI.WebControls.Label lbTotalPage;
		protected System.Web.UI.WebControls.Repeater Repeater1;

		private void Page_Load(object sender, System.EventArgs e)
		{
			if(!IsPostBack)
			{
				string TP = Request.QueryString.Get("ToPage");
				if(TP == null) TP="1";
				if(!isIdNum.IsID(TP)) TP="1";
				Bind_rptList(Convert.ToInt32(TP));
			}
		}

		/// <summary>
		/// Holds the number of rows before the current page, and each ranking_num2 call advances it
		/// by one.
		/// </summary>
		int i=0;
		void Bind_rptList(int ToPage)//分页显示
		{
			int i_TotalPage;//总页数
			int i_page;//页码
			int i_PageSize;//记录数
			i_page = ToPage;
			i_PageSize = 26;//每页显示记录数
			string TableName,PrimaryKey,Fileds,OrderFiled,strSQL_Main;

			// Uses the requested page before any clamping, so page 3 sets i to 26 * 2 = 52 and the
			// first ranking_num2 call then returns "53".
			i=i_PageSize*(ToPage-1);

			TableName = "users_tab";
			PrimaryKey = "ID";
			Fileds = "*";
			OrderFiled = "u_cent Desc,id desc";
			OleDbConnection myConnection = db2.CreateConnection();
			myConnection.Open();
			OleDbCommand cmd = new OleDbCommand("Select Count("+PrimaryKey+") From "+TableName,myConnection);
			int i_Total;
			i_Total = Convert.ToInt32(cmd.ExecuteScalar());

			// Rounds the page count up: 53 users give 53 / 26 = 2 plus 1 for the remainder, so 3
			// pages, while 52 users give exactly 2 and no users give 0.
			if(i_Total % i_PageSize !=0)
				i_TotalPage = i_Total / i_PageSize + 1; 
			else
				i_TotalPage = i_Total / i_PageSize;
			if(ToPage > i_TotalPage) i_page = i_TotalPage;

			// A later page is fetched by leaving out the IDs of the first (page - 1) * 26 rows in
			// the same ordering and then taking the top 26 of what remains.
			if(i_page > 1)
			{
				strSQL_Main = "Select Top "+i_PageSize+" "+Fileds+" From "+TableName
					+" Where "+ PrimaryKey+ " Not In ( Select Top "+i_PageSize * (i_page-1)+ " "+ 
					PrimaryKey+" From "+TableName +" Order By "+OrderFiled+" ) Order By "+OrderFiled;
				}
			else   //1页以内
			{
				strSQL_Main = "Select Top "+i_PageSize+" "+Fileds+" From "+TableName+" Order By "+OrderFiled;
				}
			OleDbDataAdapter SqlDa = new OleDbDataAdapter(strSQL_Main,myConnection);
			DataSet ds = new DataSet();
			SqlDa.Fill(ds);
			lbTotalPage.Text = Convert.ToString(i_TotalPage);
			hlkFirstPage.NavigateUrl="?action=ranking&ToPage=1";
			hlkLastPage.NavigateUrl="?action=ranking&ToPage="+i_TotalPage;
			lbCurrentPage.Text = Convert.ToString(i_page);

			// With zero pages, i_page is 0 here, so this branch disables the previous link and the
			// next check below disables the next link as well.
			if(i_page <= 1)
			{
				hlkPrevPage.Enabled = false;
				i_page = 1;
			}
			else
			{
				hlkPrevPage.Enabled = true;
				hlkPrevPage.NavigateUrl="?action=ranking&ToPage="+(ToPage-1);
			}
			if(i_page >= i_TotalPage)
			{
				hlkNextPage.Enabled = false;
				i_page = i_TotalPage;
			}
			else
			{
				hlkNextPage.Enabled = true;
				hlkNextPage.NavigateUrl="?action=ranking&ToPage="+(ToPage+1);
			}
			Repeater1.DataSource = ds.Tables[0].DefaultView;
			Repeater1.DataBind();
			myConnection.Close();
		}
		public string ranking_num2()
		{ 
			// Pre-increment, so the first call after binding returns the offset plus one.
			++i;
			return i.ToString();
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


		private void Repeater1_DataBinding(object sender, System.EventArgs e)
		{
		}
		int j=0;
		public string bgcolor_str()
		{
			// j starts at 0, so the first call returns the first colour and later calls alternate;
			// j is not reset during a request.
			if (j % 2 == 0)
			{ 
				++j;
				return("bgcolor='#afe195'");
			} 
			else
			{
				++j;
				return("bgcolor='#cee1c4'");
			} 


		}

}
}
