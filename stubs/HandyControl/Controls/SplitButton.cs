// Stand-in for HandyControl's SplitButton (not served): a button whose DropDownContent opens in a popup below it.
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Data;

namespace HandyControl.Controls
{
    public class SplitButton : Button
    {
        public static readonly DependencyProperty DropDownContentProperty = DependencyProperty.Register(
            nameof(DropDownContent), typeof(object), typeof(SplitButton), new PropertyMetadata(null));

        public static readonly DependencyProperty IsDropDownOpenProperty = DependencyProperty.Register(
            nameof(IsDropDownOpen), typeof(bool), typeof(SplitButton),
            new FrameworkPropertyMetadata(false, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault));

        // Held here: the bindings below reach the popup only weakly.
        private readonly Popup popup;

        public SplitButton()
        {
            // The face is a fixed glyph, and no click opens the drop-down: it opens only when
            // IsDropDownOpen is set, whereas HandyControl's SplitButton toggles it from its arrow
            // part.
            Content = "\u25BE";
            var presenter = new ContentPresenter();
            presenter.SetBinding(ContentPresenter.ContentProperty, new Binding(nameof(DropDownContent)) { Source = this });
            popup = new Popup
            {
                PlacementTarget = this,
                Placement = PlacementMode.Bottom,
                StaysOpen = false,
                Child = new Border
                {
                    Background = SystemColors.WindowBrush,
                    BorderBrush = SystemColors.ActiveBorderBrush,
                    BorderThickness = new Thickness(1),
                    Child = presenter
                }
            };
            popup.SetBinding(FrameworkElement.DataContextProperty, new Binding(nameof(DataContext)) { Source = this });
            popup.SetBinding(Popup.IsOpenProperty, new Binding(nameof(IsDropDownOpen)) { Source = this, Mode = BindingMode.TwoWay });
        }

        public object DropDownContent
        {
            get => GetValue(DropDownContentProperty);
            set => SetValue(DropDownContentProperty, value);
        }

        public bool IsDropDownOpen
        {
            get => (bool)GetValue(IsDropDownOpenProperty);
            set => SetValue(IsDropDownOpenProperty, value);
        }
    }
}
