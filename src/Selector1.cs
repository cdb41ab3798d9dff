/*
 * The caller's filter is parenthesised so an 'or' inside it stays apart from the price check.
 * Supplier and currency are bound as @p0 and @p1, and the subquery refers to
 * production_jobformdetails_view by name.
 */
namespace Production
{
	/// <summary>
	/// 选择委外的工作单制造明细：列出系统对象中符合条件、且该厂商以该币别设有委外单价的行，
	/// 可选多行，返回所选行的 id；取消时返回 null。
	/// </summary>
	public class Selector1 : CommonForms.Selector
	{
		public int[] LoadForm(int objectID, string filter, int supplierID, int currencyID)
		{
			return LoadForm(objectID, "(" + filter + ") and exists(select 1 from production_commissionprices p where p.materialid=production_jobformdetails_view.materialid and p.wpid=production_jobformdetails_view.wpid and p.processor=@p0 and p.currency=@p1)", false, supplierID, currencyID);
		}
	}
}
