/*
 * Loads the newest seven rows of one news category from news_tab and binds them to Repeater1 on
 * each load. It also offers two string helpers: one fits a title to a byte width with dots, and
 * the other renders a date as [month-day]. Page_Load runs only because InitializeComponent, called
 * from OnInit, subscribes it to Load.
 */
namespace solneren
{
	using System;
	using System.Data;
	using System.Web;
	using System.Web.UI.WebControls;
	using System.Web.UI.HtmlControls;

	/// <summary>
	///		zn_list 的摘要说明。
	/// </summary>
	public class zn_list : System.Web.UI.UserControl
	{
		protected System.Web.UI.WebControls.Repeater Repeater1;

		private void Page_Load(object sender, System.EventArgs e)
		{
			System.Data.OleDb.OleDbConnection myConnection;
			myConnection=db2.CreateConnection();
			myConnection.Open();
			// Higher sort_num comes first, and id descending breaks ties.
			string mySQL="select top 7 * from news_tab where news_lei='指南' order by  sort_num desc, id desc";
			System.Data.OleDb.OleDbDataAdapter myCommand=new System.Data.OleDb.OleDbDataAdapter(
				mySQL,myConnection);
			DataSet myDataSet=new DataSet();
			myCommand.Fill(myDataSet,"rong");
			Repeater1.DataSource=myDataSet.Tables["rong"].DefaultView;
			Repeater1.DataBind();
			myConnection.Close();
		}


		public string temp_fun1(string temp_str, int temp_len)
		{
			// Measures length in code page 936 bytes, where a Chinese character counts two and
			// ASCII one. For example, with temp_len 20, a 15-character Chinese title (30 bytes) is
			// cut to 9 characters (18 bytes) and then padded with 2 dots to reach 20.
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
		public string temp_fun2(DateTime temp_dt)
		{
			string temp_str="[";
			// Month and day are not zero-padded, so March 5 gives [3-5].
			temp_str=temp_str+temp_dt.Month.ToString()+"-"+temp_dt.Day.ToString()+"]";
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
