/*
 * Renders a JPEG pie chart of twelve monthly sales values for one store and year taken from the
 * query string. Page_Load reads the matching statistics_tab row and ends the response with a text
 * message when there is no row or every month is zero. Otherwise it draws a legend and pie slices
 * whose colors come from GetColor by month index, then writes the bitmap to the response stream.
 */
namespace solneren.admin2006
{
	using System;
	using System.Drawing;
	using System.Drawing.Imaging;
	using System.Web;
	using System.Web.UI;
	using System.Data.OleDb;

	/// <summary>
	///	statistics_for_store 的摘要说明。
	/// </summary>
	public class statistics_for_store : System.Web.UI.Page
	{
		private void Page_Load(object sender, System.EventArgs e)
		{
			// 在此处放置用户代码以初始化页面
			string year_str=Request.QueryString["year_str"];
			// Both query values are used as command parameters and in the chart title.
			string store_name=Request.QueryString["store_name"];
			OleDbConnection MyConn=db.CreateConnection();
			MyConn.Open();
			string sqlreco=" SELECT * FROM statistics_tab where year_str=? and store_name=?";
			OleDbCommand reco_command=new OleDbCommand(sqlreco,MyConn);        
			reco_command.Parameters.Add(new OleDbParameter("@year_str",year_str.ToString()));
			reco_command.Parameters.Add(new OleDbParameter("@store_name",store_name.ToString()));
			OleDbDataReader reco_result=reco_command.ExecuteReader();
			int[] pic_data=new int[12];
			string[] pic_name=new string[12];
			int i=0;
			int bo=0;
			if(reco_result.Read())
			{
				for(int inc=0;inc<12;inc++)
				{
					// Columns 1 to 12 hold the months and column 0 is skipped; i and inc advance
					// together.
					pic_data[i]=reco_result.GetInt32(inc+1);
					pic_name[i]=(i+1).ToString()+"月";
					if(pic_data[i]!=0)
					{
						bo=bo+pic_data[i];
					}
					i++;
				}
				// A zero total would divide by zero in the angle loop, so this case stops before
				// drawing.
				if(bo==0)
				{
					Response.Write("<hr5>您选择的条件没有任何销售业绩！</hr5>");
					MyConn.Close();
					Response.End();
				}
			}
			else
			{
				Response.Write("<hr5>您选择的条件没有任何销售业绩！</hr5>");
				MyConn.Close();
				Response.End();
			}
			MyConn.Close();
			reco_result.Close();
			Bitmap bmp=new Bitmap(600,300);
			Graphics g=Graphics.FromImage(bmp);
			g.Clear(Color.Snow);
			g.DrawString(year_str+"年度"+store_name+"销售情况一览表",new System.Drawing.Font("宋体",16),System.Drawing.Brushes.Black,new Point(5,5));
			// p1 places the legend swatch, p2 the month label and p3 the value. Each row moves
			// down 15 pixels, so the twelve rows start at y 30 through 195.
			Point p1=new Point(515,30);
			Point p2=new Point(540,30);
			Point p3=new Point(565,30);
			g.DrawString("单位：元",new System.Drawing.Font("宋体",9),System.Drawing.Brushes.Black,new Point(515,12));
			for(int j=0;j<pic_name.Length;j++)
			{
				g.FillRectangle(new SolidBrush(GetColor(j)),p1.X,p1.Y,20,10);
				g.DrawRectangle(Pens.Black,p1.X,p1.Y,20,10);
				g.DrawString(pic_name[j].ToString(),new System.Drawing.Font("宋体",9),System.Drawing.Brushes.Black,p2);
				g.DrawString(pic_data[j].ToString(),new System.Drawing.Font("宋体",9),System.Drawing.Brushes.Black,p3);
				p1.Y+=15;
				p2.Y+=15;
				p3.Y+=15;
			}
			int totalValue=0;
			float sAngle=0F,mAngle=0F;
			for(int j=0;j<pic_data.Length;j++)
				totalValue+=pic_data[j];
			for(int j=0;j<pic_data.Length;j++)
			{
				// The last slice takes whatever angle remains, so truncation in earlier slices
				// leaves no gap in the circle.
				if(j==pic_data.Length-1)
					sAngle=360F-mAngle;
				else
				{
					int tempa=pic_data[j];
					// Integer division truncates each angle, e.g. 100 of a total of 700 gives
					// 36000/700 = 51 degrees.
					sAngle=tempa*360/totalValue;
				}
				g.DrawPie(Pens.Black,100F,40F,250F,250F,mAngle,sAngle);
				g.FillPie(new SolidBrush(GetColor(j)),100F,40F,250F,250F,mAngle,sAngle);
				mAngle+=sAngle;
			}
			Pen pen=new Pen(Color.Green,2);
			g.DrawRectangle(pen,1,1,598,298);
			// On this path only the image bytes are written to the response.
			bmp.Save(Response.OutputStream,ImageFormat.Jpeg);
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
		/// 设计器支持所需的方法 - 不要使用代码编辑器 
		/// 修改此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{    
			this.Load += new System.EventHandler(this.Page_Load);
		}
		#endregion
		/// <summary>
		/// Gives each month index a fixed color, so the legend swatch and its pie slice match.
		/// </summary>
		private Color GetColor(int itemIndex)
		{
			switch(itemIndex)
			{
				case 0:
					return  Color.Cornsilk;
				case 1:
					return Color.Red;
				case 2:
					return Color.Yellow;
				case 3:
					return Color.Peru;
				case 4:
					return Color.Orange;
				case 5:
					return Color.Coral;
				case 6:
					return Color.Gray;
				case 7:
					return Color.Maroon;
				case 8:
					return Color.Chartreuse;
				case 9:
					return Color.White;
				case 10:
					return Color.Green;
				case 11:
					return Color.LightBlue;
				case 12:
					return Color.Chartreuse;
				default:
					return Color.Green;
			}
		}
	}
}
