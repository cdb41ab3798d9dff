/*
 * A form list whose entries open in a FinishingForm editor. The base Forms class calls
 * CallFormEditor with a status and a forms object ID, which this class hands to a new editor
 * together with its own IDs.
 */
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
namespace Production
{
	public class FinishingForms : CommonForms.Forms
	{
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		public FinishingForms()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

			FormsObjectID = 7021;
			DetailsObjectID = 7022;
			ModuleID = 55;
			ReportID = 0;
		}

		/// <summary> 
		/// 清理所有正在使用的资源。
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows 窗体设计器生成的代码
		

		protected override void CallFormEditor(short EditingStatus,int formsObjectID)
		{
			FinishingForm _editForm = new FinishingForm();
			_editForm.MdiParent = this.MdiParent;
			// FormsObjectID and ModuleID are set before LoadForm, so both are already in place
			// when the editor loads.
			_editForm.FormsObjectID = formsObjectID;
			_editForm.ModuleID = ModuleID;

			_editForm.Text = this.Text;
			// The short EditingStatus widens to int for this comparison; Create loads record 0 and
			// any other status loads the current FormID.
			if(EditingStatus == (int)CommonForms.Forms.FormEditStatuses.Create)
			{
				_editForm.LoadForm(EditingStatus , 0, ReportID, this.Permissions);
			}
			else
			{
				_editForm.LoadForm(EditingStatus , FormID, ReportID,this.Permissions);
			} 
		}

		#endregion

		private void InitializeComponent()
		{
			this.SuspendLayout();
			// 
			// toolBar1
			//			
			this.toolBar1.Name = "toolBar1";
			this.toolBar1.Size = new System.Drawing.Size(704, 28);
			// 
			// Forms
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
			this.ClientSize = new System.Drawing.Size(704, 417);
			this.Name = "FinishingForms";
			this.Text = "FinishingForms";
			this.ResumeLayout(false);
        }
	}
}
