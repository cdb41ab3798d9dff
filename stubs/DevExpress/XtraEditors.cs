// Stand-in for the DevExpress control library (XtraEditors), not the real one: the editors the
// Production screens use, built on plain WinForms controls with only the members they call.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;

namespace DevExpress.XtraEditors
{
	public class TextEdit : TextBox
	{
		RepositoryItem properties;
		// Set while the grid loads a cell value, so that no change event is raised.
		internal bool Silent;

		public TextEdit() : this(new RepositoryItem())
		{
			properties.Owner = this;
		}

		internal TextEdit(RepositoryItem properties)
		{
			this.properties = properties;
		}

		public RepositoryItem Properties { get { return properties; } }

		/// <summary>
		/// In this stub EditValue is always the box's text, so a null that is set reads back as ""
		/// and a number reads back as its string. DevExpress keeps the value object itself.
		/// </summary>
		public object EditValue
		{
			get { return Text; }
			set { Text = value == null ? "" : value.ToString(); }
		}
	}

	public class MemoEdit : TextEdit
	{
		public MemoEdit()
		{
			Multiline = true;
			ScrollBars = ScrollBars.Vertical;
		}
	}

	// A text box with one small button at its right that raises ButtonClick.
	public class ButtonEdit : TextEdit
	{
		public ButtonEdit() : this(new RepositoryItemButtonEdit())
		{
			Properties.Owner = this;
		}

		internal ButtonEdit(RepositoryItemButtonEdit properties) : base(properties)
		{
			Button button = new Button();
			button.Text = "...";
			button.Width = 20;
			button.Dock = DockStyle.Right;
			button.TabStop = false;
			button.Cursor = Cursors.Default;
			button.FlatStyle = FlatStyle.Flat;
			button.Padding = Padding.Empty;
			button.Click += delegate
			{
				Focus();
				Properties.OnButtonClick(this);
			};
			Controls.Add(button);
		}

		public new RepositoryItemButtonEdit Properties { get { return (RepositoryItemButtonEdit)base.Properties; } }

		public event ButtonPressedEventHandler ButtonClick
		{
			add { Properties.ButtonClick += value; }
			remove { Properties.ButtonClick -= value; }
		}
	}

	// A drop-down list; the items are objects shown through ToString.
	public class ComboBoxEdit : ComboBox
	{
		RepositoryItemComboBox properties;
		internal bool Silent;
		internal Action Changed;

		public ComboBoxEdit() : this(new RepositoryItemComboBox())
		{
			properties.Owner = this;
			properties.Items.Owner = this;
		}

		internal ComboBoxEdit(RepositoryItemComboBox properties)
		{
			this.properties = properties;
			// In this stub the list is fixed to DropDownList, so nothing can be typed. A
			// DevExpress ComboBoxEdit accepts typed text by default.
			DropDownStyle = ComboBoxStyle.DropDownList;
			Items.AddRange(properties.Items.List.ToArray());
		}

		public RepositoryItemComboBox Properties { get { return properties; } }

		public object EditValue
		{
			get { return SelectedItem; }
			// A value that is not among the items clears the selection in this stub. DevExpress
			// keeps and shows such a value.
			set { SelectedIndex = value == null ? -1 : Items.IndexOf(value); }
		}

		protected override void OnSelectedIndexChanged(EventArgs e)
		{
			base.OnSelectedIndexChanged(e);
			if (Silent) return;
			if (Changed != null) Changed();
			properties.OnSelectedIndexChanged(this);
		}
	}

	// EditValue is a boxed DateTime or null (shown blank); EditValueChanged follows every change.
	public class DateEdit : DateTimePicker
	{
		RepositoryItemDateEdit properties;
		object value;
		bool showing;
		bool dropped;
		internal bool Silent;
		internal Action Changed;

		public DateEdit() : this(new RepositoryItemDateEdit())
		{
			properties.Owner = this;
		}

		internal DateEdit(RepositoryItemDateEdit properties)
		{
			this.properties = properties;
			Format = DateTimePickerFormat.Custom;
			CustomFormat = " ";
			DropDown += delegate { dropped = true; };
			CloseUp += delegate { ClosedUp(); };
		}

		public RepositoryItemDateEdit Properties { get { return properties; } }

		public event EventHandler EditValueChanged
		{
			add { properties.EditValueChanged += value; }
			remove { properties.EditValueChanged -= value; }
		}

		public object EditValue
		{
			get { return value; }
			set
			{
				if (value is DBNull) value = null;
				if (Equals(this.value, value)) return;
				this.value = value;
				showing = true;
				if (value is DateTime)
				{
					DateTime d = (DateTime)value;
					Value = d < MinDate ? MinDate : d > MaxDate ? MaxDate : d;
					CustomFormat = System.Globalization.CultureInfo.CurrentCulture.DateTimeFormat.ShortDatePattern;
				}
				else
				{
					CustomFormat = " ";
				}
				showing = false;
				if (Silent) return;
				if (Changed != null) Changed();
				properties.OnEditValueChanged(this);
			}
		}

		protected override void OnValueChanged(EventArgs e)
		{
			base.OnValueChanged(e);
			if (!showing) EditValue = Value.Date;
		}

		// Picking, on a blank picker, the date it holds underneath changes no Value; closing the
		// drop-down then sets that date (Mono gives the focus back instead of raising CloseUp).
		void ClosedUp()
		{
			if (!dropped) return;
			dropped = false;
			if (value == null) EditValue = Value.Date;
		}

		protected override void OnGotFocus(EventArgs e)
		{
			base.OnGotFocus(e);
			ClosedUp();
		}
	}

	public class CheckEdit : CheckBox
	{
		RepositoryItemCheckEdit properties;

		public CheckEdit()
		{
			properties = new RepositoryItemCheckEdit();
			properties.Owner = this;
		}

		public RepositoryItemCheckEdit Properties { get { return properties; } }

		public event EventHandler EditValueChanged
		{
			add { properties.EditValueChanged += value; }
			remove { properties.EditValueChanged -= value; }
		}

		public object EditValue
		{
			get { return Checked; }
			set { Checked = value is bool && (bool)value; }
		}

		protected override void OnCheckedChanged(EventArgs e)
		{
			base.OnCheckedChanged(e);
			properties.OnEditValueChanged(this);
		}
	}

	// A borderless panel with one radio button per item, laid out side by side.
	public class RadioGroup : Panel
	{
		RepositoryItemRadioGroup properties;

		public RadioGroup()
		{
			properties = new RepositoryItemRadioGroup(this);
			properties.Owner = this;
		}

		public RepositoryItemRadioGroup Properties { get { return properties; } }

		public int SelectedIndex
		{
			get
			{
				for (int i = 0; i < Controls.Count; i++)
					if (((RadioButton)Controls[i]).Checked) return i;
				return -1;
			}
			set
			{
				for (int i = 0; i < Controls.Count; i++)
					((RadioButton)Controls[i]).Checked = i == value;
			}
		}

		protected override void OnLayout(LayoutEventArgs e)
		{
			base.OnLayout(e);
			int n = Controls.Count;
			for (int i = 0; i < n; i++)
				Controls[i].Bounds = new Rectangle(i * Width / n, 0, Width / n, Height);
		}
	}

	public class SimpleButton : Button
	{
		public SimpleButton()
		{
			Appearance = new AppearanceObject();
		}

		public AppearanceObject Appearance { get; private set; }

		// Mono draws no caption on a button less than 8 pixels taller than the text, as the
		// designer's 20-pixel buttons are; such a caption is drawn here.
		protected override void OnPaint(PaintEventArgs e)
		{
			base.OnPaint(e);
			if(TextRenderer.MeasureText(Text, Font).Height > ClientSize.Height - 8)
				TextRenderer.DrawText(e.Graphics, Text, Font, ClientRectangle, Enabled ? ForeColor : SystemColors.GrayText, TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter);
		}
	}

	// The record navigator of a GridControl; the screens only hide its buttons.
	public class ControlNavigator
	{
		public ControlNavigator()
		{
			Buttons = new ControlNavigatorButtons();
		}

		public string Name { get; set; }
		public ControlNavigatorButtons Buttons { get; private set; }
	}

	public class ControlNavigatorButtons
	{
		public NavigatorButton Append { get; } = new NavigatorButton();
		public NavigatorButton CancelEdit { get; } = new NavigatorButton();
		public NavigatorButton Edit { get; } = new NavigatorButton();
		public NavigatorButton EndEdit { get; } = new NavigatorButton();
		public NavigatorButton First { get; } = new NavigatorButton();
		public NavigatorButton Last { get; } = new NavigatorButton();
		public NavigatorButton Next { get; } = new NavigatorButton();
		public NavigatorButton NextPage { get; } = new NavigatorButton();
		public NavigatorButton Prev { get; } = new NavigatorButton();
		public NavigatorButton PrevPage { get; } = new NavigatorButton();
		public NavigatorButton Remove { get; } = new NavigatorButton();
	}

	public class NavigatorButton
	{
		public bool Visible { get; set; }
	}
}

namespace DevExpress.XtraEditors.Controls
{
	public enum ButtonPredefines { Combo, Down }

	public enum BorderStyles { Default, NoBorder }

	public delegate void ButtonPressedEventHandler(object sender, ButtonPressedEventArgs e);

	public class ButtonPressedEventArgs : EventArgs
	{
	}

	// Editors always show their one button; the buttons passed in only set looks.
	public class EditorButton
	{
		public EditorButton()
		{
		}

		public EditorButton(ButtonPredefines kind)
		{
		}
	}

	public class EditorButtonCollection
	{
		/// <summary>
		/// This stub adds nothing. In DevExpress these buttons are added to the editor.
		/// </summary>
		public void AddRange(EditorButton[] buttons)
		{
		}
	}

	public class ComboBoxItemCollection
	{
		internal readonly List<object> List = new List<object>();
		// The combo box that shows these items, for a stand-alone ComboBoxEdit.
		internal ComboBox Owner;

		public int Count { get { return List.Count; } }

		public object this[int index] { get { return List[index]; } }

		public int Add(object item)
		{
			List.Add(item);
			if (Owner != null) Owner.Items.Add(item);
			return List.Count - 1;
		}

		public void AddRange(object[] items)
		{
			foreach (object item in items) Add(item);
		}

		public void Clear()
		{
			List.Clear();
			if (Owner != null) Owner.Items.Clear();
		}
	}

	public class RadioGroupItem
	{
		string description;
		internal RadioButton Button;

		public RadioGroupItem(object value, string description)
		{
			// The value argument is dropped in this stub. DevExpress keeps it as the item's Value.
			this.description = description;
		}

		public string Description
		{
			get { return description; }
			set
			{
				description = value;
				if (Button != null) Button.Text = value;
			}
		}
	}

	public class RadioGroupItemCollection
	{
		readonly List<RadioGroupItem> list = new List<RadioGroupItem>();
		readonly Control owner;

		internal RadioGroupItemCollection(Control owner)
		{
			this.owner = owner;
		}

		public RadioGroupItem this[int index] { get { return list[index]; } }

		public void AddRange(RadioGroupItem[] items)
		{
			foreach (RadioGroupItem item in items)
			{
				item.Button = new RadioButton();
				item.Button.Text = item.Description;
				list.Add(item);
				owner.Controls.Add(item.Button);
			}
		}
	}

	public class MaskProperties
	{
		public string EditMask { get; set; }
	}
}

namespace DevExpress.XtraEditors.Repository
{
	// The settings and events of an editor; also what a grid column uses as its cell editor.
	public class RepositoryItem : ISupportInitialize
	{
		bool enabled = true;
		// The stand-alone editor these settings belong to (none for a grid cell editor).
		internal Control Owner;

		internal RepositoryItem()
		{
		}

		public bool Enabled
		{
			get { return enabled; }
			set
			{
				enabled = value;
				if (Owner != null) Owner.Enabled = value;
			}
		}

		public event EventHandler EditValueChanged;

		internal void OnEditValueChanged(object editor)
		{
			if (EditValueChanged != null) EditValueChanged(editor, EventArgs.Empty);
		}

		void ISupportInitialize.BeginInit()
		{
		}

		void ISupportInitialize.EndInit()
		{
		}
	}

	public class RepositoryItemButtonEdit : RepositoryItem
	{
		public RepositoryItemButtonEdit()
		{
			Buttons = new EditorButtonCollection();
		}

		public EditorButtonCollection Buttons { get; private set; }

		public event ButtonPressedEventHandler ButtonClick;
		public event CancelEventHandler Validating;

		internal void OnButtonClick(object editor)
		{
			if (ButtonClick != null) ButtonClick(editor, new ButtonPressedEventArgs());
		}

		internal void OnValidating(object editor)
		{
			// A handler's Cancel is never read in this stub, so the editor closes anyway. In
			// DevExpress, setting Cancel keeps the editor from closing.
			if (Validating != null) Validating(editor, new CancelEventArgs());
		}
	}

	public class RepositoryItemComboBox : RepositoryItemButtonEdit
	{
		public RepositoryItemComboBox()
		{
			Items = new ComboBoxItemCollection();
		}

		public ComboBoxItemCollection Items { get; private set; }

		public event EventHandler SelectedIndexChanged;

		internal void OnSelectedIndexChanged(object editor)
		{
			if (SelectedIndexChanged != null) SelectedIndexChanged(editor, EventArgs.Empty);
		}
	}

	public class RepositoryItemDateEdit : RepositoryItemButtonEdit
	{
		public RepositoryItemDateEdit()
		{
			Mask = new MaskProperties();
		}

		public MaskProperties Mask { get; private set; }
	}

	public class RepositoryItemCheckEdit : RepositoryItem
	{
		internal RepositoryItemCheckEdit()
		{
			Appearance = new AppearanceObject();
		}

		public AppearanceObject Appearance { get; private set; }

		/// <summary>
		/// In this stub Caption is the owning check box's text, so it needs an Owner. DevExpress
		/// stores the caption on the item itself.
		/// </summary>
		public string Caption
		{
			get { return Owner.Text; }
			set { Owner.Text = value; }
		}
	}

	public class RepositoryItemRadioGroup : RepositoryItem
	{
		internal RepositoryItemRadioGroup(Control owner)
		{
			Appearance = new AppearanceObject();
			Items = new RadioGroupItemCollection(owner);
		}

		public AppearanceObject Appearance { get; private set; }
		public BorderStyles BorderStyle { get; set; }
		public RadioGroupItemCollection Items { get; private set; }
	}
}
