// Stand-in for Resco.UIElements layout and event types (Resco's controls are not served): element
// placement, padding, mouse events and the small enums the NORRADOR-OM tool sets.
using System;
using System.Drawing;

namespace Resco.UIElements
{
    public enum HAlignment { Left, Right }

    public enum VAlignment { Top, Bottom }

    public enum ScrollDirection { None }

    public enum TextBoxAction { Clear, ClearText }

    public enum StateIcon { Clear, CancelEntry }

    public enum UITextBoxButtonVisibleMode { WhileEditing, WhenNonEmpty }

    /// <summary>
    /// Where an element sits in its parent: its left/top margin, or its right/bottom margin when
    /// aligned to that side, and its size.
    /// </summary>
    public class ElementLayout
    {
        public ElementLayout(HAlignment horizontalAlignment, VAlignment verticalAlignment,
            int left, int top, int right, int bottom, int width, int height)
        {
            HorizontalAlignment = horizontalAlignment;
            VerticalAlignment = verticalAlignment;
            Left = left;
            Top = top;
            Right = right;
            Bottom = bottom;
            Width = width;
            Height = height;
        }

        public HAlignment HorizontalAlignment { get; }
        public VAlignment VerticalAlignment { get; }
        public int Left { get; }
        public int Top { get; }
        public int Right { get; }
        public int Bottom { get; }
        public int Width { get; }
        public int Height { get; }

        public Rectangle GetBounds(Size parent)
        {
            int x = HorizontalAlignment == HAlignment.Right ? parent.Width - Right - Width : Left;
            int y = VerticalAlignment == VAlignment.Bottom ? parent.Height - Bottom - Height : Top;
            return new Rectangle(x, y, Width, Height);
        }
    }

    public struct Thickness
    {
        public Thickness(int left, int top, int right, int bottom)
        {
            Left = left;
            Top = top;
            Right = right;
            Bottom = bottom;
        }

        public int Left { get; }
        public int Top { get; }
        public int Right { get; }
        public int Bottom { get; }
    }

    public class ImageBrushProperties
    {
        public ImageBrushProperties(Size size, Point offset)
        {
            Size = size;
            Offset = offset;
        }

        public Size Size { get; }
        public Point Offset { get; }
    }

    /// <summary>The background of an element state (pressed, roller): gradient, border, image.</summary>
    public class ElementBackground
    {
        public Resco.Drawing.GradientColor Gradient { get; set; }
        public Color BorderColor { get; set; }
        public Image Image { get; set; }
        public ImageBrushProperties ImageBrushProperties { get; set; }
    }

    public class UIMouseEventArgs : EventArgs
    {
        public UIMouseEventArgs(int x, int y)
        {
            X = x;
            Y = y;
        }

        public int X { get; }
        public int Y { get; }
    }

    public delegate void UIMouseEventHandler(object sender, UIMouseEventArgs e);
}
