/*
 * Lists production process forms and opens a ProcessForm editor to create or edit one, passing on
 * this list's module, report and permissions. It allows a form to be un-checked only when no stock
 * requisition, return or workshop delivery detail refers to that form's detail lines.
 */
namespace Production
{
	using System;
	using System.Drawing;
	using System.ComponentModel;
	using System.Windows.Forms;	
	public class ProcessForms : CommonForms.Forms
	{
		private System.ComponentModel.Container components = null;

		public ProcessForms()
		{
			InitializeComponent();
			// ModuleID and ReportID set here are handed to every ProcessForm that CallFormEditor
			// opens.
			this.FormsObjectID	=7011;
			this.DetailsObjectID=7012;			
			this.ModuleID		=53;
			this.ReportID		=504;
		}

		protected override void Dispose( bool disposing )
		{
			if(disposing)
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}
		/// <summary>
		/// The editor opens as a child of the same MDI parent and takes this form's caption. On
		/// create it gets form ID 0; otherwise it loads the currently selected FormID.
		/// </summary>
		protected override void CallFormEditor(Int16 EditingStatus,int formsObjectID)
		{
			ProcessForm f=new ProcessForm();
			f.MdiParent=this.MdiParent;
			f.FormsObjectID=formsObjectID;			
			f.ModuleID=this.ModuleID;
			f.Text=this.Text;
			
			if(EditingStatus==(int)CommonForms.Forms.FormEditStatuses.Create)
			{
				f.LoadForm(EditingStatus,0,this.ReportID,this.Permissions);
			}
			else
			{
				f.LoadForm(EditingStatus,this.FormID,this.ReportID,this.Permissions);
			}
			
			
		}
		/// <summary>
		/// Checks three stock detail tables in turn: requisitions, then returns, then workshop
		/// deliveries. Each query matches rows whose processitemid belongs to the given form's
		/// detail lines. The first table with any match shows a warning and returns false. A null
		/// dataset also shows an error and returns false. The result is true only when all three
		/// queries return no rows.
		/// </summary>
		protected override bool CanBeUnChecked(int formID)
		{
			string strSql="";
			DbCommon.clsDbCommon dbCommon=new DbCommon.clsDbCommon();
			strSql="select id from stock_batchmaterialrequisitiondetails where processitemid in (select id from production_processformdetails where formid="+formID.ToString()+")";
			System.Data.DataSet ds=dbCommon.GetCachedDataset(strSql);
			if (ds==null)
			{
				MessageBox.Show("系统遇到异常,审核失败!","操作提示",MessageBoxButtons.OK,MessageBoxIcon.Exclamation);
				return false;
			}
			if (ds.Tables[0].Rows.Count>0)
			{
				MessageBox.Show("已有领料发生,不可反审!","操作提示",MessageBoxButtons.OK,MessageBoxIcon.Exclamation);
				return false;
			}
			strSql="select id from stock_batchmaterialreturndetails where processitemid in (select id from production_processformdetails where formid="+formID.ToString()+")";
			ds=dbCommon.GetCachedDataset(strSql);
			if (ds==null)
			{
				MessageBox.Show("系统遇到异常,审核失败!","操作提示",MessageBoxButtons.OK,MessageBoxIcon.Exclamation);
				return false;
			}
			if (ds.Tables[0].Rows.Count>0)
			{
				MessageBox.Show("已有退料发生,不可反审!","操作提示",MessageBoxButtons.OK,MessageBoxIcon.Exclamation);
				return false;
			}
			strSql="select id from stock_workshopdeliverydetails where processitemid in (select id from production_processformdetails where formid="+formID.ToString()+")";
			ds=dbCommon.GetCachedDataset(strSql);
			if (ds==null)
			{
				MessageBox.Show("系统遇到异常,审核失败!","操作提示",MessageBoxButtons.OK,MessageBoxIcon.Exclamation);
				return false;
			}
			if (ds.Tables[0].Rows.Count>0)
			{
				MessageBox.Show("已有缴库发生,不可反审!","操作提示",MessageBoxButtons.OK,MessageBoxIcon.Exclamation);
				return false;
			}
			return true;
		}
		protected override void DeleteData() 
		{		
			base.DeleteData();
		}
		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			// 
			// ProcessForms
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
			this.ClientSize = new System.Drawing.Size(740, 409);
			this.Name = "ProcessForms";
			this.Text = "ProcessForms";
		}
		#endregion
	}
}
