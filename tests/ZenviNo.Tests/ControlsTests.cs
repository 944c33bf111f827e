/*
 * Runs the WinForms controls in real shown forms, using reflection to call their protected OnXxx
 * handlers as the window procedure would. It covers the multi-select combo's popup (checking,
 * committing on an outside press, the check menu), the scrollBarText's typed percentage and
 * decimal entry, and the column popup's write-back to its entries. The tests run one at a time
 * because they look up popups among all open forms.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace ZenviNo.Tests
{
    public class ControlsTests
    {
        /// <summary>
        /// The subclass exists only to reach the protected OnClick, which opens the popup.
        /// </summary>
        class Combo : MultiSelectCombo
        {
            public void UserClick() { OnClick(EventArgs.Empty); }
        }

        // What the window procedure does with a button press: the control's OnXxx handler.
        static void Raise(Control c, string handler, EventArgs e)
        {
            // Looks up the non-public instance method on Control by name and invokes it with the
            // single event argument.
            typeof(Control).GetMethod(handler, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(c, new object[] { e });
        }

        static void PressAt(Form popup, Point screen, MouseButtons button)
        {
            // The real cursor is moved to the pressed point so that the cursor position and the
            // event's coordinates agree.
            Cursor.Position = screen;
            // MouseEventArgs carries client coordinates, so the screen point is converted to the
            // popup's own coordinates.
            Point p = popup.PointToClient(screen);
            Raise(popup, "OnMouseDown", new MouseEventArgs(button, 1, p.X, p.Y, 0));
        }

        [Fact]
        public void ClickingItemsInThePopupChecksThemAndClosingKeepsTheChoice()
        {
            // A fixed screen position makes the popup's placement, and so the pressed points,
            // repeatable.
            using var host = new Form { StartPosition = FormStartPosition.Manual, Location = new Point(50, 50), Size = new Size(400, 300) };
            var combo = new Combo { Location = new Point(10, 10), Width = 200 };
            host.Controls.Add(combo);
            host.Show();
            foreach (var vendor in new[] { "Cisco", "Juniper", "HP" })
                combo.CheckableItems.Add(new ElterixCheckedListboxItem(vendor, vendor == "Cisco"));
            var events = new List<string>();
            // Records the index and the new state of every item checked in the popup.
            combo.ItemChecked += (s, i, state) => events.Add(i + " " + state);

            combo.UserClick();
            // Single requires exactly one popup to be open, which is why tests close or dispose
            // theirs.
            var popup = Application.OpenForms.OfType<MultiSelectCombo.MultiSelectForm>().Single();
            var list = popup.Controls.OfType<ElterixCheckedListBox>().Single();
            Rectangle juniper = list.GetItemRectangle(1);
            // Aims 20 pixels in from the left of row 1 at half its height, then converts to screen
            // coordinates for the press.
            PressAt(popup, list.PointToScreen(new Point(juniper.X + 20, juniper.Y + juniper.Height / 2)), MouseButtons.Left);

            Assert.Equal(new[] { "1 Checked" }, events);
            Assert.True(combo.GetItemChecked(1));
            // While the popup is open the change is visible through GetItemChecked but not yet
            // written to CheckableItems.
            Assert.False(combo.CheckableItems[1].Checked);

            // A press 100 pixels beyond the popup's bottom-right corner lies outside it, which
            // closes the popup and commits the choice.
            PressAt(popup, new Point(popup.Right + 100, popup.Bottom + 100), MouseButtons.Left);

            Assert.True(popup.IsDisposed);
            Assert.Equal(new[] { true, true, false }, combo.CheckableItems.Select(i => i.Checked));
        }

        [Fact]
        public void ItemsCheckedBeforeTheDropDownOpensAreKeptAndShown()
        {
            using var host = new Form { StartPosition = FormStartPosition.Manual, Location = new Point(50, 50), Size = new Size(400, 300) };
            var combo = new Combo { Location = new Point(10, 10), Width = 200 };
            host.Controls.Add(combo);
            host.Show();
            foreach (var vendor in new[] { "Cisco", "Juniper", "HP" })
                combo.CheckableItems.Add(new ElterixCheckedListboxItem(vendor));

            // Checked before any popup exists, so the state is held by the combo itself.
            combo.SetItemChecked(2, true);
            Assert.True(combo.GetItemChecked(2));
            Assert.False(combo.GetItemChecked(0));

            combo.UserClick();
            var popup = Application.OpenForms.OfType<MultiSelectCombo.MultiSelectForm>().Single();
            Assert.Equal(new[] { false, false, true }, Enumerable.Range(0, 3).Select(popup.GetItemChecked));
            // Closed here so that a later test finds only its own popup.
            popup.Close();
        }

        [Fact]
        public void PopupMenuOffersUncheckAllWhenAllAreChecked()
        {
            var combo = new MultiSelectCombo { Width = 200 };
            // Built directly at a screen point without being shown, so its items and menu can be
            // read without a click.
            var popup = new MultiSelectCombo.MultiSelectForm(new Point(100, 100), combo);
            popup.CheckableItems.Add("Cisco", true);
            popup.CheckableItems.Add("HP", true);

            var menu = popup.CreateCheckUnCheckContextMenu(true);
            // With every item checked, only the second menu entry is available.
            Assert.Equal(new[] { false, true }, menu.Items.Cast<ToolStripItem>().Select(i => i.Available));
            menu.Items[1].PerformClick();

            Assert.False(popup.GetItemChecked(0) || popup.GetItemChecked(1));
            popup.Dispose();
        }

        static (scrollBarText, TextBox, List<string>) ScrollText(Form form, int min, int max)
        {
            // Every notification carries CallbackToken 5, which the recorded strings end with.
            var control = new scrollBarText { CallbackToken = 5 };
            control.Init(min, max, 1, 10);
            form.Controls.Add(control);
            form.Show();
            var events = new List<string>();
            control.valueChangedCallBacks += (s, a) => events.Add(a.Value + "/" + a.CallbackToken);
            // Returns the control, its inner text box and the list of recorded notifications as
            // "value/token".
            return (control, control.Controls.OfType<TextBox>().Single(), events);
        }

        static void TypeAndEnter(TextBox box, string text)
        {
            box.Text = text;
            // Pressing Return makes the box parse its current text.
            Raise(box, "OnKeyDown", new KeyEventArgs(Keys.Return));
        }

        [Fact]
        public void TypedPercentageMovesTheBarAndNotifies()
        {
            using var form = new Form();
            var (control, box, events) = ScrollText(form, 0, 200);
            // 25 % of the 0 to 200 range is 50; "80" without a sign is also read as a percentage,
            // giving 160, and the box is rewritten as "80 %".
            TypeAndEnter(box, "25 %");
            TypeAndEnter(box, "80");

            Assert.Equal(160, control.Value);
            Assert.Equal("80 %", box.Text);
            Assert.Equal(new[] { "50/5", "160/5" }, events);
        }

        [Fact]
        public void PercentageOutsideTheRangeKeepsTheBarWhereItIs()
        {
            using var form = new Form();
            var (control, box, events) = ScrollText(form, 0, 100);
            // Setting Value in code also notifies, which is the single "30/5" entry.
            control.Value = 30;
            // 150 % lies outside the range, so the value stays at 30, the text is reset to "30 %"
            // and nothing more is reported.
            TypeAndEnter(box, "150 %");

            Assert.Equal(30, control.Value);
            Assert.Equal("30 %", box.Text);
            Assert.Equal(new[] { "30/5" }, events);
        }

        [Fact]
        public void DecimalModeStoresTheValueScaledByItsDigits()
        {
            using var form = new Form();
            var (control, box, events) = ScrollText(form, 0, 5000);
            control.textMode = scrollBarText.TextMode.DecimalValue;
            control.decimalDigitNum = 2;
            // ToString uses the current culture, so the decimal separator matches what the box
            // parses; 12.34 with two digits is stored as 1234.
            TypeAndEnter(box, (12.34).ToString());

            Assert.Equal(1234, control.Value);
            Assert.Equal(new[] { "1234/5" }, events);
        }

        [Fact]
        public void DecimalModeKeepsATypedValueWhoseScaledFormFallsJustBelowTheInteger()
        {
            using var form = new Form();
            var (control, box, events) = ScrollText(form, 0, 5000);
            control.textMode = scrollBarText.TextMode.DecimalValue;
            control.decimalDigitNum = 2;
            // In double arithmetic 0.57 × 100 comes out just below 57, so plain truncation would
            // store 56; the control must store 57 and leave the typed text as it was.
            TypeAndEnter(box, (0.57).ToString());

            Assert.Equal(57, control.Value);
            Assert.Equal((0.57).ToString(), box.Text);
        }

        [Fact]
        public void ColumnPopupCheckingAnItemUpdatesItsEntry()
        {
            var items = new List<CheckedItem> { new CheckedItem { Name = "Quote", Checked = true }, new CheckedItem { Name = "Price", Checked = false } };
            // The popup lists the entries' names in order.
            var popup = new MultiSelectPopup(new Point(200, 200), items);
            var list = popup.Controls.OfType<CheckedListBox>().Single();
            Assert.Equal(new object[] { "Quote", "Price" }, list.Items.Cast<object>());

            list.SetItemChecked(1, true);
            list.SetItemChecked(0, false);

            // Each change in the list is written back to the matching entry's Checked.
            Assert.Equal(new[] { false, true }, popup.CheckedItems.Select(i => i.Checked));
            popup.Dispose();
        }

        [Fact]
        public void ColumnPopupSkipsUnnamedEntriesWhenCheckingAnItem()
        {
            // The middle entry has an empty name.
            var items = new List<CheckedItem> { new CheckedItem { Name = "Quote" }, new CheckedItem { Name = "" }, new CheckedItem { Name = "Price" } };
            var popup = new MultiSelectPopup(new Point(200, 200), items);
            var list = popup.Controls.OfType<CheckedListBox>().Single();

            // Row 1 of the list is Price, because the unnamed entry is not counted, so checking it
            // marks the third entry.
            list.SetItemChecked(1, true);

            Assert.Equal(new[] { false, false, true }, popup.CheckedItems.Select(i => i.Checked));
            popup.Dispose();
        }
    }
}
