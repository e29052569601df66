namespace solneren
{
	using System;
	using System.Data;
	using System.Web;
	using System.Web.UI;
	using System.Web.UI.WebControls;
	using System.Web.UI.HtmlControls;

	/// <summary>
	///		zn_list3 的摘要说明。
	/// </summary>
	public class zn_list3 : System.Web.UI.UserControl
	{
		protected System.Web.UI.WebControls.Repeater Repeater1;
		/// <summary>
		/// Counts the items bound so far in this request. Repeater1_ItemDataBound reads it.
		/// </summary>
		int i=0;
		private void Page_Load(object sender, System.EventArgs e)
		{
			System.Data.OleDb.OleDbConnection myConnection;
			myConnection=db2.CreateConnection();
			myConnection.Open();
			// At most eight 指南 rows, by sort_num then id descending.
			string mySQL="select top 8 * from news_tab where news_lei='指南' order by  sort_num desc, id desc ";
			System.Data.OleDb.OleDbDataAdapter myCommand =
				new System.Data.OleDb.OleDbDataAdapter(mySQL, myConnection);
			DataSet myDataSet = new DataSet();
			myCommand.Fill(myDataSet, "rong");
			Repeater1.DataSource = myDataSet.Tables["rong"].DefaultView;
			Repeater1.DataBind();
			myConnection.Close();
		}
		/// <summary>
		/// Builds &lt;a href='./orderzn.aspx?id=ID'&gt;AUTHOR TITLE(YYYY-M-D)&lt;/a&gt;, with the
		/// title sized by temp_fun1.
		/// </summary>
		public string temp_fun(string news_id, DateTime news_dt, string news_name, string news_zz, 
			int news_len)
		{
			string news_str;
			news_str=@"<a href='./orderzn.aspx?id="+news_id+@"'>";
			news_str=news_str+news_zz+" ";
			news_str=news_str+temp_fun1(news_name, news_len);

			news_str=news_str+"("+news_dt.Year.ToString()+"-"+news_dt.Month.ToString()+"-"+
				news_dt.Day.ToString()+@")</a>";
			return news_str;
		}
		private string temp_fun1(string temp_str, int temp_len)
		{
			byte[] newby=System.Text.Encoding.GetEncoding(936).GetBytes(temp_str);
			int temp_int1=newby.Length;
			if(temp_int1>temp_len) temp_str=temp_str.Substring(0,
				System.Convert.ToInt32(temp_len/2)-1);
			newby=System.Text.Encoding.GetEncoding(936).GetBytes(temp_str);
			temp_int1=newby.Length;
			if(temp_int1<temp_len)
			{
				temp_len=temp_len-temp_int1;
				for(int i=0;i<temp_len;i++)
					temp_str=temp_str+".";
			}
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
			this.Repeater1.ItemDataBound += new System.Web.UI.WebControls.RepeaterItemEventHandler(this.Repeater1_ItemDataBound);
			this.Load += new System.EventHandler(this.Page_Load);
		}
		#endregion

		/// <summary>
		/// Adds "&lt;/tr&gt;&lt;tr&gt;" at the end of the 3rd, 5th, 7th... item. The first call
		/// only counts, and later calls fire when i is even. Header, footer or separator items
		/// count too.
		/// </summary>
		private void Repeater1_ItemDataBound(object sender, RepeaterItemEventArgs e)
		{
			if(i==0)
				i=i+1;
			else 
			{
				if(i%2==0)
					e.Item.Controls.Add(new LiteralControl("</tr><tr>"));
				i=i+1;
			}
		}

	}
}
