/*
 * Lists, adds and deletes the cities and areas kept in add_tab. A row whose add_city equals
 * add_road stands for a city, and other rows are areas under that city. Page_Load runs the domain,
 * login, permission-code and trial checks, then on a first request applies an optional delete from
 * the query string and binds the list through Bind_rptList. Bind_rptList pages 25 rows at a time,
 * fills the Repeater and the city drop-down, and records where_str2 and pagenum; delete_id reads
 * these while the Repeater renders, and Button1_Click reuses pagenum. Button1 adds an area to the
 * selected city and Button2 adds a new city row.
 */
using System;
using System.Collections;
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
	/// area 的摘要说明。
	/// </summary>
	public class area : System.Web.UI.Page
	{
		protected System.Web.UI.WebControls.DropDownList DropDownList1;
		protected System.Web.UI.WebControls.TextBox TextBox1;
		protected System.Web.UI.WebControls.Label lbCurrentPage;
		protected System.Web.UI.WebControls.HyperLink hlkLastPage;
		protected System.Web.UI.WebControls.HyperLink hlkNextPage;
		protected System.Web.UI.WebControls.HyperLink hlkPrevPage;
		protected System.Web.UI.WebControls.HyperLink hlkFirstPage;
		protected System.Web.UI.WebControls.Label lbTotalPage;
		protected System.Web.UI.WebControls.Repeater Repeater1;
		protected System.Web.UI.WebControls.TextBox TextBox2;
		protected System.Web.UI.WebControls.Button Button2;
		protected System.Web.UI.WebControls.Button Button1;
		/// <summary>
		/// City filter last passed to Bind_rptList; delete_id writes it into each row's delete call
		/// so the list can come back to the same filter.
		/// </summary>
		private string where_str2;
		/// <summary>
		/// Page number shown by the last Bind_rptList call, after clamping to the page count; only
		/// Bind_rptList assigns it.
		/// </summary>
		private string pagenum;
	
		private void Page_Load(object sender, System.EventArgs e)
		{
			//写入安装时安验证的域名
			string host_url =System.Web.HttpContext.Current.Request.Url.Host.ToString();
			// Ends the response with an alert when check_lei.check_web rejects the request's host
			// name.
			if(!(solneren.admin2006.check_lei.check_web(host_url)))
			{
				Response.Write("<script language='javascript'>alert('此域名“"+host_url+"”不是合法域名！不能使用。请与我们联系QQ：123456')</script>");   
				Response.End();
			}
			
			//写入防止用户非法登陆的验证代码
			if(Request.Cookies["admin_user"]==null || Request.Cookies["admin_user"].Value=="no" ) 
			{
				// Writing "no" to admin_user before ending makes later requests fail this same
				// test, because the condition treats "no" as not logged in.
				Response.Cookies["admin_user"].Value = "no"; 
				Response.Write("<script language='javascript'>alert('您还没有登陆,请先登陆！');window.location.href='./login.aspx';</script>");
				Response.End();
			}
	
			//控制管理员的权限部份:如果当前页面不允许当前浏览则输出错误信息！
			//********************替换这里的管理范围数代码：1数据库管理，2管理员管理，3用户管理，4硬件信息，5转帐单，6管理设置，7漫游设置，8常用转帐单，9消费类型，10消费分类，11参数设置，12系统公告**************
			string str="03";
			//********************替换这里的管理范围数代码**************

			if(str!="no")
			{

				// The page needs permission code "03"; a missing admin_manage cookie or the value
				// "no" sends the user back to login.aspx.
				if(Request.Cookies["admin_manage"]==null || Request.Cookies["admin_manage"].Value=="no" ) 
				{
					Response.Write("<script language='javascript'>alert('您还没有登陆,请先登陆！');window.location.href='./login.aspx';</script>");
					Response.End();
				}

				string str_manage;
				str_manage=Request.Cookies["admin_manage"].Value;

				// This is a substring search, so any admin_manage value that contains "03" at any
				// position passes.
				if(str_manage.IndexOf(str,0)<0)
				{
					Response.Write("<script language='javascript'> window.alert('对不起！您的权限不够，请与管理员联系！');history.back();</script>");
					Response.End();
				}
			} 

			//控制管理员的权限部份:如果当前页面不允许当前浏览则输出错误信息！
			//********************替换这里的辖下管理员代码:这两行设置是为了：分配管理员的辖下客户时有用：替换上面替换这里的权限设置：str值="no"需要替换为：不能修改自身数据的页面如：修改管理的文件str值="本人ID"**************				
			string str1="no";
			//********************替换这里的管理范围数代码:最后的值为本人的ID**************
			
			if(str1!="no")
			{


				// Runs only when str1 holds something other than "no"; with str1 set to "no"
				// above, the admin_limit checks are skipped. Otherwise the admin whose admin_limit
				// equals str1 is sent to help.aspx.
				if(Request.Cookies["admin_limit"]==null || Request.Cookies["admin_limit"].Value=="no" ) 
				{
					Response.Write("<script language='javascript'>alert('您还没有登陆,请先登陆！');window.location.href='./login.aspx';</script>");
					Response.End();
				}
                
				
				String str_limit;
				str_limit=Request.Cookies["admin_limit"].Value;


				if(str_limit==str1)
				{
					Response.Write("<script language='javascript'> window.alert('对不起！您的辖下没有分店可管理！');window.location.href='./help.aspx'</script>");
					Response.End();
				}
			} 
			// check_lei.v_test returns false when its row limits are exceeded, and the page then
			// alerts and redirects to allorders.aspx.
			if(!(solneren.admin2006.check_lei.v_test()))
			{
				Response.Write("<script language='javascript'>alert('您现在使用的是测试版，用户或是订单数量超过10，请删除部分用户或订单后再测试功能');location.href='./allorders.aspx';</script>");   
				Response.End();
			}

			// Query-string actions run only on the first request; on postbacks the control event
			// handlers rebind the list themselves.
			if(!IsPostBack)
			{

				//得到第几页的内容
				string where_str;
				where_str=Request.QueryString["where_str"];
				// A missing where_str means the list of all cities.
				if(where_str==null)
					where_str="所有城市";

				string delete_id;
				delete_id=Request.QueryString["delete_id"];
				string add_city;
				add_city=Request.QueryString["add_city"];


				// A delete happens only when both delete_id and add_city are present and delete_id
				// passes isIdNum.IsID before it is placed into the SQL text below.
				if(delete_id!=null && add_city!=null && isIdNum.IsID(delete_id))
				{
					OleDbConnection conn;
					conn=db.CreateConnection();
					conn.Open();
					string cmdStr;
					// Matching add_city=add_road tells whether the id is a city row rather than an
					// area row.
					cmdStr="select * from add_tab where id="+delete_id+" and add_city=add_road";
					OleDbCommand cmd=new OleDbCommand(cmdStr,conn);
					OleDbDataReader objReader;
					objReader=cmd.ExecuteReader();
					if (objReader.Read())
					{
						objReader.Close();
						// Deleting a city removes every row with that add_city, meaning the city
						// row and all of its areas, using the add_city value from the query
						// string.
						cmdStr="delete from add_tab  where add_city=?";
						OleDbCommand cmd1=new OleDbCommand(cmdStr,conn);
						cmd1.Parameters.Add(new OleDbParameter("@add_city",add_city));
						cmd1.ExecuteNonQuery();
					}
					else
					{
						objReader.Close();

						// For an area row, looks for another row of the same city, other than this
						// one, whose i_class is not null, not empty and not '已有分店'.
						cmdStr="select id as rong from add_tab where i_class is not null and i_class<>'' and i_class<>'已有分店' and id<>"+delete_id+" and add_city in(select add_city from add_tab where id="+delete_id+")";
						OleDbCommand cmd2=new OleDbCommand(cmdStr,conn);
						OleDbDataReader objReader1;
						objReader1=cmd2.ExecuteReader();
						if (objReader1.Read())
						{
							String xq_id;
							xq_id=objReader1.GetValue(0).ToString();
							objReader1.Close();							

							// Another such row exists, so only the chosen area row is removed and
							// the city row's i_class is left unchanged.
							cmdStr="delete from add_tab  where id="+delete_id;
							OleDbCommand cmd3=new OleDbCommand(cmdStr,conn);
							cmd3.ExecuteNonQuery();

						}
						else
						{
							objReader1.Close();

							// No such row is left, so the city row is marked '暂无分店' first. The
							// update must run before the delete, because its subquery finds the
							// city through the row that is about to be deleted.
							cmdStr="update add_tab set i_class='暂无分店' where add_city=add_road and add_city in(select add_city from add_tab where id="+delete_id+")";
							OleDbCommand cmd4=new OleDbCommand(cmdStr,conn);
							cmd4.ExecuteNonQuery();
							
							cmdStr="delete from add_tab  where id="+delete_id;
							OleDbCommand cmd5=new OleDbCommand(cmdStr,conn);
							cmd5.ExecuteNonQuery();
						}
					}
					conn.Close();
				}

				string ToPage;
				ToPage=Request.QueryString["ToPage"];
				if(ToPage==null)
					ToPage="1";
				// A non-numeric ToPage falls back to page 1; values beyond the last page are
				// clamped inside Bind_rptList.
				if(!(isIdNum.IsID(ToPage)))
					ToPage="1";
				
				
				//显示列表
				
				Bind_rptList(Convert.ToInt32(ToPage),where_str);
			}

				}


		/// <summary>
		/// Binds one page of add_tab rows for a filter. An empty string or '所有城市' lists city rows;
		/// any other value lists that city's area rows without its city row. It counts the matching
		/// rows, works out the page count, clamps the page, runs a TOP query for that page, sets
		/// the paging links and labels, rebuilds the city drop-down and binds the Repeater, all on
		/// one connection opened and closed here.
		/// </summary>
		private void Bind_rptList(int ToPage,string where_str)
		{


			string f_where_str;
			f_where_str=where_str;
			// Saved before the Repeater binds, so delete_id calls made during binding see the
			// current filter.
			where_str2=where_str;
			int p;
			p=ToPage;

			int until;//每页显示条数
			until=25;

			string StrSql;//定义SQL语句
			string tab_name;//操作的数据库名称
			string Rows_id;//操作的数据库的主键名称
			string Rows_zd;//字段
			string Order_id;//排列方式

			tab_name="add_tab";
			Rows_id="ID";
			Rows_zd="*";
			Order_id="ID Desc";
			bool by_city;
			if(where_str=="" || where_str=="所有城市")
			{
				where_str=" where add_city=add_road ";
				by_city=false;
			}
			else
			{
				// The city is passed as a positional ? parameter; OleDb binds parameters by order
				// and ignores their names.
				where_str=" where add_city=? and add_city<>add_road ";
				by_city=true;
			}

			OleDbConnection myConnection;
			//连接数据库
			myConnection=db.CreateConnection();
			myConnection.Open();

			//得到总数
			StrSql="Select Count("+Rows_id+") From "+tab_name+where_str;
			OleDbCommand myCommand1=new OleDbCommand(StrSql,myConnection);
			if(by_city)
				myCommand1.Parameters.Add(new OleDbParameter("@add_city",f_where_str));
			
			int rm_count=Convert.ToInt32(myCommand1.ExecuteScalar());//共有几个城市
			
			//总页数
			int over_pages;
			// Ceiling division: 53 rows at 25 per page give 53/25+1 = 3 pages, 50 rows give 2, and
			// 0 rows give 0 pages.
			if (rm_count%until ==0)
				over_pages= rm_count/until;
			else
				over_pages=rm_count/until+1;
			// A request past the last page shows the last page. With no rows, over_pages is 0 and
			// p becomes 0, which still takes the first-page query below.
			if(ToPage>over_pages)
				p=over_pages;

			// Later pages skip the IDs of earlier pages with NOT IN over a TOP query in the same
			// ID Desc order. For p=3 the inner query takes 25*2 = 50 IDs and the outer query takes
			// the next 25.
			if(p<=1)
				StrSql="Select Top "+until+" "+Rows_zd+" From "+tab_name+where_str+" Order By "+Order_id;
			else
				StrSql="Select Top "+until+" "+Rows_zd+" From "+tab_name+where_str+" and "+ Rows_id+" Not In ( Select Top "+until*(p-1)+" "+Rows_id+" From "+tab_name+where_str+" Order By "+ Order_id+" ) Order By "+Order_id;
			
			OleDbDataAdapter myDataAdapter=new OleDbDataAdapter(StrSql, myConnection);//定义数据库连接
			if(by_city)
			{
				myDataAdapter.SelectCommand.Parameters.Add(new OleDbParameter("@add_city",f_where_str));
				// For p>1 the filter appears twice in the SQL, once in the outer query and once in
				// the inner one, so the city value is bound a second time in that order.
				if(p>1)
					myDataAdapter.SelectCommand.Parameters.Add(new OleDbParameter("@add_city2",f_where_str));
			}
			DataSet myDS = new DataSet();
			myDataAdapter.Fill(myDS);//读出数据
			
			this.lbTotalPage.Text=Convert.ToString(over_pages);//显示总页数
			// Paging links carry the filter URL-encoded so Page_Load can pass it back to
			// Bind_rptList.
			this.hlkFirstPage.NavigateUrl = "?ToPage=1&where_str="+HttpUtility.UrlEncode(f_where_str);//首页
			this.hlkLastPage.NavigateUrl = "?ToPage="+over_pages.ToString()+"&where_str="+HttpUtility.UrlEncode(f_where_str);//尾页
			lbCurrentPage.Text=Convert.ToString(p);//显示当前页数
			// Stores the clamped page for delete_id and Button1_Click.
			pagenum=Convert.ToString(p);//2005-11-11输出的当前页码记录
			// The previous link is disabled on the first page and the next link on the last; with
			// no rows both are disabled.
			if (p<=1)
			{ 
				this.hlkPrevPage.Enabled = false;//是否可操作
				p=1;
			}
			else
			{
				this.hlkPrevPage.Enabled = true;//是否可操作
				this.hlkPrevPage.NavigateUrl = "?ToPage="+(ToPage-1).ToString()+"&where_str="+HttpUtility.UrlEncode(f_where_str);//上一页
			}
			if (p>=over_pages)
			{
				this.hlkNextPage.Enabled = false;//是否可操作
				p=over_pages;
			}
			else
			{
				this.hlkNextPage.Enabled = true;//是否可操作
				this.hlkNextPage.NavigateUrl = "?ToPage="+(ToPage+1).ToString()+"&where_str="+HttpUtility.UrlEncode(f_where_str);//下一页
			}
			
			//显示城市列表

			StrSql="Select "+Rows_zd+" From "+tab_name+" where add_city=add_road Order By "+Order_id;

			ArrayList citylist=new ArrayList();

			OleDbDataAdapter cityAdapter=new OleDbDataAdapter(StrSql, myConnection);//定义数据库连接
			DataSet cetDS = new DataSet();
			cityAdapter.Fill(cetDS);//读出城市

			DataTable dt=cetDS.Tables[0];

			// The current filter goes first so it is the selected item after binding, followed by
			// '所有城市' and then the second column of every city row, taken by position from add_tab.
			citylist.Add(f_where_str);
			citylist.Add("所有城市");
	
			for (int i=0; i<dt.Rows.Count; i++)
				citylist.Add(dt.Rows[i].ItemArray[1]);

			DropDownList1.DataSource=citylist;
			DropDownList1.DataBind();


			Repeater1.DataSource=myDS.Tables[0].DefaultView;//把数据显示在列表中
			Repeater1.DataBind();//绑定数据

			myConnection.Close();
		}

		#region Web 窗体设计器生成的代码
		/// <summary>
		/// InitializeComponent attaches Page_Load and the control handlers before base.OnInit runs.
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
		{	this.DropDownList1.SelectedIndexChanged += new System.EventHandler(this.DropDownList1_SelectedIndexChanged);
			this.Button1.Click += new System.EventHandler(this.Button1_Click);
			this.Button2.Click += new System.EventHandler(this.Button2_Click);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion

		/// <summary>
		/// Changing the city filter starts again at page 1 of the selected city, or of all cities
		/// when '所有城市' is chosen.
		/// </summary>
		private void DropDownList1_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			string where_str;
			where_str=DropDownList1.SelectedItem.Text;
			Bind_rptList(1,where_str);
	
		}

		/// <summary>
		/// Adds an area under the city selected in the drop-down. It refuses '所有城市' and an empty
		/// TextBox1, and first checks for an existing row with the same city and area.
		/// </summary>
		private void Button1_Click(object sender, System.EventArgs e)
		{

			if(DropDownList1.SelectedItem.Text=="所有城市")
				Response.Write("<script language='javascript'> window.alert('抱歉！请在左边“所属城市”内先选好城市，然后再添加地址！');</script>");
			else if(TextBox1.Text!="")
			{

				OleDbConnection conn1;
				conn1=db.CreateConnection();
				conn1.Open();
				string cmdStr;
				cmdStr="select * from add_tab where add_city=? and add_road=?";
				OleDbCommand cmd=new OleDbCommand(cmdStr,conn1);
				cmd.Parameters.Add(new OleDbParameter("@add_city",DropDownList1.SelectedItem.Text));
				cmd.Parameters.Add(new OleDbParameter("@add_road",TextBox1.Text));
				OleDbDataReader objReader;
				objReader=cmd.ExecuteReader();//如果读取则表示该城市中已存在该地区
				if (objReader.Read())
				{
					objReader.Close();
					Response.Write("<script language='javascript'>alert('您好，所选城市的该地区“已存在！”，不能再添加!');</script>");
				}
				else
				{
					objReader.Close();
					// db.AddRow receives the values and the column names as two arrays paired by
					// index.
					string[] RowsRs = new string[2];
					RowsRs[0]=DropDownList1.SelectedItem.Text;
					RowsRs[1]=TextBox1.Text;
					
					string[] Rows1Rs = new string[2];//定义数组
					Rows1Rs[0]="add_city";
					Rows1Rs[1]="add_road";
					
					if(db.AddRow(Rows1Rs,RowsRs,"add_tab","id"))
					{
						Response.Write("<script language='javascript'> window.alert('已添加地区！');</script>");
						// pagenum is set only by a Bind_rptList call earlier in this request; when
						// it is still null, Convert.ToInt32 gives 0 and Bind_rptList shows the
						// first page.
						Bind_rptList(Convert.ToInt32(pagenum),DropDownList1.SelectedItem.Text);//刷新页面重新读取数据
					}
				}
				conn1.Close();
			}
			else
				Response.Write("<script language='javascript'> window.alert('地区不能为空！');</script>");
		}

		/// <summary>
		/// Adds a new city as a row whose add_city and add_road both hold the name, which is how
		/// Bind_rptList tells city rows from area rows, with i_class set to '暂无分店'. Any existing
		/// row with that add_city blocks the insert.
		/// </summary>
		private void Button2_Click(object sender, System.EventArgs e)
		{
			if(TextBox2.Text=="")
				Response.Write("<script language='javascript'> window.alert('请先输入城市名如：“厦门”！');</script>");
			else
			{

				OleDbConnection conn1;
				conn1=db.CreateConnection();
				conn1.Open();
				string cmdStr;
				cmdStr="select * from add_tab where add_city=?";
				OleDbCommand cmd=new OleDbCommand(cmdStr,conn1);
				cmd.Parameters.Add(new OleDbParameter("@add_city",TextBox2.Text));
				OleDbDataReader objReader;
				objReader=cmd.ExecuteReader();//如果读取则表示系统中已存在该城市
				if (objReader.Read())
				{
					objReader.Close();
					Response.Write("<script language='javascript'>alert('您好，您所选择的城市“已存在！”，不能再添加!');</script>");
				}
				else
				{
					objReader.Close();
					string[] RowsRs = new string[3];
					RowsRs[0]=TextBox2.Text;
					RowsRs[1]=TextBox2.Text;
					RowsRs[2]="暂无分店";
					
					string[] Rows1Rs = new string[3];//定义数组
					Rows1Rs[0]="add_city";
					Rows1Rs[1]="add_road";
					Rows1Rs[2]="i_class";
					
					if(db.AddRow(Rows1Rs,RowsRs,"add_tab","id"))
					{

						// The city name is JavaScript-string encoded because it is written inside
						// the alert text.
						Response.Write("<script language='javascript'> window.alert('新分店名为：“"+HttpUtility.JavaScriptStringEncode(TextBox2.Text)+"”添加完成！');</script>");
						// Returns to page 1 of all cities so both the list and the drop-down
						// include the new city row.
						Bind_rptList(1,"所有城市");//刷新页面重新读取数据
					}
				}
				conn1.Close();
			}
		}


		//写在 onclick="..." 里：城市名先按 JavaScript 字符串编码，再按 HTML 属性编码
		public string delete_id (string idStr,string add_city)
		{
			return "gogo3('"+idStr+"','"+HttpUtility.HtmlAttributeEncode(HttpUtility.JavaScriptStringEncode(where_str2))+"','"+pagenum+"','"+HttpUtility.HtmlAttributeEncode(HttpUtility.JavaScriptStringEncode(add_city))+"');";
		}
	}
}
