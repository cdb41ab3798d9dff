/*
 * A job list form built on CommonForms.Forms that sets its object, module and report identifiers
 * in the constructor and overrides three base members. CallFormEditor opens a JobForm editor as an
 * MDI child for a new or existing job. CanBeUnChecked reads the job's checked flag and refuses
 * when linked process, commission or purchase request records exist. DeleteData removes a job's
 * MRP and detail rows, marks linked sale order details as unplanned and then deletes the job row.
 */
using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;

namespace Production
{
	/// <summary>
	/// Job Forms List Forms
	/// </summary>
		public class JobForms : CommonForms.Forms
	{
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		public JobForms()
		{

			//This call is required by the Windows Form Designer.
			InitializeComponent();
			// ModuleID and ReportID are forwarded to every editor opened by CallFormEditor.
			FormsObjectID = 7001;
			DetailsObjectID = 7002;
			ModuleID=51;
			ReportID=0;
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Owned components are released only on an explicit dispose; the base class is
			// disposed in every case.
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		protected override void CallFormEditor(short EditingStatus,int formsObjectID)        
		{
            // The editor shares this list's MDI parent, module and caption.
            JobForm f=new JobForm();
            f.MdiParent=MdiParent;
            f.FormsObjectID =formsObjectID;
            f.ModuleID=ModuleID;
            f.Text=Text;
            // Creating passes form id 0 because no record exists yet; every other status opens the
            // inherited FormID.
            if (EditingStatus==(int)CommonForms.Forms.FormEditStatuses.Create) 
            {
                f.LoadForm(EditingStatus,0,ReportID,this.Permissions);
            }
            else 
            {
                f.LoadForm(EditingStatus,FormID,ReportID,this.Permissions);
            }
		}
		/// <summary>
		/// Whether the job can be unchecked
		/// </summary>
		/// <param name="formID">FormID</param>
		/// <returns></returns>
		protected override bool CanBeUnChecked(int formID) 
		{
			int count=0;
			string strSql="";
			DbCommon.clsDbCommon ClsDb = new DbCommon.clsDbCommon();
			// The query returns a row only for an open job (closed=0), so no row means the job is
			// closed or does not exist.
			strSql = "select checked from production_jobforms where id=" + formID.ToString()+ " and closed=0";
			DataSet dsLocal = ClsDb.GetCachedDataset(strSql);
			if(dsLocal==null)
			{
				MessageBox.Show(Dictionary["Msg_UnknownError"],Dictionary["Cap_OperationErrorTip"],MessageBoxButtons.OK,MessageBoxIcon.Error);
				return false;
			}
			if(dsLocal.Tables[0].Rows.Count==0)
			{
				MessageBox.Show(Dictionary["Msg_JobIsClosed"],Dictionary["Cap_OperationTip"],MessageBoxButtons.OK,MessageBoxIcon.Error);	
				return false;				
			}
			// The dependency checks run only for a checked job; an unchecked open job falls
			// through and returns true.
			if(dsLocal.Tables[0].Rows[0][0].ToString()=="True")
			{
				// Counts process lines that reach this job through its MRP rows and then its job
				// form details; a count of 2, for example, blocks the uncheck.
				strSql = "select Count(*) from production_processformdetails where jobdetailid in (select id " +
					"from production_jobformdetails where jobmrpid in (select id " +
					"from production_jobmrps where  jobid="+formID.ToString()+"))";
				dsLocal = ClsDb.GetCachedDataset(strSql);
				if(dsLocal==null)
					return false;
				if(dsLocal.Tables[0].Rows.Count==0)
					return false;
				// A value that cannot be parsed counts as 0 and lets the check pass.
				try{count=Convert.ToInt32(dsLocal.Tables[0].Rows[0][0].ToString());}catch{count=0;}
				if(count>0)
				{
					MessageBox.Show(Dictionary["Msg_JobHadRelativeProcessItems"],Dictionary["Cap_OperationTip"],MessageBoxButtons.OK,MessageBoxIcon.Error);
					return false;
				}
				strSql = "select Count(*) from production_commissionformdetails where jobdetailid in (select id " +
					"from production_jobformdetails where jobmrpid in (select id " +
					"from production_jobmrps where jobid="+formID.ToString()+"))";
				dsLocal = ClsDb.GetCachedDataset(strSql);
				if(dsLocal==null)
					return false;
				if(dsLocal.Tables[0].Rows.Count==0)
					return false;
				// The count is compared as text, so only the exact string "0" passes.
				if(dsLocal.Tables[0].Rows[0][0].ToString()!="0")
				{
					MessageBox.Show(Dictionary["Msg_JobHadRelativeCommissionItems"],Dictionary["Cap_OperationTip"],MessageBoxButtons.OK,MessageBoxIcon.Error);
					return false;
				}
				strSql = "select id from purchase_requestforms where jobid="+formID.ToString();
				dsLocal = ClsDb.GetCachedDataset(strSql);
				if(dsLocal==null)
					return false;
				// Any purchase request that points at this job blocks the uncheck.
				if(dsLocal.Tables[0].Rows.Count>0)
				{
					MessageBox.Show(Dictionary["Msg_JobHadRPItems"],Dictionary["Cap_OperationTip"],MessageBoxButtons.OK,MessageBoxIcon.Error);
					return false;
				}
			}
			return true;
		}
		protected override void DeleteData(int jobID)
		{
			DbCommon.clsDbCommon ClsDb = new DbCommon.clsDbCommon();
			//Delete JobForms
			string strSql="delete from production_jobFormDetails where jobmrpid in (select id from production_jobmrps where jobid="+jobID.ToString()+")";
			ClsDb.ExecuteNonQuery(strSql);
			strSql="delete from production_jobmrps where jobid="+jobID.ToString();
			ClsDb.ExecuteNonQuery(strSql);
			strSql="delete from production_jobmrps where jobid="+jobID.ToString();
			ClsDb.ExecuteNonQuery(strSql);
			strSql="delete from production_jobdetails where jobid="+jobID.ToString();
			ClsDb.ExecuteNonQuery(strSql);
			// This has to run before the link rows are deleted, because the subquery finds the
			// order details through them.
			strSql="update sale_orderdetails set planned=0 where id in (select orderdetailid from production_jobtoorderdetail where jobid="+jobID.ToString()+")";
			ClsDb.ExecuteNonQuery(strSql);
			strSql="delete from production_jobtoorderdetail where jobid="+jobID.ToString();
			ClsDb.ExecuteNonQuery(strSql);
			// The job row is deleted last, after every table that refers to it by jobid has been
			// cleared.
			strSql="delete from production_jobforms where id=" + jobID.ToString();
			ClsDb.ExecuteNonQuery(strSql);
		}
		#region Component Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			// 
			// JobForms
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
			this.ClientSize = new System.Drawing.Size(760, 393);
			this.Name = "JobForms";
			this.Text = "JobForms";

		}
		#endregion
	}
}
