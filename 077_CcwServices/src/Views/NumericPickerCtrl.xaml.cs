/*
 * Implements an integer spinner: a text box plus increase and decrease handlers that keep Value
 * between Min and Max and raise bubbling routed events describing how the value changed. Value is
 * a dependency property whose change callback mirrors it into TextBoxValue, so both bindings and
 * code update the shown text. Typed input is limited to digits, and the text is parsed, clamped
 * and committed on Enter or when the box loses keyboard focus.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Text.RegularExpressions;

namespace CcwServices.Views
{
    /// <summary>
    /// NumericPickerCtrl.xaml 的交互逻辑
    /// </summary>
    public partial class NumericPickerCtrl : UserControl
    {
        public static readonly DependencyProperty ValueProperty = DependencyProperty.Register(
          "Value", typeof(int), typeof(NumericPickerCtrl),
          new PropertyMetadata(0, OnSomeValuePropertyChanged));

        /// <summary>
        /// Registered without metadata, so Max and Min default to 0 until set; with both at 0,
        /// neither the buttons nor the arrow keys change Value.
        /// </summary>
        public static readonly DependencyProperty MaxProperty = DependencyProperty.Register(
         "Max", typeof(int), typeof(NumericPickerCtrl));

        public static readonly DependencyProperty MinProperty = DependencyProperty.Register(
         "Min", typeof(int), typeof(NumericPickerCtrl));


        public NumericPickerCtrl()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Bindings and styles call SetValue directly and skip this setter;
        /// OnSomeValuePropertyChanged covers those paths.
        /// </summary>
        public int Value
        {
            set
            {
                TextBoxValue.Text = value.ToString(); // update as soon as the value is set, don't wait for a binding update
                SetValue(ValueProperty, value);
            }
            get { return (int)GetValue(ValueProperty); }
        }

        private static void OnSomeValuePropertyChanged(DependencyObject target, DependencyPropertyChangedEventArgs e)
        {
            (target as NumericPickerCtrl).TextBoxValue.Text = e.NewValue.ToString(); // also update when a binding update comes in
        }

        public int Max
        {
            set
            {
                SetValue(MaxProperty, value);
            }
            get { return (int)GetValue(MaxProperty); }
        }

        public int Min
        {
            set
            {
                SetValue(MinProperty, value);
            }
            get { return (int)GetValue(MinProperty); }
        }

        /// <summary>
        /// ValueChanged follows a commit of typed text, while IncreaseClicked and DecreaseClicked
        /// follow a one-step change by button or arrow key; the one-step path does not raise
        /// ValueChanged.
        /// </summary>
        private static readonly RoutedEvent ValueChangedEvent =
         EventManager.RegisterRoutedEvent("ValueChanged", RoutingStrategy.Bubble,
             typeof(RoutedEventHandler), typeof(NumericPickerCtrl));

        private static readonly RoutedEvent IncreaseClickedEvent =
        EventManager.RegisterRoutedEvent("IncreaseClicked", RoutingStrategy.Bubble,
            typeof(RoutedEventHandler), typeof(NumericPickerCtrl));

        private static readonly RoutedEvent DecreaseClickedEvent =
        EventManager.RegisterRoutedEvent("DecreaseClicked", RoutingStrategy.Bubble,
            typeof(RoutedEventHandler), typeof(NumericPickerCtrl));

        // Provide CLR accessors for the event
        public event RoutedEventHandler ValueChanged
        {
            add { AddHandler(ValueChangedEvent, value); }
            remove { RemoveHandler(ValueChangedEvent, value); }
        }

        public event RoutedEventHandler IncreaseClicked
        {
            add { AddHandler(IncreaseClickedEvent, value); }
            remove { RemoveHandler(IncreaseClickedEvent, value); }
        }

        /// <summary>
        /// Steps down only while above Min, so this path never takes Value below Min, and the event
        /// fires only when the value moved.
        /// </summary>
        private void DecreaseClick(object sender, RoutedEventArgs e)
        {
            if (Value > Min)
            {
                Value--;
                this.RaiseEvent(new RoutedEventArgs(DecreaseClickedEvent));
            }
        }

        private void IncraseClick(object sender, RoutedEventArgs e)
        {
            if(Value<Max)
            {
                Value++;
                this.RaiseEvent(new RoutedEventArgs(IncreaseClickedEvent));
            };
        }

        /// <summary>
        /// Rejects any input containing a character outside 0-9, e.g. "a" or "-", so a negative
        /// number cannot be typed; "5" passes through.
        /// </summary>
        private void TextBox_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            e.Handled = true;
            Regex r = new Regex("[^0-9]");
            e.Handled = r.IsMatch(e.Text);
        }
      
        private void TextBox_TextChanged(object sender, TextChangedEventArgs e)
        {
        }

        public event RoutedEventHandler DecreaseClicked
        {
            add { AddHandler(DecreaseClickedEvent, value); }
            remove { RemoveHandler(DecreaseClickedEvent, value); }
        }

       

        /// <summary>
        /// On load, a Value below Min is replaced by the fixed value 12; values at or above Min are
        /// kept as they are.
        /// </summary>
        private void Grid_Loaded(object sender, RoutedEventArgs e)
        {
            Value = (Value < Min) ? 12 : Value;
        }

        /// <summary>
        /// The Up and Down arrows act like the increase and decrease buttons, with the same bounds
        /// and events.
        /// </summary>
        private void TextBoxValue_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            if(e.IsDown)
            {
                switch (e.Key)
                {
                    case Key.Up:
                        if(Value < Max)
                        {
                            Value++;
                            this.RaiseEvent(new RoutedEventArgs(IncreaseClickedEvent));
                        }
                        break;
                    case Key.Down:
                        if (Value > Min)
                        {
                            Value--;
                            this.RaiseEvent(new RoutedEventArgs(DecreaseClickedEvent));
                        }
                        break;
                }
            }
        }

        /// <summary>
        /// On Enter, parses and clamps the text: with Min 1 and Max 24, typing 30 commits 24 and
        /// raises ValueChanged. Text that does not parse, such as empty text or a number too large
        /// for Int32, is left as is; focus moves to the next control either way.
        /// </summary>
        private void TextBoxValue_KeyUp(object sender, KeyEventArgs e)
        {
            if (e.Key != Key.Return)
                return;
            TextBox textBox = sender as TextBox;

            if (textBox == null)
                return;

            int temp;
            if(Int32.TryParse(textBox.Text, out temp))
            {
                if(temp < Min)
                    Value = Min;
                else if(temp > Max)
                    Value = Max;
                else
                    Value = temp;
                this.RaiseEvent(new RoutedEventArgs(ValueChangedEvent));
            }
            textBox.MoveFocus(new TraversalRequest(FocusNavigationDirection.Next));
        }

        /// <summary>
        /// Same clamping as on Enter, but unparsable text resets Value to Min without raising
        /// ValueChanged.
        /// </summary>
        private void TextBoxValue_LostKeyboardFocus(object sender, KeyboardFocusChangedEventArgs e)
        {
            TextBox textBox = sender as TextBox;

            if (textBox == null)
                return;

            int temp;
            if(Int32.TryParse(textBox.Text, out temp))
            {
                if(temp < Min)
                    Value = Min;
                else if(temp > Max)
                    Value = Max;
                else 
                    Value = temp;
                this.RaiseEvent(new RoutedEventArgs(ValueChangedEvent));
            }
            else
                Value = Min;
        }
    }
}
