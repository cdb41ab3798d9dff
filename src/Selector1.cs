namespace Production
{
	/// <summary>
	/// 委外工单明细选择：列出符合条件、且该厂商以该币别设有委外单价的工作单制造明细，返回所选明细的 id；取消时返回 null。
	/// </summary>
	public class Selector1 : CommonForms.Selector
	{
		public int[] LoadForm(int objectID, string filter, int supplierID, int currencyID)
		{
			return LoadForm(objectID, "(" + filter + ") and exists(select 1 from production_commissionprices p where p.materialid=production_jobformdetails_view.materialid and p.wpid=production_jobformdetails_view.wpid and p.processor=@p0 and p.currency=@p1)", false, supplierID, currencyID);
		}
	}
}
