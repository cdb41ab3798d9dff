/*
 * Shows a small topmost message window that stays off the taskbar. On the constructing thread it
 * is shown non-modally. From any other thread it pumps its own messages in a loop that ends only
 * when that thread is aborted, and then the window closes.
 */
using System.Drawing;
using System.Threading;
using System.Windows.Forms;

namespace CommonForms
{
	/// <summary>
	/// 等待窗体：显示一行提示。在创建它的线程上调用 LoadForm 时显示后立即返回，由调用者 Close；
	/// 作为另一线程的 ThreadStart 时，在该线程上处理自己的消息，直到该线程被中止（Abort）。
	/// </summary>
	public class Wait : Form
	{
		private Label lblMsg;
		/// <summary>
		/// Captured at construction, so LoadForm can tell the constructing thread apart from a
		/// worker thread started on LoadForm.
		/// </summary>
		private Thread creator = Thread.CurrentThread;

		public Wait()
		{
			lblMsg = new Label();
			lblMsg.Dock = DockStyle.Fill;
			lblMsg.TextAlign = ContentAlignment.MiddleCenter;
			Controls.Add(lblMsg);
			FormBorderStyle = FormBorderStyle.FixedToolWindow;
			StartPosition = FormStartPosition.CenterScreen;
			ShowInTaskbar = false;
			TopMost = true;
			Size = new Size(300, 80);
		}

		public string Msg
		{
			set { lblMsg.Text = value; }
		}

		public void LoadForm()
		{
			if(Thread.CurrentThread == creator)
			{
				Show();
				return;
			}
			// 窗体在半秒后才出现，短暂的等待不闪一下。显示与处理消息都放在 finally 中，中止只能在
			// 两次处理之间的 Sleep 中发生：Mono 在窗体处理消息时遇到中止会关闭程序的所有窗体。
			try
			{
				Thread.Sleep(500);
				while(true)
				{
					try
					{
					}
					finally
					{
						Visible = true;
						Application.DoEvents();
					}
					Thread.Sleep(50);
				}
			}
			finally
			{
				Close();
			}
		}
	}
}
