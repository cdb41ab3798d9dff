namespace BasalData
{
	/// <summary>
	/// 供应商选择：列出供应商（系统对象 1002），返回所选供应商的 id；取消时返回 null。
	/// </summary>
	public class Suppliers
	{
		public int[] LoadForm(bool multiSelect)
		{
			return new CommonForms.Selector().LoadForm(1002, "", !multiSelect);
		}
	}
}
