/*
 * Lists the veg_tab items whose veg_lei is 饮料, twelve per page, in a Repeater with first,
 * previous, next and last links that reload with action=drink and a ToPage value. A search control
 * is loaded into PlaceHolder1 on every request, but binding runs only on the first load.
 * ItemDataBound breaks the table row so items come out four per row. The template helpers shorten
 * text by GBK byte length and use the store_name cookie to decide whether an item gets a quantity
 * box.
 */
namespace solneren
{
    using System;
    using System.Data;
    using System.Web;
    using System.Web.UI.WebControls;
    using System.Web.UI.HtmlControls;
    /// <summary>
    /// drink_list 的摘要说明。
    /// </summary>
    public class drink_list : System.Web.UI.UserControl
    {
        protected System.Web.UI.WebControls.Repeater Repeater1;
        protected System.Web.UI.WebControls.Label lbTotalPage;
        protected System.Web.UI.WebControls.HyperLink hlkLastPage;
        protected System.Web.UI.WebControls.HyperLink hlkNextPage;
        protected System.Web.UI.WebControls.HyperLink hlkPrevPage;
        protected System.Web.UI.WebControls.HyperLink hlkFirstPage;
        protected System.Web.UI.WebControls.Label lbCurrentPage;
        protected System.Web.UI.WebControls.PlaceHolder PlaceHolder1;

        private int i = 0;//行小计

        private void Page_Load(object sender, System.EventArgs e)
        {
            // 在此处放置用户代码以初始化页面
            // 读取查询栏目
            this.PlaceHolder1.Controls.Clear();
            this.PlaceHolder1.Controls.Add(LoadControl("search.ascx"));
            //通知rptList绑定数据
            if (!IsPostBack)
            {
                // A missing page number, or one that IsID rejects, falls back to page 1.
                string ToPage = Request.QueryString.Get("ToPage");
                if (ToPage == null) ToPage = "1";
                if (!isIdNum.IsID(ToPage)) ToPage = "1";
                Bind_rptList(Convert.ToInt32(ToPage));
            }
        }

        private void Bind_rptList(int ToPage)//分页关键程序
        {
            int mtPage = ToPage;
            int intPageSize = 12;
            int intPageCount;
            int temp;
            String strSql;

            //配置数据库操作参数
            string TableName = "veg_tab";
            string strId = "ID";
            string strColumnList = "*";
            string strOrder = "sort_num desc,id desc";
            //搜索条件
            string strWhereConnected = " where veg_lei='饮料' ";
            System.Data.OleDb.OleDbConnection myConnection = db2.CreateConnection();
            myConnection.Open();
            // Counts the matching rows; the page count below is this count divided by 12, rounded
            // up. For example, 25 rows give 2 with a remainder, so 3 pages, and 0 rows give 0
            // pages.
            System.Data.OleDb.OleDbCommand myCommand = new System.Data.OleDb.OleDbCommand("Select Count(" + strId + ") From " + TableName + strWhereConnected, myConnection);
            //得到记录总数
            temp = Convert.ToInt32(myCommand.ExecuteScalar());

            //构造查询
            if (temp % intPageSize != 0)
                intPageCount = temp / intPageSize + 1;
            else
                intPageCount = temp / intPageSize;

            // A request past the last page shows the last page; with 0 pages mtPage becomes 0 and
            // the first-page query below is used.
            if (ToPage > intPageCount) mtPage = intPageCount;

            if (mtPage <= 1)
            {
                strSql = "Select Top " + intPageSize + " " + strColumnList +
                " From " + TableName + strWhereConnected + " Order By " + strOrder;
            }
            else
            {
                // Page p skips the ids of the first 12 × (p − 1) rows in the same order and takes
                // the next 12; for page 3 the inner query returns the top 24 ids.
                strSql = "Select Top " + intPageSize + " " + strColumnList +
                " From " + TableName + " Where  veg_lei='饮料' and " + strId + " Not In ( Select Top " +
                intPageSize * (mtPage - 1) + " " + strId + " From " + TableName + strWhereConnected +
                " Order By " + strOrder + " ) Order By " + strOrder;
            }



            System.Data.OleDb.OleDbDataAdapter myDataadapter = new System.Data.OleDb.OleDbDataAdapter(strSql, myConnection);
            DataSet ds = new DataSet();
            myDataadapter.Fill(ds);
 
            //控制实现分页功能
            lbTotalPage.Text = System.Convert.ToString(intPageCount);
            hlkFirstPage.NavigateUrl = "?action=drink&ToPage=1";
            hlkLastPage.NavigateUrl = "?action=drink&ToPage=" + intPageCount;

            lbCurrentPage.Text = Convert.ToString(mtPage);

            // The labels are already set, so adjusting mtPage here only affects the next-link
            // test. With 0 pages mtPage becomes 1, which is at least 0, so both links are
            // disabled.
            if (mtPage <= 1)
            {
                hlkPrevPage.Enabled = false;
                mtPage = 1;
            }
            else
            {
                hlkPrevPage.Enabled = true;
                // The previous and next links are computed from the requested ToPage, not from the
                // adjusted mtPage.
                hlkPrevPage.NavigateUrl = "?action=drink&ToPage=" + (ToPage - 1);
            }
            if (mtPage >= intPageCount)
            {
                hlkNextPage.Enabled = false;
                mtPage = intPageCount;
            }
            else
            {
                hlkNextPage.Enabled = true;
                hlkNextPage.NavigateUrl = "?action=drink&ToPage=" + (ToPage + 1);
            }

            Repeater1.DataSource = ds.Tables[0].DefaultView;
            Repeater1.DataBind();

            myConnection.Close();
        }

        //判断字符长度
        public string temp_fun1(string temp_str, int temp_len)
        {
            // Counts bytes in code page 936 (GBK), where a Chinese character takes two bytes and
            // an ASCII one takes one byte. Text over temp_len bytes is cut to temp_len / 2 − 1
            // characters. Example: 15 Chinese characters with temp_len 20 make 30 bytes, so 9
            // characters remain.
            byte[] temp_Bytes = System.Text.Encoding.GetEncoding(936).GetBytes(temp_str);
            int temp_count = temp_Bytes.Length;
            if (temp_count > temp_len)
                temp_str = temp_str.Substring(0, Convert.ToInt32(temp_len / 2 - 1));
            return temp_str;
        }

        #region Web 窗体设计器生成的代码

        override protected void OnInit(EventArgs e)
        {
            InitializeComponent();
            base.OnInit(e);
        }

        private void InitializeComponent()
        {
            this.Repeater1.ItemDataBound += new System.Web.UI.WebControls.RepeaterItemEventHandler(this.Repeater1_ItemDataBound);
            this.Load += new System.EventHandler(this.Page_Load);
        }

        #endregion

        private void Repeater1_ItemCommand(object source, RepeaterCommandEventArgs e)
        {
        }
        //按行数换行
        private void Repeater1_ItemDataBound(object sender, RepeaterItemEventArgs e)
        {
            // The counter lives on the control instance, so it restarts on each request. The first
            // ItemDataBound event is passed over. After that, the event at count 4, 8, … appends
            // the closing row markup and a spacer row to that item, so the events counted 1 to 4
            // share one table row.
            if (i == 0)
            {
                i++;
                return;
            }
            if (i % 4 == 0)//四列换一次行
                e.Item.Controls.Add(new System.Web.UI.LiteralControl("</tr><tr><td colspan='4'>&nbsp;</td></tr><tr>"));
            i++;
        }

        public string lei_fun(string tab_id, string store_names)
        {
            string str = "";
            // When a store_name cookie other than no is present, an item whose store_names text
            // doesn't contain that store shows 无. Otherwise the item gets a two-character input
            // named num plus its id, for example num12.
            if (Request.Cookies["store_name"] != null && Request.Cookies["store_name"].Value != "no")
                if (store_names.IndexOf(Request.Cookies["store_name"].Value, 0) < 0)
                    str = "无";
                else
                    str = "<input type='text' maxlength='2'  onMouseOver='this.select()'  name='num" + tab_id + "' style='WIDTH: 16px; HEIGHT: 18px' >";
            else
                str = "<input type='text' maxlength='2'  onMouseOver='this.select()'  name='num" + tab_id + "' style='WIDTH: 16px; HEIGHT: 18px' >";
            return str;
        }

        public string lei_fun2(string tab_id, string store_names)
        {
            string str = "";
            // Uses the same test as lei_fun, but returns 99999 in place of the id for items the
            // chosen store doesn't carry.
            if (Request.Cookies["store_name"] != null && Request.Cookies["store_name"].Value != "no")
                if (store_names.IndexOf(Request.Cookies["store_name"].Value, 0) < 0)
                    str = "99999";
                else
                    str = tab_id;
            else
                str = tab_id;
            return str;
        }
    }
}
