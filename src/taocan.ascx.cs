/*
 * Lists the veg_tab rows whose veg_lei is 套餐, ten at a time, ordered by sort_num and then ID, both
 * descending. Its paging links carry tiaocan_ToPage and the taocan anchor. The page number is read
 * on every load, postbacks included, and falls back to 1 when it is missing or rejected by
 * isIdNum.IsID. While rptList binds, the ItemDataBound handler uses the counter i to insert
 * row-break literals. lei_fun and lei_fun2 each decide, from the store_name cookie, what a row
 * shows.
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

	public class taocan : System.Web.UI.UserControl
	{
		protected System.Web.UI.WebControls.Label lbTotalPage;
		protected System.Web.UI.WebControls.Label lbCurrentPage;
		protected System.Web.UI.WebControls.HyperLink hlkFirstPage;
		protected System.Web.UI.WebControls.HyperLink hlkLastPage;
		protected System.Web.UI.WebControls.HyperLink hlkPrevPage;
		protected System.Web.UI.WebControls.HyperLink hlkNextPage;
		protected System.Web.UI.WebControls.Repeater rptList;

		private void Page_Load(object sender, System.EventArgs e)
		{
				// This query key is specific to this control, so its paging does not collide with
				// other controls on the same page that read their own keys.
				string TP = Request.QueryString["tiaocan_ToPage"];
				if(TP == null) TP="1";
				if(!isIdNum.IsID(TP)) TP="1";
				Bind_rpt(Convert.ToInt32(TP));
		}
		int i=0;
		void Bind_rpt(int ToPage)//分页显示
		{
			int i_TotalPage;//总页数
			int i_page;//页码
			int i_PageSize;//记录数
			i_page = ToPage;
			i_PageSize = 10;//每页显示记录数
			string TableName,PrimaryKey,Fileds,OrderFiled,strSQL_Main;
			TableName = "veg_tab";
			PrimaryKey = "ID";
			Fileds = "*";
			OrderFiled = "sort_num desc,ID Desc";
			OleDbConnection myConnection = db2.CreateConnection();
			myConnection.Open();
			string strsql = "Select Count("+PrimaryKey+") From veg_tab where veg_lei='套餐' ";
			OleDbCommand cmd = new OleDbCommand(strsql,myConnection);
			int i_Total=Convert.ToInt32(cmd.ExecuteScalar());
			// Rounds up, so 25 matching rows give 25 / 10 = 2 plus 1 for the remainder, which is 3
			// pages.
			if(i_Total % i_PageSize !=0)
				i_TotalPage = i_Total / i_PageSize + 1; 
			else
				i_TotalPage = i_Total / i_PageSize;//几页
			// Only the page used for the query and the label is clamped; the previous and next
			// links below are still built from the requested ToPage.
			if(ToPage > i_TotalPage) i_page = i_TotalPage;//如果转到的页太大，则取最大的页码

			if(i_page > 1)
			{
				// The veg_lei filter appears in both the inner and the outer query, so the skipped
				// IDs come from the same filtered ordering as the page that is returned.
				strSQL_Main = "Select Top "+i_PageSize+" "+Fileds+" From "+TableName
					+" Where  veg_lei='套餐' and id Not In ( Select Top "+i_PageSize * (i_page-1)+ " "+ 
					PrimaryKey+" From "+TableName +"  where veg_lei='套餐'  Order By "+OrderFiled+" ) Order By "+OrderFiled;
			}
			else   //1页以内
			{
				strSQL_Main = "Select Top "+i_PageSize+" "+Fileds+" From "+TableName+" where veg_lei='套餐'  Order By "+OrderFiled;
			}
			OleDbDataAdapter SqlDa = new OleDbDataAdapter(strSQL_Main,myConnection);
			DataSet ds = new DataSet();
			SqlDa.Fill(ds);
			lbTotalPage.Text = Convert.ToString(i_TotalPage);
			hlkFirstPage.NavigateUrl="?tiaocan_ToPage=1&#taocan";
			hlkLastPage.NavigateUrl="?tiaocan_ToPage="+i_TotalPage+"&#taocan";
			lbCurrentPage.Text = Convert.ToString(i_page);

			if(i_page <= 1)
			{
				hlkPrevPage.Enabled = false;
				i_page = 1;
			}
			else
			{
				hlkPrevPage.Enabled = true;
				hlkPrevPage.NavigateUrl="?tiaocan_ToPage="+(ToPage-1)+"&#taocan";
			}
			if(i_page >= i_TotalPage)
			{
				hlkNextPage.Enabled = false;
				i_page = i_TotalPage;
			}
			else
			{
				hlkNextPage.Enabled = true;
				hlkNextPage.NavigateUrl="?tiaocan_ToPage="+(ToPage+1)+"&#taocan";
			}

			rptList.DataSource = ds.Tables[0].DefaultView;
			rptList.DataBind();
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
			this.rptList.ItemDataBound += new System.Web.UI.WebControls.RepeaterItemEventHandler(this.rptList_ItemDataBound);
			this.Load += new System.EventHandler(this.Page_Load);
		}
		#endregion

		/// <summary>
		/// Counts every ItemDataBound call. The first call only advances the counter, and after
		/// that each call made while the counter is even (the 3rd, 5th, 7th and so on) appends a
		/// "&lt;/tr&gt;&lt;tr&gt;" literal to that item's controls.
		/// </summary>
		private void rptList_ItemDataBound(object sender, System.Web.UI.WebControls.RepeaterItemEventArgs e)
		{
			if(i==0)
				++i;
			else
			{
				if(i % 2 == 0 )
					e.Item.Controls.Add(new LiteralControl("</tr><tr>"));

				++i;
			}
		}
		/// <summary>
		/// When a store_name cookie is set and is not "no", a row whose store_names text does not
		/// contain the cookie value returns 无. Every other row gets a two-character text input
		/// named "num" plus the row id. The containment test is a substring search, so a name that
		/// appears inside a longer name also counts.
		/// </summary>
		public string lei_fun(string tab_id,string store_names)
		{

			string stmp="";

			if(Request.Cookies["store_name"]!=null && Request.Cookies["store_name"].Value != "no")
			{
				if(store_names.IndexOf(Request.Cookies["store_name"].Value,0)<0)
					stmp="无";
				else
					stmp="<input type='text' maxlength='2'  onMouseOver='this.select()'  name='num"+tab_id+"' style='WIDTH: 16px; HEIGHT: 18px' >";

			}
			else
			{
				stmp="<input type='text' maxlength='2'  onMouseOver='this.select()'  name='num"+tab_id+"' style='WIDTH: 16px; HEIGHT: 18px' >";
			}
			return	stmp;
		}
		/// <summary>
		/// Uses the same cookie and substring test as lei_fun, but returns the fixed string 99999
		/// when the test fails and the row id in every other case.
		/// </summary>
		public string lei_fun2(string tab_id,string store_names)
		{

			string stmp="";

			if(Request.Cookies["store_name"]!=null && Request.Cookies["store_name"].Value != "no")
			{
				if(store_names.IndexOf(Request.Cookies["store_name"].Value,0)<0)
					stmp="99999";
				else
					stmp=tab_id;

			}
			else
			{
				stmp=tab_id;
			}
			return	stmp;
		}

		}
}
