/*
 * Drives the ThrottleControls widgets, either directly or through a shown dialog, and checks their
 * values, visibility and layout after each step. The Tap helper imitates a finger press by calling
 * MouseDown, Click and MouseUp in turn. The layout checks rely on the sizes RS gives after the
 * scaling in the constructor, which xUnit runs before every test. Points inside a dialog come from
 * UI.At, measured from its MainPanel; calling Value on the nullable result throws when no point is
 * found.
 */
using System.Drawing;
using System.Windows.Forms;
using ThrottleControls;
using ThrottleControls.Controls;
using ThrottleControls.Dialog;
using ThrottleControls.Movement;
using Xunit;

namespace ThrottleLock.Tests
{
    public class ControlsTests
    {
        public ControlsTests()
        {
            RS.Scale(2); // as a TLDialog does at 96 dpi: DropUp exists from then on
        }

        /// <summary>
        /// Returns a point in the dialog where a row's child can be tapped. The test uses child 0
        /// as the check box, 1 as the up button and 2 as the down button.
        /// </summary>
        static Point InDialog(TLDialog d, TLHorizontalPanel row, int control)
        {
            return UI.At(d.MainPanel, row.Controls[control]).Value;
        }

        [Fact]
        public void OrderListDialog_MovesRowsAndReportsCheckedTextsInOrder()
        {
            OrderListDialog d = new OrderListDialog();
            d.Add("A", true);
            d.Add("B", false);
            d.Add("C", true);
            d.Show();
            Application.DoEvents();
            // The rows are held as objects so they can still be followed after the moves reorder
            // MainPanel.Controls.
            TLHorizontalPanel a = (TLHorizontalPanel)d.MainPanel.Controls[0];
            TLHorizontalPanel c = (TLHorizontalPanel)d.MainPanel.Controls[2];
            // Value lists the checked texts in row order, joined by commas; B is unchecked, so it
            // is left out.
            Assert.Equal("A,C", d.Value);

            UI.Tap(d, InDialog(d, c, 1));      // C up: A C B
            UI.Tap(d, InDialog(d, a, 2));      // A down: C A B
            Assert.Equal("C,A", d.Value);
            UI.Tap(d, InDialog(d, c, 1));      // the first row stays put
            UI.Tap(d, InDialog(d, (TLHorizontalPanel)d.MainPanel.Controls[2], 2)); // so does the last
            // Neither of the two taps above changed anything, so the order is still C, A, B.
            Assert.Equal(new[] { c, a }, new[] { d.MainPanel.Controls[0], d.MainPanel.Controls[1] });
            // Rows are laid out again in their new order.
            Assert.True(c.Bottom <= a.Top);

            TLCheckBox box = (TLCheckBox)a.Controls[0];
            // Controls[1] of a check box is its image button, which is the spot a tap must hit.
            UI.Tap(d, UI.At(d.MainPanel, box.Controls[1]).Value); // uncheck A
            Assert.Equal("C", d.Value);
            d.Close();
        }

        [Fact]
        public void CheckBox_ClickFlipsValueAndImage()
        {
            TLCheckBox box = new TLCheckBox();
            box.Width = 200;
            TLButton image = (TLButton)box.Controls[1];
            Point p = UI.At(box, image).Value;
            // This is read before any tap, so the Assert.Same below shows that the very same
            // bitmap instance comes back.
            Bitmap off = RS.CheckBox_Off;

            Tap(box, p);
            Assert.Equal("True", box.Value);
            Assert.Same(RS.CheckBox_On, image.Picture);
            Tap(box, p);
            Assert.Equal("False", box.Value);
            Assert.Same(off, image.Picture);
        }

        /// <summary>
        /// Imitates a finger press without a form or message loop: down, click, then up, all at one
        /// point.
        /// </summary>
        static void Tap(TLControl c, Point p)
        {
            c.MouseDown(p); c.Click(p); c.MouseUp(p);
        }

        [Fact]
        public void ComboBox_OpensOnHeaderAndTakesTheClickedItem()
        {
            TLComboBox combo = new TLComboBox();
            combo.Width = 200;
            combo.Y = 50;
            combo.PaddingY = 5;
            foreach (string s in new[] { "zero", "one" })
            {
                TLLabel l = new TLLabel();
                l.Text = "item " + s;
                l.Value = s;
                l.Name = s + "-name";
                combo.Add(l);
            }
            combo.Value = "zero";
            int closed = combo.Height;
            Assert.False(combo.Controls[0].Visible);

            // Opening the list stacks each item under the header, which is EmptyButton tall, with
            // PaddingY 5 above the first item and below the last.
            Tap(combo, new Point(100, combo.Y + 2));          // header
            Assert.True(combo.Controls[1].Visible);
            Assert.Equal(RS.EmptyButton.Height + 5, combo.Controls[0].Y);
            Assert.Equal(combo.Controls[0].Bottom, combo.Controls[1].Y);
            Assert.Equal(combo.Controls[1].Bottom + 5, combo.Height);

            Tap(combo, UI.At(combo, combo.Controls[1]).Value);
            Assert.Equal("one", combo.Value);
            // Picking an item also takes over that item's Name, and closing the list brings the
            // height back.
            Assert.Equal("one-name", combo.Name);
            Assert.False(combo.Controls[1].Visible);
            Assert.Equal(closed, combo.Height);

            Tap(combo, new Point(100, combo.Bottom + 10));    // below the header: stays closed
            Assert.False(combo.Controls[1].Visible);
        }

        [Fact]
        public void DropDownPanel_ShowsChildrenOnlyWhenOpenStackedUnderItsHeader()
        {
            TLDropDownPanel panel = new TLDropDownPanel();
            panel.Width = 200;
            panel.PaddingY = 4;
            panel.MarginY = 2;
            panel.Text = "Section";
            TLLabel first = new TLLabel();
            first.Text = "first";
            TLNumber second = new TLNumber();
            panel.Add(first);
            panel.Add(second);
            int header = panel.Height;
            Assert.False(first.Visible);

            Tap(panel, new Point(10, 2));
            Assert.True(first.Visible && second.Visible);
            // In the open layout, PaddingY 4 lies under the header and MarginY 2 between children,
            // and both follow the last child. So a second child ending at 100 makes the panel 106
            // tall.
            Assert.True(first.Y >= header + 4);
            Assert.Equal(first.Bottom + 2, second.Y);
            Assert.Equal(second.Bottom + 2 + 4, panel.Height);

            Tap(panel, new Point(10, 2));
            Assert.False(first.Visible || second.Visible);
            Assert.True(panel.Height <= header);

            // The toggle button alone, where the label does not cover it, toggles once too.
            TLControl button = panel.Controls[0];
            // This point is one pixel in from the button's left edge and outside the label, so it
            // tests the button's own click.
            Point edge = new Point(button.X + 1, button.Y);
            Assert.False(panel.Controls[1].Contains(edge));
            Tap(panel, edge);
            Assert.True(first.Visible);
            Tap(panel, edge);
            Assert.False(first.Visible);
        }

        [Fact]
        public void Number_DragStaysWithinMinAndMaxInWholeNumbersAndKeepsTheMove()
        {
            TLNumber n = new TLNumber();
            n.Min = 2; n.Max = 10;
            n.Width = 200;
            n.Value = "3";
            // MouseMove reports whether it took the move; without a press it takes none.
            Assert.False(n.MouseMove(new Point(100, 5)));   // not pressed: no change, no claim
            Assert.Equal("3", n.Value);

            n.MouseDown(new Point(100, 5));
            // Width 200 maps onto the range 2..10: x = 100 is half way across, and half way from 2
            // to 10 is 6. Points past either end clamp to Min or Max.
            Assert.True(n.MouseMove(new Point(100, 5)));
            Assert.Equal("6", n.Value);
            n.MouseMove(new Point(-50, 5));
            Assert.Equal("2", n.Value);
            n.MouseMove(new Point(500, 5));
            Assert.Equal("10", n.Value);
            n.MouseMove(new Point(73, 5));
            // Values are whole numbers, so parsing the text and printing it again gives the same
            // text.
            Assert.Equal(n.Value, int.Parse(n.Value).ToString());
            n.MouseUp(new Point(73, 5));
        }

        [Fact]
        public void Kinetic_KeepsThePanelInsideItsContainer()
        {
            TLControl panel = new TLControl();
            panel.Width = 100;
            panel.Height = 500;
            Kinetic k = new Kinetic(panel, new Rectangle(0, 0, 100, 200));

            // Dragging 50 pixels up moves the 500-tall panel up by 50. Its Y may range from 200 -
            // 500 = -300, where its bottom meets the container's bottom, up to 0.
            panel.MouseDown(new Point(10, 150));
            panel.MouseMove(new Point(10, 100));
            Assert.Equal(-50, panel.Y);
            panel.MouseMove(new Point(10, -1000));
            Assert.Equal(200 - 500, panel.Y);
            panel.MouseMove(new Point(10, 2000));
            Assert.Equal(0, panel.Y);
            panel.MouseUp(new Point(10, 2000));

            // With height 250, the lowest allowed Y is 200 - 250 = -50, so Y moves from -300 to
            // -50. In a 400-tall container the content fits, and Y returns to 0.
            panel.Y = -300;
            panel.Height = 250;                      // shorter content pulls the panel back
            Assert.Equal(-50, panel.Y);
            k.Container = new Rectangle(0, 0, 100, 400);
            Assert.Equal(0, panel.Y);
            k.Dispose();
        }

        [Fact]
        public void Label_GrowsWhenItsTextNeedsMoreLines()
        {
            TLLabel l = new TLLabel();
            l.Text = "word word word word word word word word word word word word";
            l.Width = 1000;
            int one = l.Height;
            Assert.True(one > 0);
            l.Width = 100;
            // At width 100 the twelve words need at least three lines. PaddingY 5 adds 5 above and
            // 5 below a single line, so 10 in all.
            Assert.True(l.Height >= 3 * one);
            l.PaddingY = 5;
            l.Text = "word";
            Assert.Equal(one + 10, l.Height);
        }
    }
}
