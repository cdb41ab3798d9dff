/*
 * A list browser whose edits open in a CommissionPrice editor. The constructor fixes the object,
 * module and report IDs, and the base Browser calls CallEditor with an editing status. CallEditor
 * builds an editor in the same MDI container and loads it with those IDs, the browser's
 * permissions and a record ID that depends on the status.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace Production
{
    public class CommissionPrices : CommonForms.Browser
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.Container components = null;

        public CommissionPrices()
        {
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();

            // ObjectID and ReportID share 7902, and CallEditor passes both to every editor it
            // opens.
            ObjectID = 7902;
            ModuleID = 57;
            ReportID = 7902;
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            if( disposing )
            {
                if (components != null) 
                {
                    components.Dispose();
                }
            }
            base.Dispose( disposing );
        }
        #region Windows Form Designer generated code

        protected override void CallEditor(int EditingStatus, int moduleID)
        {
            Production.CommissionPrice objEditor = new Production.CommissionPrice();
            // Sharing this browser's MdiParent makes the editor a sibling window in the same MDI
            // container, not a child of the browser.
            objEditor.MdiParent = this.MdiParent;

            objEditor.Text = this.Text;
            // Create passes 0 as the record ID because no record exists yet; every other status
            // passes base.ID, the browser's current record.
            if (EditingStatus == (int)CommonForms.Forms.FormEditStatuses.Create)
            {
                objEditor.LoadForm(EditingStatus, ObjectID, ReportID, 0, this.Permissions, moduleID);
            }
            else
            {
                objEditor.LoadForm(EditingStatus, ObjectID, ReportID, base.ID, this.Permissions, moduleID);
            }
        }

        #endregion

        private void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // Browser
            // 
            this.toolBar1.Size = new System.Drawing.Size(767, 28);
            this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
            this.ClientSize = new System.Drawing.Size(767, 471);
            this.Name = "CommissionPrices";
            this.Text = "委外单价管理";
            this.ResumeLayout(false);
            this.PerformLayout();

        }
    }
}
