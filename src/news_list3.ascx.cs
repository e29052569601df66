/*
 * Shows the 8 top news items split into table rows. Page_Load binds them to Repeater1, and
 * Repeater1_ItemDataBound uses the counter i to insert a row break after every second call.
 * temp_fun builds each item's link to news.aspx from news_zz, the shortened news_name and the
 * date.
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
	///news_list3 的摘要说明。
	/// </summary>
	public class news_list3 : System.Web.UI.UserControl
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
			sqltmp = "select top 8 * from news_tab where news_lei='新闻' order by sort_num desc,  id desc ";
			OleDbDataAdapter da2 = new OleDbDataAdapter(sqltmp,conn);
	        DataSet ds3 = new DataSet();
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
			this.Repeater1.ItemDataBound += new System.Web.UI.WebControls.RepeaterItemEventHandler(this.Repeater1_ItemDataBound);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion

		private int i = 0;

		/// <summary>
		/// news_len goes to temp_fun1, so the title part is cut and dot-padded to that many code
		/// page 936 bytes. The date is appended as (year-month-day) without padding.
		/// </summary>
		public string temp_fun(string news_id, DateTime news_dt, string news_name, string news_zz, int news_len)
		{
			string temp_str;
			temp_str = "<a href='./news.aspx?id="+ news_id +"'>" ;
			temp_str = temp_str + news_zz + " ";
			temp_str = temp_str + temp_fun1(news_name, news_len);
			temp_str = temp_str + "(" + news_dt.Year.ToString() + "-" + news_dt.Month.ToString() + "-" + news_dt.Day.ToString() + ")</a>";
			return temp_str;
		}

		private string temp_fun1(string temp_str, int temp_len)
		{
			byte[] byteArray = System.Text.Encoding.GetEncoding(936).GetBytes(temp_str);
			int temp_wzlen = byteArray.Length;
			if (temp_wzlen > temp_len)
			    temp_str = temp_str.Substring(0, System.Convert.ToInt32(temp_len / 2 - 1)); 
			byteArray = System.Text.Encoding.GetEncoding(936).GetBytes(temp_str);
			temp_wzlen = byteArray.Length;
			if (temp_wzlen < temp_len)
			{
				temp_len = temp_len - temp_wzlen;
				for (int j = 0; j < temp_len; j++)
				    temp_str = temp_str + ".";
			}
			return temp_str;
		}

		/// <summary>
		/// i lives for one control instance, so it restarts at 0 on each request. ItemDataBound
		/// also fires for header, footer and separator items when the markup has them, and those
		/// calls advance i too.
		/// </summary>
		private void Repeater1_ItemDataBound(object sender, System.Web.UI.WebControls.RepeaterItemEventArgs e)
		{
		    if (i == 0)
		        i = i + 1;
		    else
		    {
		        // Calls that see i = 2, 4, 6 and so on append </tr><tr> after that item's content;
		        // calls that see i = 0 or an odd value add nothing.
		        if (i % 2 == 0)
		            e.Item.Controls.Add(new LiteralControl("</tr><tr>"));
		        i = i + 1;
		    }
		}
	}
}
