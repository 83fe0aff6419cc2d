// Stand-in for the Xceed WPF toolkit's IntegerUpDown (the toolkit is not served by the package
// registry). A text box that holds a whole number between Minimum and Maximum; the Up and Down
// keys and the mouse wheel step it by one. Only the members the program uses are here.
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Markup;

[assembly: XmlnsDefinition("http://schemas.xceed.com/wpf/xaml/toolkit", "Xceed.Wpf.Toolkit")]

namespace Xceed.Wpf.Toolkit
{
    /// <summary>
    /// Derives from TextBox, so it has no spin buttons; in the toolkit IntegerUpDown is a templated
    /// control with a ButtonSpinner.
    /// </summary>
    public class IntegerUpDown : TextBox
    {
        public static readonly DependencyProperty ValueProperty = DependencyProperty.Register(
            "Value", typeof(int?), typeof(IntegerUpDown),
            new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, OnValueChanged, CoerceValue));

        public static readonly DependencyProperty MinimumProperty = DependencyProperty.Register(
            "Minimum", typeof(int), typeof(IntegerUpDown), new PropertyMetadata(int.MinValue));

        public static readonly DependencyProperty MaximumProperty = DependencyProperty.Register(
            "Maximum", typeof(int), typeof(IntegerUpDown), new PropertyMetadata(int.MaxValue));

        /// <summary>
        /// A plain CLR event raised only on this control, while the toolkit's ValueChanged is a
        /// routed event that bubbles.
        /// </summary>
        public event RoutedPropertyChangedEventHandler<object> ValueChanged;

        public int? Value { get { return (int?)GetValue(ValueProperty); } set { SetValue(ValueProperty, value); } }
        public int Minimum { get { return (int)GetValue(MinimumProperty); } set { SetValue(MinimumProperty, value); } }
        public int Maximum { get { return (int)GetValue(MaximumProperty); } set { SetValue(MaximumProperty, value); } }

        private static object CoerceValue(DependencyObject d, object value)
        {
            var control = (IntegerUpDown)d;
            if (value == null) return null;
            int number = (int)value;
            if (number < control.Minimum) return control.Minimum;
            if (number > control.Maximum) return control.Maximum;
            return number;
        }

        private static void OnValueChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var control = (IntegerUpDown)d;
            string text = e.NewValue == null ? string.Empty : e.NewValue.ToString();
            if (control.Text != text) control.Text = text;
            if (control.ValueChanged != null)
                control.ValueChanged(control, new RoutedPropertyChangedEventArgs<object>(e.OldValue, e.NewValue));
        }

        protected override void OnTextChanged(TextChangedEventArgs e)
        {
            base.OnTextChanged(e);
            int number;
            if (int.TryParse(Text, out number)) Value = number;
            else if (Text.Length == 0) Value = null;
        }

        protected override void OnLostFocus(RoutedEventArgs e)
        {
            base.OnLostFocus(e);
            Text = Value == null ? string.Empty : Value.ToString();
        }

        protected override void OnPreviewKeyDown(KeyEventArgs e)
        {
            if (e.Key == Key.Up || e.Key == Key.Down)
            {
                Step(e.Key == Key.Up ? 1 : -1);
                e.Handled = true;
            }
            base.OnPreviewKeyDown(e);
        }

        protected override void OnMouseWheel(MouseWheelEventArgs e)
        {
            if (IsKeyboardFocusWithin)
            {
                Step(e.Delta > 0 ? 1 : -1);
                e.Handled = true;
            }
            base.OnMouseWheel(e);
        }

        /// <summary>
        /// Steps by a fixed one, where the toolkit steps by its Increment property.
        /// </summary>
        private void Step(int step)
        {
            Value = (Value ?? 0) + step;
        }
    }
}
