/*
 * A list form that sets its object, module and report IDs after designer setup, and, when an edit
 * is requested, opens a CommissionReturn editor. The editor gets the same MDI parent, title,
 * module and permissions. Create mode passes 0 as the record ID; other modes pass the current
 * FormID.
 */
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Data.SqlClient;

using FormsTool;
using ReportTool;
using Export;

namespace Production
{
	/// <summary>
	/// CommissionReturns 的摘要说明。
	/// </summary>
	public class CommissionReturns : CommonForms.Forms
	{
		///<summary>
		///设计器变量
		///</summary>
		private System.ComponentModel.Container components = null;
		
		public CommissionReturns()
		{
			//
			// Windows 窗体设计器支持所必需的
			//
			InitializeComponent();
			
			this.FormsObjectID = 7051;
			this.DetailsObjectID=7052;
			this.ModuleID = 70;
			this.ReportID=0;
		}

		/// <summary>
		/// 清理所有正在使用的资源。
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Release designer components only on an explicit Dispose, not from the finalizer
			// path.
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		protected override void CallFormEditor( short EditingStatus,int formsObjectID)
		{	
			CommissionReturn editForm=new CommissionReturn();
			// Sharing the MDI parent makes the editor a sibling child window, not a child of this
			// form.
			editForm.MdiParent = this.MdiParent;
			editForm.FormsObjectID = formsObjectID;
			editForm.ModuleID = this.ModuleID;
			editForm.Text = this.Text;
			// Create passes 0 instead of FormID, so no current record is handed over.
			if (EditingStatus == (int)CommonForms.Forms.FormEditStatuses.Create)
				editForm.LoadForm(EditingStatus,0,this.ReportID,this.Permissions);
			else
				editForm.LoadForm(EditingStatus,this.FormID, this.ReportID,this.Permissions);
		}

		#region Windows 窗体设计器生成的代码
		/// <summary>
		/// 设计器支持所需的方法 - 不要使用代码编辑器修改
		/// 此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{
			this.SuspendLayout();
			// 
			// toolBar1
			// 
			this.toolBar1.Name = "toolBar1";
			this.toolBar1.Size = new System.Drawing.Size(744, 28);
			// 
			// CommissionReturns
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
			this.ClientSize = new System.Drawing.Size(744, 429);
			this.Name = "CommissionReturns";
			this.Text = "委外退料单";
			this.ResumeLayout(false);

		}
		#endregion
	}
}
