/*
 * Starts the program: Configure fills Global and the database connection settings from the
 * application config before the main window is created, because the forms read them.
 */
using System;
using System.Configuration;
using System.IO;
using System.Windows.Forms;
using DbCommon;
using SystemFramework;

namespace Shell
{
	/// <summary>
	/// 生产管理模块的启动程序。
	/// </summary>
	public class Program
	{
		[STAThread]
		public static void Main()
		{
			Configure();
			Application.Run(new MainForm());
		}

		/// <summary>
		/// 从配置文件设置全局变量及数据库连接；程序集路径相对于程序所在目录。
		/// </summary>
		public static void Configure()
		{
			// The base directory is used instead of the working directory, so relative assembly
			// paths resolve against the program folder; Path.Combine keeps an already absolute
			// setting unchanged.
			string dir = AppDomain.CurrentDomain.BaseDirectory;
			// A missing numeric setting reads as null, which Convert.ToInt32 turns into 0.
			Global.CompanyID = Convert.ToInt32(ConfigurationManager.AppSettings["CompanyID"]);
			Global.UserID = Convert.ToInt32(ConfigurationManager.AppSettings["UserID"]);
			Global.LanguageTag = ConfigurationManager.AppSettings["LanguageTag"];
			Global.SecurityLevel = Convert.ToInt32(ConfigurationManager.AppSettings["SecurityLevel"]);
			Global.CompanyCode = ConfigurationManager.AppSettings["CompanyCode"];
			Global.ResourceDll = Path.Combine(dir, ConfigurationManager.AppSettings["ResourceDll"]);
			Global.BasalDataAssemblyFile = Path.Combine(dir, ConfigurationManager.AppSettings["BasalDataAssemblyFile"]);
			Global.EngineeringAssemblyFile = Path.Combine(dir, ConfigurationManager.AppSettings["EngineeringAssemblyFile"]);
			ConnectionStringSettings cs = ConfigurationManager.ConnectionStrings["Production"];
			clsDbCommon.ProviderName = cs.ProviderName;
			clsDbCommon.ConnectionString = cs.ConnectionString;
		}
	}
}
