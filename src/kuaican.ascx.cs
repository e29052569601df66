/*
 * Lists veg_tab rows that have one fixed veg_lei value, 24 per page, in a Repeater, with first,
 * previous, next and last links that carry the page number in the kuaican_ToPage query parameter.
 * Page_Load cleans that parameter and hands it to Bind_rpt, which counts the matching rows, clamps
 * the page, runs one query for just that page and sets the pager labels and links. While the
 * Repeater binds, rptList_ItemDataBound inserts table row breaks between items. lei_fun and
 * lei_fun2 are public per-item helpers whose output depends on the store_name cookie.
 */
namespace solneren
{
    using System;
    using System.Data;
    using System.Data.OleDb;
    using System.Web;
    using System.Web.UI;
    using System.Web.UI.WebControls;
    using System.Web.UI.HtmlControls;
    using System.Web.Security;

    public class kuaican : System.Web.UI.UserControl
    {
        protected System.Web.UI.WebControls.Label lbTotalPage;
        protected System.Web.UI.WebControls.Label lbCurrentPage;
        protected System.Web.UI.WebControls.HyperLink hlkFirstPage;
        protected System.Web.UI.WebControls.HyperLink hlkPrevPage;
        protected System.Web.UI.WebControls.HyperLink hlkNextPage;
        protected System.Web.UI.WebControls.HyperLink hlkLastPage;

        protected System.Web.UI.WebControls.Repeater rptList3;

        private void Page_Load(object sender, System.EventArgs e)
        {
            // A missing value or one that isIdNum.IsID rejects falls back to page 1, so
            // Convert.ToInt32 below only sees accepted input.
            string tPage = Request.QueryString["kuaican_ToPage"];
            if(tPage == null)
                tPage = "1";
            if(!isIdNum.IsID(tPage))
            tPage = "1";
            Bind_rpt(Convert.ToInt32(tPage));
        }

        /// <summary>
        /// Pages with the "Top N ... Not In (Top M ...)" pattern: page p takes the first 24 rows
        /// left after skipping the first 24*(p-1) IDs in the same sort order. For example, page 3
        /// skips the top 48 IDs and returns the next 24.
        /// </summary>
        private void Bind_rpt(int ToPage)
        {
            int tPage = ToPage, PageSize=24, tPageCount, recordCount;
            string sqlCommand, Tablename="veg_tab",KeyField="ID",strFields="*",Sort="sort_num desc,ID Desc";
            OleDbConnection sqlcon = db2.CreateConnection();
            sqlcon.Open();

            OleDbCommand command = new OleDbCommand("Select Count(" + KeyField + ") From veg_tab where veg_lei='快餐' ", sqlcon);
            recordCount = Convert.ToInt32(command.ExecuteScalar()); 

            // Ceiling division: 50 rows give 50/24 = 2, plus 1, so 3 pages; 48 rows give exactly
            // 2; 0 rows give 0 pages.
            if(recordCount % PageSize != 0)
                tPageCount = (recordCount / PageSize) + 1;
            else
                tPageCount = (recordCount / PageSize);
    
            // A page past the end is pulled back to the last page. With no rows tPageCount is 0,
            // so tPage becomes 0 and the first-page query below is used.
            if(ToPage > tPageCount)
                tPage = tPageCount;
    
            // The subquery must use the same veg_lei filter and Sort as the outer query; otherwise
            // the skipped IDs would not be the rows of the earlier pages.
            if(tPage <= 1)
                sqlCommand = "Select Top " + PageSize + " " + strFields + " From " + Tablename + " where veg_lei='快餐'  Order By " + Sort;
            else
                sqlCommand = "Select Top " + PageSize + " " + strFields + " From " + Tablename + " Where  veg_lei='快餐' and id Not In ( Select Top " + PageSize * (tPage - 1) + " " + KeyField + " From " + Tablename + "  where veg_lei='快餐'  Order By " + Sort +" ) Order By " + Sort;
        
    		OleDbDataAdapter myCommand = new OleDbDataAdapter(sqlCommand, sqlcon);
		    DataSet myDataset = new DataSet();
		    myCommand.Fill(myDataset);

            lbTotalPage.Text = Convert.ToString(tPageCount);
            // The links are relative query strings, so they reload the current page, and the
            // fragment scrolls back to the kuaican anchor.
            hlkFirstPage.NavigateUrl = "?kuaican_ToPage=1"+"&#kuaican";
            hlkLastPage.NavigateUrl = "?kuaican_ToPage=" + tPageCount + "&#kuaican";
            lbCurrentPage.Text = Convert.ToString(tPage);
            // On page 1, or on page 0 of an empty list, there is no previous page, so the link is
            // disabled.
            if(tPage <= 1)
            {
                hlkPrevPage.Enabled = false;
                tPage = 1;
            }
            else
            {
                hlkPrevPage.Enabled = true;
                hlkPrevPage.NavigateUrl = "?kuaican_ToPage=" + (ToPage - 1) +"&#kuaican";
            }
            // With 0 pages, tPage is 1 after the step above and 1 >= 0, so Next is disabled as
            // well.
            if(tPage >= tPageCount)
            {
                hlkNextPage.Enabled = false;
                tPage = tPageCount;
            }
            else
            {
                hlkNextPage.Enabled = true;
                hlkNextPage.NavigateUrl = "?kuaican_ToPage=" + (ToPage + 1) +"&#kuaican";
            }
    
            rptList3.DataSource = myDataset.Tables[0].DefaultView;
            rptList3.DataBind();
            sqlcon.Close();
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
            this.rptList3.ItemDataBound += new System.Web.UI.WebControls.RepeaterItemEventHandler(this.rptList_ItemDataBound);
            this.Load += new System.EventHandler(this.Page_Load);

        }
        #endregion
    /// <summary>
    /// Counts the items bound so far in this request; a new control instance starts it at 0.
    /// </summary>
    private int i;
  /// <summary>
  /// Every call increments i. On the calls where i is 2, 4, 6 and so on, the handler appends a
  /// literal that closes the current table row and opens the next one. This groups the bound items
  /// into table rows.
  /// </summary>
  private void rptList_ItemDataBound(Object sender,RepeaterItemEventArgs e)
    {
        if(i==0)
            i++;
        else 
        {
            if (i%2== 0)
                e.Item.Controls.Add(new LiteralControl("</tr><tr>"));
            i++;
        }
    } 

    /// <summary>
    /// With a store_name cookie present and not "no", an item whose store_names does not contain
    /// the cookie value as a substring gets the fixed text. Otherwise it gets a 2-character text
    /// box named "num" + tab_id. With no usable cookie, every item gets the box. store_names must
    /// not be null when the cookie is set, because IndexOf is called on it.
    /// </summary>
    public string lei_fun(string tab_id,string store_names)
    {
        string temp_str="";
        if(Request.Cookies["store_name"] != null && Request.Cookies["store_name"].Value != "no")
        {

            if(store_names.IndexOf(Request.Cookies["store_name"].Value,0)<0)
                temp_str="无";
            else
                temp_str="<input type='text' maxlength='2'  onMouseOver='this.select()'  name='num"+tab_id+"' style='WIDTH: 16px; HEIGHT: 18px' >";
        }
        else
                temp_str="<input type='text' maxlength='2'  onMouseOver='this.select()'  name='num"+tab_id+"' style='WIDTH: 16px; HEIGHT: 18px' >";

        return temp_str;
    }

    /// <summary>
    /// Uses the same cookie and substring test as lei_fun. When the test fails it returns the
    /// literal "99999" in place of the item's ID; otherwise it returns tab_id unchanged.
    /// </summary>
    public string lei_fun2(string tab_id,string store_names)
    {
        string temp_str="";
        if(Request.Cookies["store_name"] != null && Request.Cookies["store_name"].Value != "no")
        {
            if(store_names.IndexOf(Request.Cookies["store_name"].Value,0)<0)
                temp_str="99999";
            else
                temp_str=tab_id;
        }
        else
            temp_str=tab_id;

        return temp_str;
    }


    }
}
