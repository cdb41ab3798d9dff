/*
 * Defines a list form built on CommonForms.Browser. The constructor sets the object, module and
 * report IDs before the layout is built. CallEditor opens a FormNOPrefix editor in the same MDI
 * parent and passes record ID 0 for Create or the current ID otherwise.
 */
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using CommonForms;

namespace Production
{
	public class FormNOPrefixes : CommonForms.Browser
	{

		private System.ComponentModel.IContainer components = null;


		#region "初始化"
		
		public FormNOPrefixes()
		{
			base.ObjectID = 7003;
			base.ModuleID = 703;
			base.ReportID = 0;

			InitializeComponent();
		}

		protected override void CallEditor(int EditingStatus,int moduleID)
		{
			FormNOPrefix objEditor = new FormNOPrefix();
			objEditor.Text = this.Text;
			objEditor.MdiParent = this.MdiParent;
			// A new record has no ID yet, so 0 is passed instead of this.ID.
			if(EditingStatus == (int)CommonForms.Forms.FormEditStatuses.Create)
			{
				objEditor.LoadForm(EditingStatus,this.ObjectID,this.ReportID,0,this.Permissions,moduleID);
			}
			else
			{
				objEditor.LoadForm(EditingStatus,this.ObjectID,this.ReportID,this.ID,this.Permissions,moduleID);
			}
		}

		protected override  void InitCustomizedToolbarButtons()
		{
			// The indices 3 and 4 depend on the button order in the inherited toolBar1.
			toolBar1.Buttons[3].Visible = false;
			toolBar1.Buttons[4].Visible = false;
		}

		protected override void Dispose(bool disposing)
		{
			if(disposing)
			{
				if (components != null)
				{
					components.Dispose();
				}
			}
			// The base class is disposed even when disposing is false.
			base.Dispose( disposing );
		}
		private void InitializeComponent()
		{
			this.SuspendLayout();
			// 
			// FormNOPrefixes
			// 
			this.toolBar1.Size = new System.Drawing.Size(599, 28);
			this.AutoScaleDimensions = new System.Drawing.SizeF(6, 12);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(599, 325);
			this.Name = "FormNOPrefixes";
			this.Text = "单据头码";
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion
	}
}
