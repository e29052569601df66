/*
 * Pages through news items 26 at a time. Page_Load reads ToPage from the query string and falls
 * back to 1 when it is missing or rejected by isIdNum.IsID. Only on a first request, not a
 * postback, it calls Bind_rptList. Bind_rptList counts the matching rows, works out the page
 * count, and fetches one page with a TOP and NOT IN query. It then sets the page labels and the
 * first, previous, next and last links. temp_fun1 and temp_fun2 format a title and a date for
 * display.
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
	///news_index 的摘要说明。
	/// </summary>
	public class news_index : System.Web.UI.UserControl
	{
		protected System.Web.UI.WebControls.Label lbTotalPage;
		protected System.Web.UI.WebControls.HyperLink hlkLastPage;
		protected System.Web.UI.WebControls.HyperLink hlkNextPage;
		protected System.Web.UI.WebControls.HyperLink hlkPrevPage;
		protected System.Web.UI.WebControls.HyperLink hlkFirstPage;
		protected System.Web.UI.WebControls.Label lbCurrentPage;
		protected System.Web.UI.WebControls.PlaceHolder PlaceHolder1;
		protected System.Web.UI.WebControls.Repeater Repeater1;

		private void Page_Load(object sender, System.EventArgs e)
		{
			// 在此处放置用户代码以初始化页面
	        PlaceHolder1.Controls.Clear();
	        PlaceHolder1.Controls.Add(LoadControl("search.ascx"));
	        if (!this.IsPostBack)
	        {
	            string toPage = Request.QueryString.Get("ToPage");
	            if (toPage == null)
	            {
	                toPage = "1";
	            }
	            //'验证toPage;
	            if (!(isIdNum.IsID(toPage)))
	            {
	                toPage = "1";
	            }
	            //'验证toPage;
	            Bind_rptList(System.Convert.ToInt32(toPage));
	        }
		}

		private void Bind_rptList(int ToPage)
		{
		    int l_ToPage = ToPage;
		    int PageSize = 26;
		    int PageCount;
		    int RecCount;
		    string mySql;
		    string TabberName = "news_tab"; //'要读取的表明
		    string ID = "ID"; //的段名
		    string TabberColumn= "*"; //要读取的字段
		    string OrderCol= "id desc"; //排序的方法
		    string TabberWhere= " where news_lei='新闻' ";
		    //'你还可以增加一个条件控制;
	        OleDbConnection conn;
	        conn = db2.CreateConnection();
	        conn.Open();
		    //首先是检索所有是记录数目
		    OleDbCommand myCommand1 = new OleDbCommand("Select Count(" + ID + ") From " + TabberName + TabberWhere
		        , conn);
		    RecCount = System.Convert.ToInt32(myCommand1.ExecuteScalar());
		    //检索完成
		    //计算出总的页数
		    if (RecCount % PageSize != 0)
		    {
		        // Ceiling division: 53 rows give 53 / 26 = 2 with a remainder, so 3 pages; 52 rows
		        // give exactly 2.
		        PageCount = (RecCount / PageSize) + 1;
		    }
		    else
		    {
		        PageCount = RecCount / PageSize;
		    }
		    //检索完成
		    //'判断当前页数是否大于总页数
		    if (ToPage > PageCount)
		    {
		        // A page beyond the end is pulled back to the last page. With no rows PageCount is
		        // 0, so l_ToPage becomes 0 and the first-page query is used.
		        l_ToPage = PageCount;
		    }
		    //'判断当前页数是否大于总页数
		    if (l_ToPage <= 1)
		    {
		        //'判断本页是否为第一页
		        mySql = "Select Top " + PageSize + " " + TabberColumn + " From " + TabberName + TabberWhere + " Order By " + OrderCol;
		    }
		    else
		    {
		        //'判断本页是否为第一页
		        mySql = "Select Top " + PageSize + " " + TabberColumn + " From " + TabberName
		            + " Where  news_lei='新闻' and " + ID + " Not In ( Select Top " + (PageSize * (l_ToPage - 1)) + " " + ID
		            + " From " + TabberName + TabberWhere + " Order By " + OrderCol + " ) Order By " + OrderCol;//'这里就是读一页
		        //'用php里面的语句“SELECT * FROM username WHERE userid NOT IN(select Top NUM userid from username limit POS,NUM)”
		    }
		    // For page 3 the inner query takes the first 26 * 2 = 52 IDs in id desc order, and the
		    // outer query returns the next 26 that are not among them. This depends on ID being
		    // unique.
		    OleDbDataAdapter myCommand2 = new OleDbDataAdapter(mySql, conn);
		    DataSet myDataSet1 = new DataSet();
		    myCommand2.Fill(myDataSet1);
		    lbTotalPage.Text = System.Convert.ToString(PageCount);
		    hlkFirstPage.NavigateUrl = "?action=news&ToPage=1";
		    hlkLastPage.NavigateUrl = "?action=news&ToPage=" + PageCount;
		    //'判断当前页面是不是首页
		    lbCurrentPage.Text = System.Convert.ToString(l_ToPage);
		    if (l_ToPage <= 1)
		    {
		        hlkPrevPage.Enabled = false;
		        l_ToPage = 1;
		    }
		    else
		    {
		        hlkPrevPage.Enabled = true;
		        hlkPrevPage.NavigateUrl = "?action=news&ToPage=" + (l_ToPage - 1);
		    }
		    //'判断当前页面是不是尾页
		    if (l_ToPage >= PageCount)
		    {
		        hlkNextPage.Enabled = false;
		        l_ToPage = PageCount;
		    }
		    else
		    {
		        hlkNextPage.Enabled = true;
		        hlkNextPage.NavigateUrl = "?action=news&ToPage=" + (ToPage + 1);
		    }
	    	Repeater1.DataSource = myDataSet1.Tables[0].DefaultView;
    		Repeater1.DataBind();
    		conn.Close();
		}

		/// <summary>
		/// Fits text to temp_len bytes of code page 936, where a Chinese character takes 2 bytes
		/// and an ASCII character 1. Longer text is cut to temp_len / 2 - 1 characters, and
		/// anything shorter than temp_len bytes is padded with dots. Example: temp_len 20 and 15
		/// Chinese characters (30 bytes) keep 9 characters, which is 18 bytes, then add 2 dots. A
		/// temp_len below 2 makes the cut length negative, and Substring throws.
		/// </summary>
		public string temp_fun1(string temp_str,int temp_len)
		{
			byte[] byteArray = System.Text.Encoding.GetEncoding(936).GetBytes(temp_str);
			int temp_wzlen = byteArray.Length;
			if (temp_wzlen > temp_len)
			    temp_str=temp_str.Substring(0,System.Convert.ToInt32(temp_len /2 - 1)) ;
			byteArray = System.Text.Encoding.GetEncoding(936).GetBytes(temp_str);
			temp_wzlen = byteArray.Length;
			if (temp_wzlen < temp_len)
			{
				temp_len = temp_len - temp_wzlen;
				for(int j=0;j<temp_len;j++)
					temp_str= temp_str+ ".";
			}
			return temp_str;
		}

		/// <summary>
		/// Formats the date as [year-month-day] without zero padding, so month 3 and day 5 end in
		/// -3-5].
		/// </summary>
		public string temp_fun2(DateTime temp_dt)
		{
			string temp_str;
			temp_str = "[" + temp_dt.Year.ToString() + "-" + temp_dt.Month.ToString() + "-" + temp_dt.Day.ToString() + "]";
			return temp_str;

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
