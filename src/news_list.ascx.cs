/*
 * Binds the 12 news items with the highest sort_num, with newer ids first on ties, to Repeater1 on
 * every load, postbacks included. temp_fun1 and temp_fun2 format a title and a date for display.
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
	///news_list 的摘要说明。
	/// </summary>
	public class news_list : System.Web.UI.UserControl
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
			sqltmp = "select top 12 * from news_tab where news_lei='新闻' order by sort_num desc, id desc" ;
			OleDbDataAdapter da2 = new OleDbDataAdapter(sqltmp,conn);
	        DataSet ds3 = new DataSet();
	        da2.Fill(ds3,"rong");
	        Repeater1.DataSource = ds3.Tables["rong"].DefaultView;
	        Repeater1.DataBind();
	        conn.Close();
		}
		
		/// <summary>
		/// Trims text to temp_len / 2 - 1 characters when its code page 936 byte count exceeds
		/// temp_len, then pads it with dots up to temp_len bytes. Example: temp_len 10 and the
		/// ASCII title News give News followed by 6 dots.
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
		/// Gives month and day only, unpadded, in brackets: month 11 and day 2 give [11-2].
		/// </summary>
		public string temp_fun2(DateTime temp_dt)
		{
			string temp_str;
			temp_str = "[" + temp_dt.Month.ToString() + "-" + temp_dt.Day.ToString() + "]";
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
