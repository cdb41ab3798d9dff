// Stand-in for the DevExpress control library (appearance settings, tab control and the
// namespaces the screens only import), not the real one.
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace DevExpress.Utils
{
	public enum HorzAlignment { Default, Center }

	// Looks only: the stand-in controls keep these values but do not draw with them.
	public class AppearanceObject
	{
		public AppearanceObject()
		{
			Options = new AppearanceOptions();
			TextOptions = new TextOptions();
		}

		public Color BackColor { get; set; }
		public Color BackColor2 { get; set; }
		public Color BorderColor { get; set; }
		public Color ForeColor { get; set; }
		public Font Font { get; set; }
		public AppearanceOptions Options { get; private set; }
		public TextOptions TextOptions { get; private set; }
	}

	public class AppearanceOptions
	{
		public bool UseBackColor { get; set; }
		public bool UseBorderColor { get; set; }
		public bool UseForeColor { get; set; }
		public bool UseFont { get; set; }
		public bool UseTextOptions { get; set; }
	}

	public class TextOptions
	{
		public HorzAlignment HAlignment { get; set; }
	}
}

namespace DevExpress.XtraTab
{
	public class XtraTabControl : TabControl, ISupportInitialize
	{
		public XtraTabControl()
		{
			TabPages = new XtraTabPageCollection(this);
		}

		public new XtraTabPageCollection TabPages { get; private set; }

		public XtraTabPage SelectedTabPage
		{
			get { return SelectedTab as XtraTabPage; }
			set { SelectedTab = value; }
		}

		void ISupportInitialize.BeginInit()
		{
		}

		void ISupportInitialize.EndInit()
		{
		}
	}

	public class XtraTabPage : TabPage
	{
	}

	public class XtraTabPageCollection
	{
		readonly TabControl owner;

		internal XtraTabPageCollection(TabControl owner)
		{
			this.owner = owner;
		}

		public XtraTabPage this[int index] { get { return (XtraTabPage)owner.TabPages[index]; } }

		// The designer code adds the pages through Controls first; those are not added twice.
		public void AddRange(XtraTabPage[] pages)
		{
			foreach (XtraTabPage page in pages)
				if (!owner.TabPages.Contains(page)) owner.TabPages.Add(page);
		}
	}
}

// Imported by the screens, but none of their types is used.
namespace DevExpress.XtraGrid.Views.Grid.ViewInfo
{
	internal class Unused
	{
	}
}

namespace DevExpress.XtraGrid.Design
{
	internal class Unused
	{
	}
}

namespace DevExpress.XtraPivotGrid
{
	internal class Unused
	{
	}
}
