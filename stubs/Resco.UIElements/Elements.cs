// Stand-in for Resco.UIElements elements (Resco's controls are not served). Each element is backed
// by a real Windows Forms control that does the work: a button clicks, a text box holds text, a
// roller picker picks from its strings, a date-time roller holds a date.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Resco.Drawing;

namespace Resco.UIElements
{
    /// <summary>Base of every element: wraps the control that shows it.</summary>
    public class UIElement
    {
        internal readonly Control Host;

        internal UIElement(Control host)
        {
            Host = host;
            Host.Click += (s, e) => OnClick();
        }

        public event UIMouseEventHandler Click;

        public bool Visible { get { return Host.Visible; } set { Host.Visible = value; } }
        public bool Enabled { get { return Host.Enabled; } set { Host.Enabled = value; } }
        public int TabIndex { get { return Host.TabIndex; } set { Host.TabIndex = value; } }
        public bool TabStop { get { return Host.TabStop; } set { Host.TabStop = value; } }
        public virtual bool AutoSize { get { return Host.AutoSize; } set { Host.AutoSize = value; } }
        public bool IsFocusable { get; set; } = true;
        public bool IsHitTestVisible { get; set; } = true;

        public void Refresh()
        {
            Host.Refresh();
        }

        internal void OnClick()
        {
            if (Host.Enabled && IsHitTestVisible)
            {
                Point p = Host.PointToClient(Control.MousePosition);
                Click?.Invoke(this, new UIMouseEventArgs(p.X, p.Y));
            }
        }

        internal virtual void ApplyLayout() { }
    }

    /// <summary>An element with a box: colours, border, placement.</summary>
    public class UIRectangle : UIElement
    {
        private Color back_color;
        private GradientColor gradient;
        private ElementLayout layout;

        internal UIRectangle(Control host) : base(host) { }

        public Color BackColor { get { return back_color; } set { back_color = value; UpdateBackColor(); } }
        public GradientColor BackgroundGradient { get { return gradient; } set { gradient = value; UpdateBackColor(); } }
        public Color BorderColor { get; set; }
        public int BorderThickness { get; set; }
        public int RoundedCornerRadius { get; set; }
        public Thickness Padding { get { return new Thickness(Host.Padding.Left, Host.Padding.Top, Host.Padding.Right, Host.Padding.Bottom); } set { Host.Padding = new Padding(value.Left, value.Top, value.Right, value.Bottom); } }
        public string Name { get { return Host.Name; } set { Host.Name = value; } }
        public ElementLayout Layout { get { return layout; } set { layout = value; ApplyLayout(); } }

        internal override void ApplyLayout()
        {
            if (layout == null) { return; }
            Size parent = Host.Parent != null ? Host.Parent.ClientSize : new Size(layout.Left + layout.Width, layout.Top + layout.Height);
            Host.Bounds = layout.GetBounds(parent);
        }

        /// <summary>A gradient that isn't transparent wins over the plain back colour.</summary>
        private void UpdateBackColor()
        {
            Color c = (gradient != null && !gradient.IsTransparent) ? gradient.StartColor : back_color;
            if (c.IsEmpty) { return; }
            try { Host.BackColor = c; }
            catch (ArgumentException) { Host.BackColor = SystemColors.Control; } // control without transparency
        }
    }

    /// <summary>An element with text.</summary>
    public class UIControl : UIRectangle
    {
        private Alignment text_alignment;

        internal UIControl(Control host) : base(host) { }

        public Font Font { get { return Host.Font; } set { Host.Font = value; } }
        public Color ForeColor { get { return Host.ForeColor; } set { Host.ForeColor = value; } }
        public virtual string Text { get { return Host.Text; } set { Host.Text = value; } }

        public Alignment TextAlignment
        {
            get { return text_alignment; }
            set { text_alignment = value; ApplyTextAlignment(value); }
        }

        internal virtual void ApplyTextAlignment(Alignment alignment) { }

        internal static ContentAlignment ToContent(Alignment a)
        {
            switch (a)
            {
                case Alignment.TopLeft: return ContentAlignment.TopLeft;
                case Alignment.TopCenter: return ContentAlignment.TopCenter;
                case Alignment.BottomRight: return ContentAlignment.BottomRight;
                default: return ContentAlignment.MiddleCenter;
            }
        }

        internal static HorizontalAlignment ToHorizontal(Alignment a)
        {
            switch (a)
            {
                case Alignment.TopLeft: return HorizontalAlignment.Left;
                case Alignment.BottomRight: return HorizontalAlignment.Right;
                default: return HorizontalAlignment.Center;
            }
        }
    }

    public class UIButton : UIControl
    {
        public UIButton() : base(new Button { FlatStyle = FlatStyle.Flat, UseVisualStyleBackColor = false }) { }

        public ElementBackground PressedBackground { get; } = new ElementBackground();

        internal override void ApplyTextAlignment(Alignment alignment)
        {
            ((Button)Host).TextAlign = ToContent(alignment);
        }
    }

    public class UILabel : UIControl
    {
        public UILabel() : base(new Label { AutoSize = false, BackColor = Color.Transparent }) { }

        internal override void ApplyTextAlignment(Alignment alignment)
        {
            ((Label)Host).TextAlign = ToContent(alignment);
        }
    }

    public class UIScrollView : UIControl
    {
        internal UIScrollView(Control host) : base(host) { }

        public ScrollDirection AllowedScrollDirection { get; set; }
        public bool EnableScroll { get; set; }
    }

    /// <summary>One-line text box; its buttons with a clear action empty it.</summary>
    public class UITextBox : UIScrollView
    {
        private readonly TextBox box;

        public UITextBox() : this(new TextBox()) { }

        private UITextBox(TextBox box) : base(box)
        {
            this.box = box;
            Buttons = new UITextBoxButtonCollection(this);
        }

        public bool ReadOnly { get { return box.ReadOnly; } set { box.ReadOnly = value; } }
        public int MaxLength { get { return box.MaxLength; } set { box.MaxLength = value; } }
        public bool WordWrap { get { return box.WordWrap; } set { box.WordWrap = value; } }
        public Color DefaultTextColor { get; set; }
        public Font DefaultTextFont { get; set; }
        public UITextBoxButtonCollection Buttons { get; }

        internal override void ApplyTextAlignment(Alignment alignment)
        {
            box.TextAlign = ToHorizontal(alignment);
        }

        internal void AddButton(UITextBoxButton button)
        {
            var b = new Button { Text = "x", Width = 18, Dock = button.HorizontalAlignment == HAlignment.Left ? DockStyle.Left : DockStyle.Right, Cursor = Cursors.Default, TabStop = false };
            b.Click += (s, e) =>
            {
                if (!box.ReadOnly && (button.Action == TextBoxAction.Clear || button.Action == TextBoxAction.ClearText)) { box.Text = ""; }
            };
            box.Controls.Add(b);
        }
    }

    public class UITextBoxButtonCollection
    {
        private readonly UITextBox owner;
        private readonly List<UITextBoxButton> items = new List<UITextBoxButton>();

        internal UITextBoxButtonCollection(UITextBox owner) { this.owner = owner; }

        public void Add(UITextBoxButton button)
        {
            items.Add(button);
            owner.AddButton(button);
        }
    }

    public class UITextBoxButton
    {
        public TextBoxAction Action { get; set; }
        public Color BackColor { get; set; }
        public GradientColor BackgroundGradient { get; set; }
        public int BorderThickness { get; set; }
        public HAlignment HorizontalAlignment { get; set; } = HAlignment.Right;
        public string Name { get; set; }
        public ElementBackground PressedBackground { get; } = new ElementBackground();
        public Size Size { get; set; }
        public StateIcon StateIcon { get; set; }
        public UITextBoxButtonVisibleMode VisibleMode { get; set; }
    }

    /// <summary>Drop-down list of strings; SelectedIndexChanged fires when the pick changes.</summary>
    public class UIComboBox : UIControl
    {
        internal readonly ComboBox Box;
        internal bool Quiet;

        internal UIComboBox() : this(new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList }) { }

        private UIComboBox(ComboBox box) : base(box)
        {
            Box = box;
            Box.SelectedIndexChanged += (s, e) => { if (!Quiet) { SelectedIndexChanged?.Invoke(this, e); } };
        }

        public event EventHandler SelectedIndexChanged;

        public int SelectedIndex { get { return Box.SelectedIndex; } set { Box.SelectedIndex = value; } }
        public int DropDownHeight { get { return Box.DropDownHeight; } set { Box.DropDownHeight = value; } }
        public int DropDownWidth { get { return Box.DropDownWidth; } set { Box.DropDownWidth = value; } }

        internal override void ApplyTextAlignment(Alignment alignment) { }
    }

    /// <summary>
    /// Picks one of StringData. New data selects the first string without raising the event;
    /// setting Text picks the matching string.
    /// </summary>
    public class UIRollerPicker : UIComboBox
    {
        private string[] data = new string[0];
        private string text = "";

        public string[] StringData
        {
            get { return data; }
            set
            {
                data = value ?? new string[0];
                Quiet = true;
                Box.Items.Clear();
                Box.Items.AddRange(data);
                if (data.Length > 0) { Box.SelectedIndex = 0; }
                Quiet = false;
            }
        }

        public override string Text
        {
            get { return Box.SelectedIndex >= 0 ? data[Box.SelectedIndex] : text; }
            set
            {
                text = value ?? "";
                int i = Array.IndexOf(data, text);
                if (i >= 0) { Box.SelectedIndex = i; }
            }
        }
    }

    public class UIDateTimeRoller : UIControl
    {
        private readonly DateTimePicker picker;

        public UIDateTimeRoller() : this(new DateTimePicker()) { }

        private UIDateTimeRoller(DateTimePicker picker) : base(picker) { this.picker = picker; }

        public DateTime Value { get { return picker.Value; } set { picker.Value = value; } }
        public DateTimePickerFormat Format { get { return picker.Format; } set { picker.Format = value; } }
        public string CustomFormat { get { return picker.CustomFormat; } set { picker.CustomFormat = value; } }
        public DateTime DefaultValue { get; set; }
        public ElementBackground RollerBackground { get; } = new ElementBackground();
    }

    /// <summary>A box that holds other elements.</summary>
    public class UIPanel : UIRectangle
    {
        public UIPanel() : base(new Panel { BackColor = Color.Transparent })
        {
            Children = new UIElementCollection(Host);
        }

        public UIElementCollection Children { get; }
    }

    /// <summary>The elements of a panel; adding one puts its control into the panel.</summary>
    public class UIElementCollection
    {
        private readonly Control owner;
        private readonly List<UIElement> items = new List<UIElement>();

        internal UIElementCollection(Control owner)
        {
            this.owner = owner;
            owner.Resize += (s, e) => { foreach (UIElement el in items) { el.ApplyLayout(); } };
        }

        public int Count { get { return items.Count; } }

        public void Add(UIElement element)
        {
            items.Add(element);
            owner.Controls.Add(element.Host);
            element.Host.BringToFront();
            element.ApplyLayout();
        }

        public void Remove(UIElement element)
        {
            items.Remove(element);
            owner.Controls.Remove(element.Host);
        }
    }
}
