namespace Engineering
{
	/// <summary>
	/// 工序选择：列出工序（系统对象 1003），返回所选工序的 id；取消时返回 null。
	/// </summary>
	public class WorkingProcedures
	{
		public int[] LoadForm(bool multiSelect)
		{
			return new CommonForms.Selector().LoadForm(1003, "", !multiSelect);
		}
	}
}
