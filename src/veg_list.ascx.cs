/*
 * Shows rows of veg_tab that have a fixed veg_lei value in a repeater, twelve per page, with
 * first, previous, next and last links that reload with a ToPage query value. Page_Load checks
 * that value and passes it to Bind_rptList. Bind_rptList counts the matching rows, clamps the
 * page, runs a nested Top query for that page, and fills the labels and links. While the repeater
 * binds, Repeater1_ItemDataBound inserts table row breaks. The public helpers return per-item
 * text: a shortened string, and an order input or id chosen by the store_name cookie.
 */
using System;
using System.Data;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

namespace solneren
{
	/// <summary>
	///		veg_list 的摘要说明。
	/// </summary>
	public class veg_list : System.Web.UI.UserControl
	{
		protected System.Web.UI.WebControls.Repeater Repeater1;
		protected System.Web.UI.WebControls.Label lbCurrentPage;
		protected System.Web.UI.WebControls.HyperLink hlkFirstPage;
		protected System.Web.UI.WebControls.HyperLink hlkPrevPage;
		protected System.Web.UI.WebControls.HyperLink hlkNextPage;
		protected System.Web.UI.WebControls.HyperLink hlkLastPage;
		protected System.Web.UI.WebControls.Label lbTotalPage;
		protected System.Web.UI.WebControls.PlaceHolder PlaceHolder1;
	
		private void Page_Load(object sender, System.EventArgs e)
		{
			// The search control is cleared and loaded again on every request, postbacks included,
			// because ASP.NET does not recreate controls added in code by itself.
			PlaceHolder1.Controls.Clear();
			PlaceHolder1.Controls.Add(LoadControl("search.ascx"));
			// 在此处放置用户代码以初始化页面
			if (!IsPostBack)
			{
				// If ToPage is missing or isIdNum.IsID rejects it, the page falls back to 1.
				string topage=Request.QueryString.Get("ToPage");
				if (topage==null)
					topage="1";
				if (isIdNum.IsID(topage)==false)
					topage="1";
				Bind_rptList(Convert.ToInt32(topage));
			}
		}

		#region 自定义方法
		
		private void Bind_rptList(int ToPage)
		{
			int TopPage=ToPage;
			int PageSize=12;
			int TotalPage;
			int TotalRecord;
			string str1;
			string strTable="veg_tab";
			string strSelectField="ID";
			string strSelectOut="*";
			string strOrder="sort_num desc,id desc";
			string strwhere=" where veg_lei='小炒' ";
			
			System.Data.OleDb.OleDbConnection Conn=db2.CreateConnection();
			Conn.Open();
			System.Data.OleDb.OleDbCommand cmd1=new System.Data.OleDb.OleDbCommand("Select Count("+ strSelectField +") From "+strTable+strwhere,Conn);
	
			TotalRecord=Convert.ToInt32(cmd1.ExecuteScalar());
			// Rounds the page count up: 25 rows give 25/12 = 2, plus 1, so 3 pages; 24 rows give
			// exactly 2; 0 rows give 0 pages.
			if (TotalRecord%PageSize!=0)
				TotalPage=TotalRecord/PageSize +1;
			else
				TotalPage=TotalRecord/PageSize;
			// A request past the end shows the last page; with no rows TopPage becomes 0 and takes
			// the first-page query.
			if (ToPage>TotalPage) 
				TopPage=TotalPage;
				
			// Later pages skip the IDs of the first PageSize*(TopPage-1) rows in the same order;
			// on page 3 of 25 rows that skips 24 IDs and returns the one row left.
			if (TopPage<=1) 
				str1="Select Top "+ PageSize +" "+ strSelectOut +" From "+ strTable + strwhere +" Order By "+ strOrder ;
			else  
				str1="Select Top "+ PageSize +" "+ strSelectOut +" From "+ strTable +" Where  veg_lei='小炒' and "+ strSelectField +" Not In ( Select Top "+ PageSize*(TopPage-1)  +" "+ strSelectField +" From "+ strTable + strwhere + " Order By "+ strOrder +" ) Order By "+ strOrder ;
			System.Data.OleDb.OleDbDataAdapter myda=new System.Data.OleDb.OleDbDataAdapter(str1,Conn);
			DataSet ds=new DataSet();
			myda.Fill(ds);


			lbTotalPage.Text=Convert.ToString(TotalPage);
			hlkFirstPage.NavigateUrl="?action=veg&ToPage=1";
			hlkLastPage.NavigateUrl="?action=veg&ToPage="+TotalPage;
			lbCurrentPage.Text=Convert.ToString(TopPage);
		
			// These clamps only steer the previous and next links; the query and the current-page
			// label have already used the earlier value.
			if (TopPage<=1)
			{
				hlkPrevPage.Enabled=false;
				TopPage=1;
			}
			else
			{
				hlkPrevPage.Enabled=true;
				hlkPrevPage.NavigateUrl="?action=veg&ToPage="+ (TopPage-1);
			}

			if (TopPage>=TotalPage)
			{
				hlkNextPage.Enabled=false;
				TopPage=TotalPage;
			}
			else
			{
				hlkNextPage.Enabled=true;
				hlkNextPage.NavigateUrl="?action=veg&ToPage="+ (TopPage+1);
			}
			
			Repeater1.DataSource=ds.Tables[0].DefaultView;
			Repeater1.DataBind();
			Conn.Close();	
		}		
		
		/// <summary>
		/// 截取汉字字符串
		/// </summary>
		/// <returns></returns>
		public string temp_fun1(string temp_str, int temp_len)
		{			
			// Length is measured in code page 936 bytes; over temp_len the text is cut to
			// temp_len/2-1 characters, so 20 gives 9.
			byte[] bytes=System.Text.Encoding.GetEncoding(936).GetBytes(temp_str); 
			int temp_wzlen=bytes.Length; 
			if (temp_wzlen>temp_len) 
				temp_str=temp_str.Substring(0,Convert.ToInt32(temp_len/2-1)); 
			return temp_str;	
		}

		///<summary>
		///每四项换行
		///</summary>
		int i=0;
		/// <summary>
		/// i is a field counting items bound since the control was created. From the fifth item on,
		/// every fourth item (fifth, ninth and so on) gets a row end, a spacer row and a new row
		/// start appended, giving four items per table row.
		/// </summary>
		private void Repeater1_ItemDataBound(object sender, System.Web.UI.WebControls.RepeaterItemEventArgs e)
		{
			if (i==0)
				i++;
			else
			{
				if (i%4==0)
					e.Item.Controls.Add(new LiteralControl("</tr><tr><td colspan='4'>&nbsp;</td></tr><tr>"));
				i++;
			}
		}

		#endregion
		#region Web 窗体设计器生成的代码
		/// <summary>
		/// InitializeComponent attaches the Load and ItemDataBound handlers before base.OnInit, so
		/// they are in place when those events fire.
		/// </summary>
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

		#region lei_fun，写入input
		/// <summary>
		/// Returns 无 only when a store_name cookie other than "no" is set and its value is not
		/// found in store_names; otherwise it returns a two-character quantity box named num plus
		/// tab_id.
		/// </summary>
		public string lei_fun(string tab_id, string store_names)
		{
			string i_str="";
			if (Request.Cookies["store_name"]!=null&&Request.Cookies["store_name"].Value!="no")
				if (store_names.IndexOf(Request.Cookies["store_name"].Value, 0)<0)
					i_str="无";
				else
					i_str="<input type='text' maxlength='2'  onMouseOver='this.select()'  name='num"+tab_id+"' style='WIDTH: 16px; HEIGHT: 18px' >";
			else
				i_str="<input type='text' maxlength='2'  onMouseOver='this.select()'  name='num"+tab_id+"' style='WIDTH: 16px; HEIGHT: 18px' >";

			return i_str;
		}
		#endregion

		#region lei_fun2，写入下单用的id
		/// <summary>
		/// Uses the same cookie test as lei_fun, returning 99999 instead of tab_id when the
		/// cookie's store is not in store_names.
		/// </summary>
		public string lei_fun2(string tab_id, string store_names)
		{
			string id_str="";
			if (Request.Cookies["store_name"]!=null&&Request.Cookies["store_name"].Value!="no")
			{
				if (store_names.IndexOf(Request.Cookies["store_name"].Value, 0)<0)
					id_str="99999";
				else
					id_str=tab_id;
			}
			else
				id_str=tab_id;

			return id_str;
		}
		#endregion

	}
}
