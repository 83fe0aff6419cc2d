/*
 * Provides a dotted IPv4 address entry made of four text boxes, one octet each. Every TextChanged
 * passes its box through NormalizeOctet, which keeps the text a decimal number from 0 to 255
 * without leading zeros, and a third digit moves focus on to the next box. KeyDown and
 * PreviewKeyUp handlers move focus between neighbouring boxes on period, arrow and backspace keys,
 * and the KeyDown handlers share periodHandled. The Text property joins the four boxes and returns
 * the result only if IPAddress accepts it.
 */
namespace SuperSign_WB.Resource.Control
{
    using System.Linq;
    using System.Net;
    using System.Text;
    using System.Windows.Controls;
    using System.Windows.Input;

    public partial class IPAddressControl : UserControl
    {
        private IPAddress parsedAddress;
        private string defaultAddress;
        /// <summary>
        /// Set by a KeyDown handler that moved focus on a period and cleared by any other KeyDown;
        /// only tbxSecond_KeyDown reads it.
        /// </summary>
        private bool periodHandled;
        /// <summary>
        /// Like parsedAddress, this is written on each read of Text rather than kept in step with
        /// the boxes.
        /// </summary>
        private string addressText;

        public IPAddressControl()
        {
            this.defaultAddress = "192.168.1.53";
            this.InitializeComponent();
        }

        /// <summary>
        /// Rewrites the box text in place: "3a0" becomes "30", "300" becomes "255", "07" becomes
        /// "7", "007" becomes "7" and "012" becomes "12". Empty text stays empty, and running the
        /// method again on its own output changes nothing.
        /// </summary>
        private void NormalizeOctet(TextBox box)
        {
            char c;
            StringBuilder builder = new StringBuilder();
            for (int i = 0; i < box.Text.Count<char>(); i++)
            {
                c = box.Text[i];
                // Only ASCII digits are kept, so the text always parses as a number.
                if (c >= '0' && c <= '9')
                {
                    builder.Append(c);
                }
            }
            box.Text = builder.ToString();
            // A digit run too long for an int is over 255 as well.
            int value;
            if (!string.IsNullOrWhiteSpace(box.Text) && (!int.TryParse(box.Text, out value) || value > 0xff))
            {
                box.Text = "255";
            }
            // The loop bound is reread after each trim. After one pass the text has no leading
            // zero unless it is the single digit "0", so "000" becomes "0".
            for (int j = 0; j < box.Text.Count<char>(); j++)
            {
                if ((box.Text.Count<char>() == 2) && (box.Text.Substring(0, 1) == "0"))
                {
                    box.Text = box.Text.Substring(1, 1);
                }
                if (box.Text.Count<char>() == 3)
                {
                    if (box.Text.Substring(0, 2) == "00")
                    {
                        box.Text = box.Text.Substring(2, 1);
                    }
                    else if (box.Text.Substring(0, 1) == "0")
                    {
                        box.Text = box.Text.Substring(1, 2);
                    }
                }
            }
            // The caret is placed after the last digit so that typing continues at the end of the
            // octet.
            box.CaretIndex = box.Text.Length;
        }

        private int GetTextLength(object sender)
        {
            System.Windows.Controls.TextBox box = sender as System.Windows.Controls.TextBox;
            return box.Text.Count<char>();
        }

        private void tbxFirst_TextChanged(object sender, System.Windows.Controls.TextChangedEventArgs e)
        {
            System.Windows.Controls.TextBox textBox = sender as System.Windows.Controls.TextBox;
            this.NormalizeOctet(textBox);
            // This is checked on the normalized text, so three typed zeros collapse to "0" and
            // keep the focus here.
            if (this.tbxFirst.Text.Length == 3)
            {
                this.tbxSecond.Focus();
            }
        }

        private void tbxSecond_TextChanged(object sender, System.Windows.Controls.TextChangedEventArgs e)
        {
            System.Windows.Controls.TextBox textBox = sender as System.Windows.Controls.TextBox;
            this.NormalizeOctet(textBox);
            if (this.tbxSecond.Text.Length == 3)
            {
                this.tbxThird.Focus();
            }
        }

        private void tbxThird_TextChanged(object sender, System.Windows.Controls.TextChangedEventArgs e)
        {
            System.Windows.Controls.TextBox textBox = sender as System.Windows.Controls.TextBox;
            this.NormalizeOctet(textBox);
            if (this.tbxThird.Text.Length == 3)
            {
                this.tbxFourth.Focus();
            }
        }

        private void tbxFourth_TextChanged(object sender, System.Windows.Controls.TextChangedEventArgs e)
        {
            System.Windows.Controls.TextBox textBox = sender as System.Windows.Controls.TextBox;
            this.NormalizeOctet(textBox);
            if (this.tbxFourth.Text.Length == 3)
            {
                this.tbxFourth.Focus();
            }
        }

        private void tbxFirst_KeyDown(object sender, System.Windows.Input.KeyEventArgs e)
        {
            if ((e.Key == Key.OemPeriod) && (this.GetTextLength(sender) > 0))
            {
                this.tbxSecond.Focus();
                this.periodHandled = true;
            }
            else
            {
                this.periodHandled = false;
            }
        }

        private void tbxSecond_KeyDown(object sender, System.Windows.Input.KeyEventArgs e)
        {
            // If the last KeyDown moved focus on a period, this period only clears the flag, and
            // focus stays in the second box.
            if (((e.Key == Key.OemPeriod) && !this.periodHandled) && (this.GetTextLength(sender) > 0))
            {
                this.tbxThird.Focus();
                this.periodHandled = true;
            }
            else
            {
                this.periodHandled = false;
            }
        }

        private void tbxThird_KeyDown(object sender, System.Windows.Input.KeyEventArgs e)
        {
            if ((e.Key == Key.OemPeriod) && (this.GetTextLength(sender) > 0))
            {
                this.tbxFourth.Focus();
                this.periodHandled = true;
            }
            else
            {
                this.periodHandled = false;
            }
        }

        private void tbxFirst_PreviewKeyUp(object sender, System.Windows.Input.KeyEventArgs e)
        {
            // Right arrow moves on when the caret sits at the end of the text, checked on key
            // release.
            if ((this.tbxFirst.CaretIndex == this.tbxFirst.Text.Length) && (e.Key == Key.Right))
            {
                this.tbxSecond.Focus();
            }
        }

        private void tbxSecond_PreviewKeyUp(object sender, System.Windows.Input.KeyEventArgs e)
        {
            // Backspace once the box is empty and Left arrow with the caret at the start both step
            // back to the previous box.
            if ((e.Key == Key.Back) && (this.tbxSecond.Text.Length == 0))
            {
                this.tbxFirst.Focus();
            }
            if ((e.Key == Key.Left) && (this.tbxSecond.CaretIndex == 0))
            {
                this.tbxFirst.Focus();
            }
            if ((e.Key == Key.Right) && (this.tbxSecond.CaretIndex == this.tbxSecond.Text.Length))
            {
                this.tbxThird.Focus();
            }
        }

        private void tbxThird_PreviewKeyUp(object sender, System.Windows.Input.KeyEventArgs e)
        {
            if ((e.Key == Key.Back) && (this.tbxThird.Text.Length == 0))
            {
                this.tbxSecond.Focus();
            }
            if ((this.tbxThird.CaretIndex == 0) && (e.Key == Key.Left))
            {
                this.tbxSecond.Focus();
            }
            if ((e.Key == Key.Right) && (this.tbxThird.CaretIndex == this.tbxThird.Text.Length))
            {
                this.tbxFourth.Focus();
            }
        }

        private void tbxFourth_PreviewKeyUp(object sender, System.Windows.Input.KeyEventArgs e)
        {
            // The last box has no Right arrow rule, since there is no box after it.
            if ((e.Key == Key.Back) && (this.tbxFourth.Text.Length == 0))
            {
                this.tbxThird.Focus();
            }
            if ((this.tbxFourth.CaretIndex == 0) && (e.Key == Key.Left))
            {
                this.tbxThird.Focus();
            }
        }

        /// <summary>
        /// This is read-only: it returns the dotted join of the four boxes, or null whenever
        /// IPAddress.TryParse rejects it, so callers get null rather than a partial address.
        /// </summary>
        public string Text
        {
            get
            {
                this.addressText = (((this.tbxFirst.Text + ".") + this.tbxSecond.Text) + ".") + this.tbxThird.Text + "." + this.tbxFourth.Text;
                if (!IPAddress.TryParse(this.addressText, out this.parsedAddress))
                {
                    return null;
                }
                return this.addressText;
            }
        }
    }
}
