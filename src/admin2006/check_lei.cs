/*
 * Holds shared settings and static checks used by the admin pages. test_bool switches between two
 * modes. While it is true, check_web accepts every host and v_test enforces row limits; while it
 * is false, check_web compares the host with web_sitename and v_test always passes.
 */
using System;
using System.Data.OleDb;

namespace solneren.admin2006
{
	/// <summary>
	/// 这里设置全局变量。
	/// </summary>
	public class check_lei
	{
		public static string web_sitename="www.portal.example";
		public static int store_num=5;
		
		private static bool test_bool=true;

		public check_lei()
		{
		}
		
		//##对管理员的验证
		//判断管理员是否是所有管理员
		public static bool check_admin(String admin_user)
		{
			if(admin_user.ToString() == "yes")
				return true;
			else
				return false;
		}

		//判断管理员是否管理此范围
		public static bool check_manage(String admin_manage,String manage_num)
		{
			// check_manage is a substring test, like the inline permission checks on the pages.
			int str;
			str=admin_manage.IndexOf(manage_num);
			if(str<0)
				return false;
			else
				return true;
		}

		//域名验证
		public static bool check_web(string web_url)
		{

			if(test_bool)
				return true;

			string web_ag;
			web_ag="";

			if(web_url=="localhost")
				return true;
			else if(web_url==web_sitename)
				return true;
			else
			{
				int i;
				i=web_url.IndexOf("www.");//int 为了比较判断
				if (i<0) //（没有匹配项）
					web_ag="www."+web_sitename; 
				else
					web_ag=web_sitename; 

				if(web_url.IndexOf(web_ag.ToString())<0)
					return false;
				else
					return true;
			}
		}


		public static bool v_test()
		{
			if(!test_bool)
				return true;
			else
			{
				OleDbConnection myConnection;
				myConnection=db.CreateConnection();
				myConnection.Open();

				OleDbCommand myCommand=new OleDbCommand("Select count(id) as conut_num  From order_tab where ord_state>0",myConnection);
				string rong;
				rong=myCommand.ExecuteScalar().ToString();
				// More than 50 orders with ord_state above 0, or more than 10 users below, makes
				// v_test return false; the connection is closed before each return.
				if(rong!="" && Convert.ToInt32(rong)>50)
				{
					myConnection.Close();
					return false;
				}

				OleDbCommand myCommand1=new OleDbCommand("Select count(id) as conut_num  From users_tab",myConnection);
				rong=myCommand1.ExecuteScalar().ToString();
				if(rong!="" && Convert.ToInt32(rong)>10)
				{
					myConnection.Close();
					return false;
				}

				myConnection.Close();
				return true;
			}
		}
		
		
	}
}
