/*
 * Lists commission forms and opens a CommissionForm editor for them. The constructor sets the
 * object, detail, module and report IDs. CallFormEditor builds an editor under the same MDI
 * parent, copies the module ID and caption, and loads it with the current FormID, or with 0 when
 * creating.
 */
using System.Data.SqlClient;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Imaging;
using System.Drawing.Printing;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraPivotGrid;


namespace Production
{
	/// <summary>
	/// 委外加工单
	/// </summary>
	public class CommissionForms : CommonForms.Forms
	{		
		private System.ComponentModel.Container components = null;

        /// <summary>
        /// 构造函数
        /// </summary>
		public CommissionForms()
		{
			InitializeComponent();

            // These are set after InitializeComponent, and ModuleID and ReportID are handed to
            // each editor opened from this list.
            this.FormsObjectID = 7061;
            this.DetailsObjectID = 7062;
            this.ModuleID = 54;
            this.ReportID = 0;

		}

		#region 清理所有正在使用的资源
		protected override void Dispose( bool disposing )
		{
			// Components are released only on an explicit dispose, but base.Dispose runs in both
			// cases.
			if ( disposing )
			{
				if ( components != null )
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}
		#endregion


        #region 弹出弹出窗口
        protected override void CallFormEditor(short EditingStatus, int formsObjectID)
        {
            CommissionForm CallForm = new CommissionForm();
            CallForm.MdiParent = base.MdiParent;
            CallForm.FormsObjectID = formsObjectID;
            CallForm.ModuleID = this.ModuleID;
            CallForm.Text = this.Text;
            // Create mode passes 0 in place of the selected FormID, while every other status
            // passes the current FormID.
            if (EditingStatus != (int)CommonForms.Forms.FormEditStatuses.Create)
            {
                CallForm.LoadForm(EditingStatus, this.FormID, this.ReportID, this.Permissions);
            }
            else
            {
                CallForm.LoadForm(EditingStatus, 0, this.ReportID, this.Permissions);
            }
        }
        #endregion


		#region Designer generated code

		private void InitializeComponent()
		{
			this.SuspendLayout();
			this.toolBar1.Name = "toolBar1";
			this.toolBar1.Size = new System.Drawing.Size(764, 28);
			this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
			this.ClientSize = new System.Drawing.Size(764, 445);
			this.Name = "CommissionForms";
			this.Text = "委外加工单";
			this.ResumeLayout(false);

		}

		#endregion
	}
}
