/*
 * Lists the admin_tab rows whose admin_lei is 0 in an editable DataGrid, and lets the user change
 * a row's password and admin_limit or delete the row. Page_Load first runs a chain of gate checks
 * on the host name, the login cookie, the permission cookie and the trial limit. When a check
 * fails, it writes a script and ends the response. Only after all checks pass does it bind the
 * grid, and only on the first request. The grid's Edit, Cancel, Update and Delete handlers each
 * open their own connection, change EditItemIndex or the table, and then requery and rebind so the
 * grid shows the new mode or data.
 */
using System;
using System.Collections;
using System.Data;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Data.OleDb;
using System.Web.Security;
namespace solneren.admin2006
{
    /// <summary>
    /// admins_edit 的摘要说明。
    /// </summary>
	public class admins_edit : System.Web.UI.Page
	{
		 /// <summary>
		 /// Grid whose events are wired in InitializeComponent; its last column must hold a
		 /// LinkButton as its first control, and edit rows must contain TextBox1 in cell 2 and
		 /// DropDownList1 in cell 3.
		 /// </summary>
		 protected System.Web.UI.WebControls.DataGrid DataGrid1;

		private void Page_Load(object sender, System.EventArgs e)
		{
            //域名判断
            string now_host = Context.Request.Url.Host.ToString();
            // Response.End stops the page, so nothing below runs for a host that
            // check_lei.check_web rejects.
            if (!check_lei.check_web(now_host))
            {
                Response.Write("<script language='javascript'>alert('此域名“" + now_host + "”不是合法域名！不能使用。请与我们联系QQ：100001')</script>");
                Response.End();
            }
            // A missing cookie or the value "no" counts as not logged in; the cookie is set to
            // "no" before the script redirects to login.aspx.
            if (Request.Cookies["admin_user"] == null || Request.Cookies["admin_user"].Value == "no")
            {
                Response.Cookies["admin_user"].Value = "no";
                Response.Write("<script language='javascript'>alert('您还没有登陆,请先登陆！');window.location.href='./login.aspx';</script>"); Response.End();
            }
            string adminleis = "08";
            if (adminleis != "no")
            {
                // Access needs an admin_manage cookie whose value contains the code in adminleis
                // as a substring; for example "05,08" passes for "08" while "05,07" fails and goes
                // back.
                if ((Request.Cookies["admin_manage"] == null) || (Request.Cookies["admin_manage"].Value == "no"))
                {  //未有进入该功能权限                     
                    Response.Write("<script language='javascript'>alert('您还没有登陆,请先登陆！');window.location.href='./login.aspx';</script>"); ; Response.End();
                }
                string this_quanxian = Request.Cookies["admin_manage"].Value;
                if (this_quanxian.IndexOf(adminleis, 0) < 0)
                {  //未有进入该功能权限                     
                    Response.Write("<script language='javascript'> window.alert('对不起！您的权限不够，请与管理员联系！');history.back();</script>"); Response.End();
                }
            }
            string admin_xian = "no";
            if (admin_xian != "no")
            {
                if ((Request.Cookies["admin_limit"] == null) || (Request.Cookies["admin_limit"].Value == "no"))
                {  //未有进入该功能权限                     
                    Response.Write("<script language='javascript'>alert('您还没有登陆,请先登陆！');window.location.href='./login.aspx';</script>"); ; Response.End();
                }
                string adminlimit = Request.Cookies["admin_limit"].Value;
                if (adminlimit == admin_xian)
                {
                    Response.Write("<script language='javascript'> window.alert('对不起！您的辖下没有分店可管理！');window.location.href='./help.aspx'</script>");
                    Response.End();
                }
            }
            //判断是否超试用量
            if (check_lei.v_test() == false)
            {
                // When check_lei.v_test reports the trial limit exceeded, the user is sent to
                // allorders.aspx and the request ends before any grid work.
                Response.Write("<script language='javascript'>alert('您现在使用的是测试版，用户或是订单数量超过10，请删除部分用户或订单后再测试功能');location.href='./allorders.aspx';</script>");
                Response.End();
            }
			// Only the first request binds here; on postbacks the grid is rebuilt from view state
			// and each command handler rebinds after its own change.
			if(this.Page.IsPostBack==false)
			{
				//取出数据库的内容到数据集当中
                OleDbConnection myConn = db.CreateConnection();
                myConn.Open();
				// Only rows with admin_lei 0 are listed; the same query is repeated in every
				// handler that rebinds, so a change to the filter must be made in all of them.
				string strsql="Select * From admin_tab where admin_lei=0";  //选出的条件要加上 “where 条件
				OleDbDataAdapter da=new OleDbDataAdapter(strsql,myConn);
				DataSet objDataSet=new DataSet();
				da.Fill(objDataSet);
				DataTable dt=objDataSet.Tables[0];    //创建表
				DataGrid1.DataSource=dt.DefaultView;
				DataGrid1.DataBind();
                myConn.Close();
			}
		}
        #region 代码生到器自动生成的代码

        override protected void OnInit(EventArgs e)
        {
            //
            // CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
            //
            InitializeComponent();
            base.OnInit(e);
        }

        /// <summary>
        ///设计器支持所需的方法 - 不要使用代码编辑器修改
        ///此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.DataGrid1.ItemCreated += new System.Web.UI.WebControls.DataGridItemEventHandler(this.DataGrid1_ItemCreated);
            this.DataGrid1.CancelCommand += new System.Web.UI.WebControls.DataGridCommandEventHandler(this.DataGrid1_CancelCommand);
            this.DataGrid1.EditCommand += new System.Web.UI.WebControls.DataGridCommandEventHandler(this.DataGrid1_EditCommand);
            this.DataGrid1.UpdateCommand += new System.Web.UI.WebControls.DataGridCommandEventHandler(this.DataGrid1_UpdateCommand);
            this.DataGrid1.DeleteCommand += new System.Web.UI.WebControls.DataGridCommandEventHandler(this.DataGrid1_DeleteCommand);
            this.Load += new System.EventHandler(this.Page_Load);

        }


        #endregion

        /// <summary>
        /// 当创建项时发生的事件处理
        /// </summary>
        /// <param name="e">当前的 EventArg</param>
        private void DataGrid1_ItemCreated(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
        {
            // Header, footer and pager rows are skipped because only data, selected and edit rows
            // carry the delete button.
            if ((e.Item.ItemType == ListItemType.Item) || (e.Item.ItemType == ListItemType.AlternatingItem) || (e.Item.ItemType == ListItemType.SelectedItem) || (e.Item.ItemType == ListItemType.EditItem))
            {

                TableCell tc;
                // The delete LinkButton is taken as the first control of the last cell, so
                // changing the column layout makes this cast throw. If the confirm returns false
                // the postback is cancelled, so DeleteCommand fires only after the user accepts.
                tc = e.Item.Cells[e.Item.Cells.Count - 1];
                LinkButton l = (LinkButton)tc.Controls[0];
                l.Attributes.Add("onclick", "return confirm('您真的要删除此行吗？');");
                l.Text = "删除";

            }
        }
        /// <summary>
        /// Builds a list of choices from the caller's string and the store names, reading at most
        /// check_lei.store_num rows of store_tab.
        /// </summary>
        public ArrayList rong_fun(string limit_str)
        {
            OleDbConnection myConn = db.CreateConnection();
            myConn.Open();
            string strsql = "select top " + check_lei.store_num.ToString() + " * from store_tab ";

            ArrayList arlAllFriends = new ArrayList();
            OleDbDataAdapter da = new OleDbDataAdapter(strsql, myConn);
            DataSet objDataSet = new DataSet();
            da.Fill(objDataSet);
            DataTable dt = objDataSet.Tables[0];

            // The caller's value goes first, then two fixed entries, then the second column of
            // each store row; e.g. with "X" and stores A and B the list is X, 待分配, 总店长, A, B.
            arlAllFriends.Add(limit_str);
            arlAllFriends.Add("待分配");
            arlAllFriends.Add("总店长");
            for (int i = 0; i < dt.Rows.Count; i++)
                arlAllFriends.Add(dt.Rows[i].ItemArray[1]);

            myConn.Close();
            return arlAllFriends;
        }
        /// <summary>
        /// 当执行编辑列命令时发生的事件处理
        /// </summary>
        /// <param name="e">当前的 DataGridCommandEventArg</param>
        private void DataGrid1_EditCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
        {
            // Setting EditItemIndex alone does not change the rendered row; the requery and
            // DataBind below rebuild the grid so that row uses its edit template.
            DataGrid1.EditItemIndex = e.Item.ItemIndex;
            //绑定控件
            OleDbConnection myConn = db.CreateConnection();
            myConn.Open();
            string strsql = "Select * From admin_tab  where admin_lei=0";  //选出的条件要加上 “where 条件
            OleDbDataAdapter da = new OleDbDataAdapter(strsql, myConn);
            DataSet objDataSet = new DataSet();
            da.Fill(objDataSet);
            DataTable dt = objDataSet.Tables[0];    //创建表
            DataGrid1.DataSource = dt.DefaultView;
            DataGrid1.DataBind();
            myConn.Close();
        }

        /// <summary>
        /// 当执行取消命令时发生的事件处理
        /// </summary>
        /// <param name="e">当前的 DataGridCommandEventArg</param>
        private void DataGrid1_CancelCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
        {
            // Setting -1 leaves edit mode without writing anything, and the rebind redraws every
            // row in display mode.
            DataGrid1.EditItemIndex = -1;
            OleDbConnection myConn = db.CreateConnection();
            myConn.Open();
            string strsql = "Select * From admin_tab  where admin_lei=0";  //选出的条件要加上 “where 条件
            OleDbDataAdapter da = new OleDbDataAdapter(strsql, myConn);
            DataSet objDataSet = new DataSet();
            da.Fill(objDataSet);
            DataTable dt = objDataSet.Tables[0];    //创建表
            DataGrid1.DataSource = dt.DefaultView;
            DataGrid1.DataBind();
            myConn.Close();
        }

        /// <summary>
        /// 当执行更新命令时发生的事件处理
        /// </summary>
        /// <param name="e">当前的 DataGridCommandEventArg</param>
        private void DataGrid1_UpdateCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
        {
            //修改
            string tempstr = "";
            string temp_jiao = "";
            OleDbConnection myConn = db.CreateConnection();
            myConn.Open();
            // A blank password box keeps the stored password, so the else branch updates only
            // admin_limit.
            if (((TextBox)e.Item.Cells[2].FindControl("TextBox1")).Text != "")
            {
                tempstr = tempstr + "admin_pwd=?";
                tempstr = tempstr + ",admin_limit=?";
                temp_jiao = "update admin_tab set " + tempstr + " where id=?";
                // OleDb binds ? placeholders by position, not by parameter name, so parameters
                // must be added in placeholder order: password, limit, then id.
                OleDbCommand myCommand = new OleDbCommand(temp_jiao, myConn);
                // The password is written as the MD5 hash from
                // FormsAuthentication.HashPasswordForStoringInConfigFile rather than as typed.
                myCommand.Parameters.Add(new OleDbParameter("@admin_pwd", FormsAuthentication.HashPasswordForStoringInConfigFile(((TextBox)e.Item.Cells[2].FindControl("TextBox1")).Text, "md5")));
                myCommand.Parameters.Add(new OleDbParameter("@admin_limit", ((DropDownList)e.Item.Cells[3].FindControl("DropDownList1")).SelectedItem.Value));
                // DataKeys holds the key value the grid kept for each row, indexed by the row's
                // ItemIndex, and it fills the id placeholder.
                myCommand.Parameters.Add(new OleDbParameter("@id", DataGrid1.DataKeys[e.Item.ItemIndex]));
                try
                {
                    myCommand.ExecuteNonQuery();
                    // Edit mode is left only on success; if the update throws, the alert is
                    // written and the row stays in edit mode after the rebind.
                    DataGrid1.EditItemIndex = -1;
                }
                catch
                {
                    Response.Write("<script language='javascript'>alert('未能更新字段，请确保填写的字段')</script>");
                }
            }
            else
            {
                tempstr = tempstr + "admin_limit=?";
                temp_jiao = "update admin_tab set " + tempstr + " where id=?";
                OleDbCommand myCommand = new OleDbCommand(temp_jiao, myConn);
                myCommand.Parameters.Add(new OleDbParameter("@admin_limit", ((DropDownList)e.Item.Cells[3].FindControl("DropDownList1")).SelectedItem.Value));
                myCommand.Parameters.Add(new OleDbParameter("@id", DataGrid1.DataKeys[e.Item.ItemIndex]));
                try
                {
                    myCommand.ExecuteNonQuery();
                    DataGrid1.EditItemIndex = -1;
                }
                catch
                {
                    Response.Write("<script language='javascript'>alert('未能更新字段，请确保填写的字段')</script>");
                }
            }


            // The grid is requeried whether or not the update succeeded, using the connection
            // still open from above.
            string temp_sql = "select * from admin_tab  where admin_lei=0";
            OleDbDataAdapter dinggou_da = new OleDbDataAdapter(temp_sql, myConn);
            DataSet dinggou_ds = new DataSet();
            dinggou_da.Fill(dinggou_ds);
            DataGrid1.DataSource = dinggou_ds.Tables[0].DefaultView;
            DataGrid1.DataBind();

            myConn.Close();
			
        }

        /// <summary>
        /// 当执行删除命令时发生的事件处理
        /// </summary>
        /// <param name="e">当前的 DataGridCommandEventArg</param>
        private void DataGrid1_DeleteCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
        {
            // Deletes the clicked row by its grid key, then requeries and rebinds the grid.
            string delsql = "delete from admin_tab  where id=?";
            OleDbConnection myConn = db.CreateConnection();
            myConn.Open();
            OleDbCommand myCommand = new OleDbCommand(delsql, myConn);
            myCommand.Parameters.Add(new OleDbParameter("@id", DataGrid1.DataKeys[e.Item.ItemIndex]));
            try
            {
                myCommand.ExecuteNonQuery();
                // Resetting EditItemIndex keeps a pending edit index from pointing at a row that
                // has shifted after the delete.
                DataGrid1.EditItemIndex = -1;
            }
            catch
            {
                // On failure the SQL text is written to the page, and the grid is still rebound
                // below.
                Response.Write(delsql);
            }

            string temp_sql = "select * from admin_tab  where admin_lei=0";
            OleDbDataAdapter dinggou_da = new OleDbDataAdapter(temp_sql, myConn);
            DataSet dinggou_ds = new DataSet();
            dinggou_da.Fill(dinggou_ds);
            DataGrid1.DataSource = dinggou_ds.Tables[0].DefaultView;
            DataGrid1.DataBind();

            myConn.Close();
        }
    }
}
