/*
 * The filter must be a non-empty condition with no parameters of its own, because the work centre
 * is joined with 'and' as @p0.
 */
namespace Production
{
	/// <summary>
	/// 选择工作单制造明细：列出系统对象中符合条件且属于该工作中心的工作单的行，可选多行，
	/// 返回所选行的 id；取消时返回 null。
	/// </summary>
	public class SelectJobDetails : CommonForms.Selector
	{
		public int[] LoadForm(int objectID, string filter, int workCenterID)
		{
			return LoadForm(objectID, filter + " and workcenterid=@p0", false, workCenterID);
		}
	}
}
