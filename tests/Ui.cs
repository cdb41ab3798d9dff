using System;
using System.Collections.Generic;
using System.Data;
using System.Reflection;
using System.Windows.Forms;
using DbCommon;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

namespace Tests
{
	/// <summary>
	/// Drives the screens as a user would: starts the main window as the program does, opens menu
	/// items, presses toolbar buttons, and answers the message boxes, recording their texts.
	/// </summary>
	public static class Ui
	{
		public static List<string> Messages = new List<string>();
		public static Queue<DialogResult> Answers = new Queue<DialogResult>();
		public static Queue<Action<Form>> Dialogs = new Queue<Action<Form>>();
		private static Timer watcher;

		public static Shell.MainForm Start()
		{
			if(watcher == null)
				Shell.Program.Configure();
			else
				watcher.Dispose();
			// A timer ticks only on the thread that made it, and each test may run on another.
			watcher = new Timer();
			watcher.Interval = 50;
			watcher.Tick += delegate { CloseMessageBoxes(); };
			watcher.Start();
			Messages.Clear();
			Answers.Clear();
			Dialogs.Clear();
			Shell.MainForm main = new Shell.MainForm();
			main.Show();
			Application.DoEvents();
			return main;
		}

		private static void CloseMessageBoxes()
		{
			foreach(Form f in new List<Form>(EnumerateForms()))
			{
				if(f.GetType().Name == "MessageBoxForm")
				{
					Messages.Add((string)Field(f, "msgbox_text"));
					f.DialogResult = Answers.Count > 0 ? Answers.Dequeue() : DialogResult.Yes;
				}
				else if(f.Modal && f.Visible && Dialogs.Count > 0)
					Dialogs.Dequeue()(f);
			}
		}

		private static IEnumerable<Form> EnumerateForms()
		{
			foreach(Form f in Application.OpenForms)
				yield return f;
		}

		/// <summary>
		/// Clicks the menu item with this text and returns the window it opened.
		/// </summary>
		public static Form Open(Shell.MainForm main, string text)
		{
			foreach(ToolStripMenuItem top in main.menuStrip1.Items)
				foreach(ToolStripItem item in top.DropDownItems)
					if(item.Text == text)
						item.PerformClick();
			Application.DoEvents();
			return main.ActiveMdiChild;
		}

		/// <summary>
		/// Presses the toolbar button with this tag and returns the active window afterwards.
		/// </summary>
		public static Form Click(Form form, string tag)
		{
			ToolBar bar = (ToolBar)Field(form, "toolBar1");
			foreach(ToolBarButton b in bar.Buttons)
				if(b.Tag != null && b.Tag.ToString() == tag)
				{
					Assert(b.Enabled && b.Visible, "button " + tag + " is not available");
					typeof(ToolBar).GetMethod("OnButtonClick", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(bar, new object[] {new ToolBarButtonClickEventArgs(b)});
					Application.DoEvents();
					return form.MdiParent == null ? form : form.MdiParent.ActiveMdiChild;
				}
			throw new Exception("no button " + tag);
		}

		/// <summary>
		/// In a picker, selects the rows whose column has one of these values and confirms.
		/// </summary>
		public static Action<Form> Pick(string column, params string[] values)
		{
			return delegate(Form f)
			{
				DataGridView grid = (DataGridView)Field(f, "grid");
				grid.ClearSelection();
				foreach(DataGridViewRow r in grid.Rows)
					if(Array.IndexOf(values, r.Cells[column].Value.ToString()) >= 0)
						r.Selected = true;
				f.DialogResult = DialogResult.OK;
			};
		}

		/// <summary>
		/// Leaves the editor as a user does, raising its Validating event.
		/// </summary>
		public static void Leave(Control c)
		{
			typeof(Control).GetMethod("OnValidating", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(c, new object[] {new System.ComponentModel.CancelEventArgs()});
		}

		/// <summary>
		/// Presses the button inside a ButtonEdit.
		/// </summary>
		public static void PressButton(Control buttonEdit)
		{
			foreach(Control c in buttonEdit.Controls)
				if(c is Button)
					((Button)c).PerformClick();
			Application.DoEvents();
		}

		public static object Field(object o, string name)
		{
			for(Type t = o.GetType() ; t != null ; t = t.BaseType)
			{
				FieldInfo fi = t.GetField(name, BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance);
				if(fi != null)
					return fi.GetValue(o);
			}
			throw new Exception("no field " + name);
		}

		public static T Get<T>(object o, string name)
		{
			return (T)Field(o, name);
		}

		public static DataTable Rows(string sql, params object[] args)
		{
			return new clsDbCommon().GetCachedDataset(sql, args).Tables[0];
		}

		private static void Assert(bool condition, string message)
		{
			if(!condition)
				throw new Exception(message);
		}
	}
}
