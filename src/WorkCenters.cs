/*
 * A browser list of work centers that opens a WorkCenter editor window, either to create a record
 * or to edit the selected one, and hides two toolbar buttons of the base browser.
 */
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
namespace Production {
	public class WorkCenters : CommonForms.Browser{
		/// <summary>
		/// 必需的设计器变量。
		/// </summary>
		private System.ComponentModel.Container components = null;

		public WorkCenters(){
			// ObjectID and ReportID set here are passed on to every WorkCenter editor that
			// CallEditor opens.
			this.ObjectID = 7901;
			ModuleID = 52;
			ReportID = 504;
			//
			// Windows 窗体设计器支持所必需的
			//
			InitializeComponent();
		}

		/// <summary>
		/// 清理所有正在使用的资源。
		/// </summary>
		protected override void Dispose( bool disposing ){

			if( disposing ){
				if(components != null){
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}
		
		protected override void CallEditor(int EditingStatus, int moduleID){
			WorkCenter f=new WorkCenter();
			f.Text = this.Text;
			f.MdiParent = this.MdiParent;
			// Create mode passes 0 as the record id, and any other status passes the browser's
			// current ID, so only non-create modes refer to an existing record.
			if(EditingStatus==(int)CommonForms.Forms.FormEditStatuses.Create)
				f.LoadForm(EditingStatus,this.ObjectID,this.ReportID,0,this.Permissions,moduleID);
			else
				f.LoadForm(EditingStatus,this.ObjectID,this.ReportID,this.ID,this.Permissions,moduleID);
		}

		protected override void InitCustomizedToolbarButtons()
		{
			// Buttons are hidden by position, so reordering the base toolbar changes which ones
			// disappear.
			this.toolBar1.Buttons[4].Visible = false;
			this.toolBar1.Buttons[5].Visible = false;
		}
		/// <summary>
		/// 设计器支持所需的方法 - 不要使用代码编辑器 
		/// 修改此方法的内容。
		/// </summary>
		private void InitializeComponent(){
			// 
			// WorkCenters
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
			this.ClientSize = new System.Drawing.Size(704, 361);
			this.Name = "WorkCenters";
			this.Text = "WorkCenters";
		}
	}
}
