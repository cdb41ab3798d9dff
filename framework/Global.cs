/*
 * Holds process-wide settings in static fields, a combo box entry that displays its Text, and a
 * permissions holder whose one flag defaults to true.
 */
namespace SystemFramework
{
	/// <summary>
	/// 全局设置：当前公司、用户、语言及各模块程序集的位置，由启动程序从配置文件读入。
	/// </summary>
	public class Global
	{
		public static int CompanyID;
		public static int UserID;
		public static string LanguageTag = "";
		public static int SecurityLevel;
		public static string CompanyCode = "";
		public static string ResourceDll = "";
		public static string BasalDataAssemblyFile = "";
		public static string EngineeringAssemblyFile = "";
	}

	/// <summary>
	/// 组合框的项目：显示文字及其对应的值。
	/// </summary>
	public class ComboItem
	{
		public string Text;
		public string Value;

		public ComboItem(string text, string value)
		{
			Text = text;
			Value = value;
		}

		/// <summary>
		/// ComboBox displays ToString, so the list shows Text while Value stays out of view.
		/// </summary>
		public override string ToString()
		{
			return Text;
		}
	}

	/// <summary>
	/// 用户权限。
	/// </summary>
	public class UserPermissions
	{
		public bool IsAddable = true;
	}
}
