/*
 * Renders an admin page of orders whose day of month matches today's and whose ord_state is above
 * zero, either for all shops or for one shop. Page_Load runs host, login, limit and trial checks,
 * then builds a WHERE clause in shop_sql_str and the shop name in shop_id. Bind_rptList uses them
 * to count order_tab rows, set the pager labels and links, and bind Repeater1. iframeFUN and the
 * script from write_str reuse shop_id, order_time and CurrentPage to build URLs. The two buttons
 * look up a customer in users_tab, by id or by username, and copy its fields into short-lived
 * cookies.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Data;
using System.Data.OleDb;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

namespace solneren.admin2006
{
	/// <summary>
	/// main 的摘要说明。
	/// </summary>
	public class main1 : System.Web.UI.Page
	{
		protected System.Web.UI.WebControls.Label lbCurrentPage;
		protected System.Web.UI.WebControls.Label lbTotalPage;
		protected System.Web.UI.WebControls.HyperLink hlkFirstPage;
		protected System.Web.UI.WebControls.HyperLink hlkLastPage;
		protected System.Web.UI.WebControls.HyperLink hlkPrevPage;
		protected System.Web.UI.WebControls.HyperLink hlkNextPage;
		protected System.Web.UI.WebControls.Repeater Repeater1;
		protected System.Web.UI.WebControls.HyperLink HyperLink1;
		/// <summary>
		/// Set by Bind_rptList to the requested page and then clamped into the page range;
		/// iframeFUN puts it into the iframe URL.
		/// </summary>
		public int CurrentPage;
		protected System.Web.UI.WebControls.Panel Panel1;
		protected System.Web.UI.WebControls.DropDownList DropDownList1;
		/// <summary>
		/// Numeric order_time query value, or 0 when it is absent or not accepted by isIdNum.IsID;
		/// a non-zero value is appended as &amp;order_time= to every pager and iframe link.
		/// </summary>
		public int order_time;
		protected System.Web.UI.WebControls.Button Button1;
		protected System.Web.UI.WebControls.Button Button2;
		protected System.Web.UI.WebControls.TextBox TextBox1;
		protected System.Web.UI.WebControls.TextBox TextBox2;

		private void Page_Load(object sender, System.EventArgs e)
		{
			// The request host is passed to check_lei.check_web; on false the page shows an alert
			// naming the host, and Response.End stops all further processing.
			string local=System.Web.HttpContext.Current.Request.Url.Host.ToString();
			if(check_lei.check_web(local)==false)
			{
				Response.Write("<script language='javascript'>alert('此域名“"+local+"”不是合法域名！不能使用。请与我们联系QQ：100001')</script>");
				Response.End();
			}

			// A missing admin_user cookie, or one holding "no", counts as not logged in; the
			// cookie is set to "no" and a script sends the browser to login.aspx.
			if(Request.Cookies["admin_user"]==null||Request.Cookies["admin_user"].Value=="no")
			{
				Response.Cookies["admin_user"].Value="no";
				Response.Write("<script language='javascript'>alert('您还没有登陆,请先登陆！');window.location.href='./login.aspx';</script>");
				Response.End();
			}
			
			string manage="no";//管理权限
			if(manage!="no")
			{
				if(Request.Cookies["admin_manage"]==null||Request.Cookies["admin_manage"].Value=="no")
				{
					Response.Write("<script language='javascript'>alert('您还没有登陆,请先登陆！');window.location.href='./login.aspx';</script>");
					Response.End();
				}
				string rong_manage=Request.Cookies["admin_manage"].Value;
				if(rong_manage.IndexOf(manage,0)<0)
				{
					Response.Write("<script language='javascript'> window.alert('对不起！您的权限不够，请与管理员联系！');history.back();</script>");	
					Response.End();
				}
			}
			
			// The admin_limit cookie must exist and must not be "no"; a value equal to "待分配" sends
			// the user to help.aspx instead of showing orders.
			string limit="待分配";//限制级别
			if(limit!="no")
			{
				if(Request.Cookies["admin_limit"]==null||Request.Cookies["admin_limit"].Value=="no")
				{
					Response.Write("<script language='javascript'>alert('您还没有登陆,请先登陆！');window.location.href='./login.aspx';</script>");
					Response.End();
				}
				string admin_limit=Request.Cookies["admin_limit"].Value;
				if(admin_limit==limit)
				{
					Response.Write("<script language='javascript'> window.alert('对不起！您的辖下没有分店可管理！');window.location.href='./help.aspx'</script>");	
					Response.End();
				}
			}			

			//限制 信息
			if(check_lei.v_test()==false)
			{
				// When check_lei.v_test returns false, the user is sent to allorders.aspx and
				// processing ends.
				Response.Write("<script language='javascript'>alert('您现在使用的是测试版，用户或是订单数量超过10，请删除部分用户或订单后再测试功能');location.href='./allorders.aspx';</script>");
			    Response.End();
			}
			// Runs only on the first request. On postbacks the dropdown handler rebuilds the
			// filter itself, because shop_sql_str and shop_id are plain fields that start empty on
			// every request.
			if(!IsPostBack)
			{
				// rong carries a message from the button handlers: "rong" when the user lookup
				// found no row, "liang" when the input was empty or invalid.
				if(Request.QueryString["rong"]!=null)
				{
					if(Request.QueryString["rong"]=="rong")
                        Response.Write("<script language='javascript'>alert('此用户不存在，或此用户不是您辖区内的用户，不能进行电话订餐管理！');</script>");
					if(Request.QueryString["rong"].ToString()=="liang")
                        Response.Write("<script language='javascript'>alert('请输入用户名!');</script>");
				}

				// Only the admin_limit value "总店长" gets the store dropdown and the all-orders
				// default; any other value is used as one shop's name, and orders are filtered to
				// that shop.
				if(Request.Cookies["admin_limit"]!=null)
				if(Request.Cookies["admin_limit"].Value=="总店长")
				{
					Panel1.Visible=true;
				    //绑定列表
			   	    OleDbConnection objConn = db.CreateConnection();
				    objConn.Open();
				    // At most check_lei.store_num rows are read from store_tab, and column 1 of
				    // each row supplies one dropdown entry.
				    string strSql="select top "+check_lei.store_num.ToString()+" * from store_tab ";
				    OleDbDataAdapter objCmd = new OleDbDataAdapter(strSql,objConn);
				    DataSet objDs = new DataSet();
				    objCmd.Fill(objDs,"rong");
				    DataTable objDt=objDs.Tables["rong"];
                
				    ArrayList alTitle = new ArrayList();
					// A shop_id from the query string goes first, so the dropdown's default first
					// selection is the shop being viewed; that name can then also appear later in
					// the list.
					if(Request.QueryString["shop_id"]!=null)
					    alTitle.Add(Request.QueryString["shop_id"].ToString());

				    alTitle.Add("所有订单");

				    for(int i=0; i<objDt.Rows.Count; ++i)
					    alTitle.Add(objDt.Rows[i].ItemArray[1]);
				    DropDownList1.DataSource=alTitle;
				    DropDownList1.DataBind();
				    objConn.Close();

					//表示式	
                    shop_sql_str=" where  day(ord_time)=day(now()) and  ord_state>0 ";
                    // "所有订单" stands for all shops; the clause then has no ?, so no parameter is
                    // bound.
                    shop_id="所有订单";
					write_str(1);
				}
				else
				{
					//表示式	
                    shop_sql_str=" where  day(ord_time)=day(now()) and ord_state>0 and shop_id=? ";
					// Bind_rptList binds the ? in the clause to this cookie value.
					shop_id=Request.Cookies["admin_limit"].Value;

					write_str(0);
				}


				// A shop_id in the query string overrides the choice above for both kinds of
				// admin; "所有订单" again selects all shops.
				if(Request.QueryString["shop_id"]!=null)
					if(Request.QueryString["shop_id"].ToString()=="所有订单")
                    {
                        shop_sql_str=" where  day(ord_time)=day(now()) and  ord_state>0 ";
                        shop_id="所有订单";
                    }
					else
                    {
                        shop_sql_str=" where  day(ord_time)=day(now()) and  ord_state>0 and shop_id=? ";
                        shop_id=Request.QueryString["shop_id"].ToString();
                    }

				string sPageId = Request.QueryString["toPage"];
				// The else belongs to the inner if: a present but non-numeric order_time gives 0,
				// and an absent one leaves the field at its default 0.
				if(Request.QueryString["order_time"]!=null)
					if(isIdNum.IsID(Request.QueryString["order_time"]))
					 order_time=Convert.ToInt32(Request.QueryString["order_time"]);
				else
					order_time=0;
						

				// A missing or non-numeric toPage falls back to page 1.
				if( sPageId==null)
					sPageId="1";
				if(!isIdNum.IsID(sPageId))
					sPageId="1";
				Bind_rptList(Convert.ToInt32(sPageId));

			}

		}

		/// <summary>
		/// Counts the order_tab rows that match shop_sql_str, derives the page count at 30 rows per
		/// page, clamps CurrentPage, and builds pager links back to main.aspx. It then fills
		/// Repeater1 using the same clause. shop_sql_str and shop_id must be set before the call.
		/// </summary>
		private void Bind_rptList(int ToPage)
		{
			CurrentPage = ToPage;

			int iPageSize	= 30;		//每页显示30行
			string strTable = "order_tab";		//表名
			string sField	= "ID";		//索引字段
			string fond;
			// fond carries order_time into every pager link, so paging keeps the selected filter.
			if(order_time==0)
               fond="";
			else
				fond="&order_time="+order_time;
			string strSql;

			//创建连接
			OleDbConnection objConn = db.CreateConnection();
			objConn.Open();
			OleDbCommand objCmd = new OleDbCommand("Select Count("+sField+") From "+strTable+" "+shop_sql_str,objConn);
			// Only the single-shop forms of the clause contain ?. OleDb matches ? markers by
			// position, so exactly one parameter is added in that case.
			if(shop_sql_str.IndexOf("?")>=0)
				objCmd.Parameters.Add(new OleDbParameter("@shop_id",shop_id));

			int iRecordCount = Convert.ToInt32(objCmd.ExecuteScalar());
		
			//计算总页数
			int iPageCount;
			// Ceiling division: 61 rows give 61/30=2 plus 1 = 3 pages, 60 rows give exactly 2, and
			// 0 rows give 0 pages.
			if(iRecordCount%iPageSize != 0) 
				iPageCount = iRecordCount/iPageSize + 1;		//总页数
			else
				iPageCount = iRecordCount/iPageSize;
		
			//如果请求的页号大于总页数的话，只显示最后一页
			if(ToPage > iPageCount) 
				CurrentPage = iPageCount;


			//输出总页数
			lbTotalPage.Text = Convert.ToString(iPageCount);
			//为导航超级连接赋值
			hlkFirstPage.NavigateUrl = "./main.aspx?shop_id="+HttpUtility.UrlEncode(shop_id)+"&toPage=1"+fond;
			hlkLastPage.NavigateUrl = "./main.aspx?shop_id="+HttpUtility.UrlEncode(shop_id)+"&toPage="+iPageCount+fond;
			//输出当前页
			lbCurrentPage.Text = Convert.ToString(CurrentPage);
			//如果当前页比第一页小的，让当前页为第一页，且上一页为不可点击状态
			if(CurrentPage <= 1) 
			{
				hlkPrevPage.Enabled = false;
				// With 0 pages, a request for page 1 is clamped to 0 and shown as 0. It is raised
				// to 1 here and then set back to 0 by the next-page check, which also disables the
				// next link.
				CurrentPage = 1;	
			}
			else
			{
				hlkPrevPage.Enabled = true;
				// The prev and next links use ToPage, the requested number, not the clamped
				// CurrentPage.
				hlkPrevPage.NavigateUrl = "./main.aspx?shop_id="+HttpUtility.UrlEncode(shop_id)+"&toPage="+(ToPage-1)+fond;
			}


			//如果当前页比最后一页大的，让当前页为最后一页，且下一页为不可点击状态
			if(CurrentPage >= iPageCount) 
			{
				hlkNextPage.Enabled = false;
				CurrentPage = iPageCount;
			}
			else
			{
				hlkNextPage.Enabled = true;
				hlkNextPage.NavigateUrl = "./main.aspx?shop_id="+HttpUtility.UrlEncode(shop_id)+"&toPage="+(ToPage+1)+fond;
			}
		
			//获取当前页的数据
			strSql = "Select Top 2 * From "+ strTable+" "+shop_sql_str;

			//绑定数据到Repeater1
			OleDbDataAdapter objCmd1 = new OleDbDataAdapter(strSql,objConn);
			// Uses the same positional binding as the count query, so both statements see the same
			// shop filter.
			if(shop_sql_str.IndexOf("?")>=0)
				objCmd1.SelectCommand.Parameters.Add(new OleDbParameter("@shop_id",shop_id));
			DataSet objDs = new DataSet();
			objCmd1.Fill(objDs);
			Repeater1.DataSource = objDs.Tables[0].DefaultView;
			Repeater1.DataBind();
			objConn.Close();

		}

		/// <summary>
		/// Filter clause appended after the table name in both queries: either empty, or one of the
		/// day-of-month and ord_state forms, with ? when limited to one shop.
		/// </summary>
		private string shop_sql_str="";
		/// <summary>
		/// Shop name bound to that ?, or "所有订单" when all shops are shown; it is also URL-encoded
		/// into every link.
		/// </summary>
		private string shop_id="";

		#region Web Form Designer generated code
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
			this.Button1.Click += new System.EventHandler(this.Button1_Click);
			this.Button2.Click += new System.EventHandler(this.Button2_Click);
			this.DropDownList1.SelectedIndexChanged += new System.EventHandler(this.DropDownList1_SelectedIndexChanged);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion

		/// <summary>
		/// Returns markup for an iframe that loads order.aspx with the same shop_id, current page
		/// and order_time, so it gives the right page only after Bind_rptList has set CurrentPage.
		/// </summary>
		public string iframeFUN()
		{
			string fond;
			if(order_time==0)
				fond="";
			else
				fond="&order_time="+order_time;

			return "<iframe frameborder='0' name='main_order' width='100%' height='100%' src='./order.aspx?shop_id="+HttpUtility.UrlEncode(shop_id)+"&toPage="+CurrentPage+fond+"' runat=server></iframe>";
		}

		/// <summary>
		/// Rebuilds the filter from the dropdown text, writes the head-manager navigation script
		/// again, and rebinds from page 1. The fields are set here because their values from the
		/// first request are not kept.
		/// </summary>
		private void DropDownList1_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			if(DropDownList1.SelectedItem.Text!="所有订单")
			{
				//表示式	
                shop_sql_str=" where day(ord_time)=day(now()) and ord_state>0 and shop_id=? ";
				shop_id=DropDownList1.SelectedItem.Text;
			}
			else
            {
                shop_sql_str=" where  day(ord_time)=day(now()) and ord_state>0 ";
                shop_id="所有订单";
            }
			write_str(1);
			Bind_rptList(Convert.ToInt32("1"));	
		}

		/// <param name="num_int">0表示店长，1表示总店长</param>
		private void write_str(int num_int)
		{

			// Writes a script block defining MM_callJS and gogo, which reload main.aspx with the
			// value of the order_time element or the toPage element appended. Mode 1 reads the
			// shop from DropDownList1 in the browser and encodes it with encodeURIComponent. Mode
			// 0 writes the server-side shop_id into the URL. Any other value writes an empty
			// string.
			string val="";

			if(num_int==1)
			{
				val="<script type=\"text/JavaScript\">\n"
					+"<!--\n"
					+"function MM_callJS(jsStr) { //v2.0\n"
					+"var rong=document.getElementById(\"order_time\").value;\n"
					+"var rong1=document.getElementById(\"DropDownList1\").options[document.getElementById(\"DropDownList1\").selectedIndex].value;\n"
					+"eval(\"this.location='./main.aspx?shop_id=\"+encodeURIComponent(rong1)+\"&order_time=\"+rong+\"'\");\n"
					+"}\n"
					+"function gogo(jsStr) \n"
					+"{ //v2.0\n"
					+"var rong=document.getElementById(\"toPage\").value;\n"
					+"var rong1=document.getElementById(\"DropDownList1\").options[document.getElementById(\"DropDownList1\").selectedIndex].value;\n"
					+"if(document.getElementById(\"order_time\").value!=null){\n"
					+"rong=rong+\"&order_time=\"+document.getElementById(\"order_time\").value;}\n"
					+"eval(\"this.location='./main.aspx?shop_id=\"+encodeURIComponent(rong1)+\"&toPage=\"+rong+\"'\");}\n"
					+"//--></script>\n";
			}
			if(num_int==0)
			{
				val="<script type=\"text/JavaScript\">\n"
					+"<!--\n"
					+"function MM_callJS(jsStr) { //v2.0\n"
					+"var rong=document.getElementById(\"order_time\").value;\n"
					+"eval(\"this.location='./main.aspx?shop_id="+HttpUtility.UrlEncode(shop_id)+"&order_time=\"+rong+\"'\");\n"
					+"}\n"
					+"function gogo(jsStr) \n"
					+"{ //v2.0\n"
					+"var rong=document.getElementById(\"toPage\").value;\n"
					+"if(document.getElementById(\"order_time\").value!=null){\n"
					+"rong=rong+\"&order_time=\"+document.getElementById(\"order_time\").value;}\n"
					+"eval(\"this.location='./main.aspx?shop_id="+HttpUtility.UrlEncode(shop_id)+"&toPage=\"+rong+\"'\");}\n"
					+"//--></script>\n";
			}

			// Response.Write during these events puts the block ahead of the rendered page markup.
			Response.Write(val);
		}//write_str Function end

		/// <summary>
		/// Looks up a customer by the numeric id typed in TextBox1 and, if one is found, copies its
		/// details into cookies and opens ../index.aspx in a new window.
		/// </summary>
		private void Button1_Click(object sender, System.EventArgs e)
		{
			//登录函数
			string name=TextBox1.Text;
			string sql="";
			// Empty or non-numeric input redirects with rong=liang, and Response.Redirect ends the
			// request, so the id concatenated below has passed isIdNum.IsID.
			if(TextBox1.Text=="" || isIdNum.IsID(TextBox1.Text)==false)
				Response.Redirect("./main.aspx?rong=liang");


			//创建数据库连接
			if(Request.Cookies["admin_limit"].Value=="总店长")
				sql="select * from users_tab where  id="+TextBox1.Text;
			else
				sql="select * from users_tab where  id="+TextBox1.Text+" and store_name=?";

			OleDbConnection rcon;
			OleDbCommand rcom;
			OleDbDataReader rread;

			rcon=db.CreateConnection();
			rcon.Open();			
						
						
			//建立连接表
			rcom=new OleDbCommand (sql,rcon);
			// Only non-head managers get the store_name ? bound to their admin_limit cookie, which
			// limits the lookup to their own store.
			if(Request.Cookies["admin_limit"].Value!="总店长")
				rcom.Parameters.Add(new OleDbParameter("@store_name",Request.Cookies["admin_limit"].Value));
			rread=rcom.ExecuteReader ();
			// When no row matches, the redirect with rong=rong makes Page_Load show the not-found
			// alert.
			if(rread.Read()==false)
			{
				rread.Close();
				Response.Redirect("./main.aspx?rong=rong");
				Response.End();
			}
			// Columns are read by ordinal position from select *: 1, 8, 9 and 13 become separate
			// cookies, and 11, 12 and 4 are joined with "、" into user_add. Each cookie expires ten
			// minutes from now.
			Response.Cookies["username"].Value=rread.GetValue(1).ToString();
			Response.Cookies["username"].Expires = DateTime.Now.AddMinutes(10);
			Response.Cookies["u_money"].Value=rread.GetValue(8).ToString();
			Response.Cookies["u_money"].Expires = DateTime.Now.AddMinutes(10);
			Response.Cookies["u_cent"].Value=rread.GetValue(9).ToString();
			Response.Cookies["u_cent"].Expires = DateTime.Now.AddMinutes(10);
			Response.Cookies["store_name"].Value=rread.GetValue(13).ToString();
			Response.Cookies["store_name"].Expires = DateTime.Now.AddMinutes(10);

			
			Response.Cookies["user_add"].Value=rread.GetValue(11).ToString()+"、"+rread.GetValue(12).ToString()+"、"+rread.GetValue(4).ToString();
			Response.Cookies["user_add"].Expires = DateTime.Now.AddMinutes(10);
			
			rread.Close();
		
			// The script opens ../index.aspx in a window named di, after the cookies have been
			// added to this response.
			Response.Write("<script language='javascript'>window.open('../index.aspx','di','left=100,top=30,toolbar=yes,location=yes,status=yes,menubar=yes,scrollbars=yes,resizable=yes,width=800,height=500');</script>");

			
			rcon.Close();
		}

		/// <summary>
		/// Same lookup as Button1_Click, but by the username in TextBox2, which is passed as a
		/// parameter instead of being concatenated.
		/// </summary>
		private void Button2_Click(object sender, System.EventArgs e)
		{
			//登录函数
			string name=TextBox1.Text;
			string sql="";
			// Only emptiness is checked here; an empty TextBox2 redirects with rong=liang.
			if(TextBox2.Text=="")
				Response.Redirect("./main.aspx?rong=liang");


			//创建数据库连接
			if(Request.Cookies["admin_limit"].Value=="总店长")
				sql="select * from users_tab where username=?";
			else
				sql="select * from users_tab where username=? and store_name=?";

			OleDbConnection rcon;
			OleDbCommand rcom;
			OleDbDataReader rread;

			rcon=db.CreateConnection();
			rcon.Open();			
						
						
			//建立连接表
			rcom=new OleDbCommand (sql,rcon);
			// Parameters are added in the order of the ? markers: username first, then store_name
			// for non-head managers.
			rcom.Parameters.Add(new OleDbParameter("@username",TextBox2.Text));
			if(Request.Cookies["admin_limit"].Value!="总店长")
				rcom.Parameters.Add(new OleDbParameter("@store_name",Request.Cookies["admin_limit"].Value));
			rread=rcom.ExecuteReader ();
			if( rread.Read()==false)
			{	
				rread.Close();
				Response.Redirect("./main.aspx?rong=rong");
			}


			else
			{
				Response.Cookies["username"].Value=rread.GetValue(1).ToString();
				Response.Cookies["username"].Expires = DateTime.Now.AddMinutes(10);
				Response.Cookies["u_money"].Value=rread.GetValue(8).ToString();
				Response.Cookies["u_money"].Expires = DateTime.Now.AddMinutes(10);
				Response.Cookies["u_cent"].Value=rread.GetValue(9).ToString();
				Response.Cookies["u_cent"].Expires = DateTime.Now.AddMinutes(10);
				Response.Cookies["store_name"].Value=rread.GetValue(13).ToString();
				Response.Cookies["store_name"].Expires = DateTime.Now.AddMinutes(10);

			
				Response.Cookies["user_add"].Value=rread.GetValue(11).ToString()+"、"+rread.GetValue(12).ToString()+"、"+rread.GetValue(4).ToString();
				Response.Cookies["user_add"].Expires = DateTime.Now.AddMinutes(10);
			
				rread.Close();
		
				Response.Write("<script language='javascript'>window.open('../index.aspx','di','left=100,top=30,toolbar=yes,location=yes,status=yes,menubar=yes,scrollbars=yes,resizable=yes,width=800,height=500');</script>");
			}
			rcon.Close();
		}
	}
}
