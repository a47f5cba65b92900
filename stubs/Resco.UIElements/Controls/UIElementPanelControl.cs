// Stand-in for Resco.UIElements.Controls (Resco's controls are not served): the Windows Forms
// control that hosts elements and paints its background gradient.
using System.Windows.Forms;
using Resco.Drawing;

namespace Resco.UIElements.Controls
{
    public class UIElementControl : Control
    {
        private GradientColor gradient;

        public UIElementControl()
        {
            SetStyle(ControlStyles.ResizeRedraw | ControlStyles.SupportsTransparentBackColor, true);
        }

        public GradientColor BackgroundGradient { get { return gradient; } set { gradient = value; Invalidate(); } }

        public void SuspendElementLayout()
        {
            SuspendLayout();
        }

        public void ResumeElementLayout(bool performLayout)
        {
            ResumeLayout(performLayout);
        }

        protected override void OnPaintBackground(PaintEventArgs e)
        {
            base.OnPaintBackground(e);
            if (gradient != null) { gradient.Fill(e.Graphics, ClientRectangle); }
        }
    }

    public class UIElementPanelControl : UIElementControl
    {
        public UIElementPanelControl()
        {
            Children = new UIElementCollection(this);
        }

        public UIElementCollection Children { get; }
    }
}
