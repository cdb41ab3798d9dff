namespace Engineering
{
	/// <summary>
	/// 物料选择：列出物料编号以所给文字开头的物料（系统对象 1001），返回所选物料的 id；取消时返回 null。
	/// </summary>
	public class Materials
	{
		public int[] LoadForm(bool multiSelect, string materialNO)
		{
			return new CommonForms.Selector().LoadForm(1001, "materialno like @p0", !multiSelect, materialNO + "%");
		}
	}
}
