/*
 * Drives the kinetic scrollers with synthetic mouse events on a panel three times the size of a
 * 100x100 form, then pumps the message loop so that the scroller's timer can move it. The tests
 * check that a released drag keeps gliding while slowing down, and stops at the far edge. They
 * also check that a panel pulled past its start returns to zero, and that the tuning setters
 * reject out-of-range values.
 */
using System;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;
using GALROVIA.Controls.Kinetics;
using Xunit;

[Collection("Windows Forms")]
public class SmoothScrollTests
{
    /// <summary>
    /// A panel whose mouse is driven by the test, in the panel's own coordinates as a real mouse.
    /// </summary>
    private class DraggedPanel : Panel
    {
        public bool Vertical;

        /// <summary>
        /// Mouse coordinates are relative to the panel, so a root position is converted by
        /// subtracting the panel's current offset. As the panel follows the drag, the same root
        /// position maps to a changing local point.
        /// </summary>
        private Point At(int along)
        {
            return Vertical ? new Point(10, along - Top) : new Point(along - Left, 10);
        }

        /// <summary>
        /// Presses the left button at root position from, moves it in steps to to, and releases it.
        /// </summary>
        public void Drag(int from, int to, int step)
        {
            OnMouseDown(new MouseEventArgs(MouseButtons.Left, 1, At(from).X, At(from).Y, 0));
            // The loop runs in either direction because the end test flips with the sign of step.
            // With step -20 from 80 to 40, it moves to 60 and then 40.
            for (int along = from + step; step > 0 ? along <= to : along >= to; along += step)
                OnMouseMove(new MouseEventArgs(MouseButtons.Left, 0, At(along).X, At(along).Y, 0));
            // After this release the panel keeps moving on its own, as the tests below check.
            OnMouseUp(new MouseEventArgs(MouseButtons.Left, 1, At(to).X, At(to).Y, 0));
        }

        public int Offset
        {
            get { return Vertical ? Top : Left; }
        }
    }

    private static DraggedPanel Scrolled(Form root, bool vertical)
    {
        root.ClientSize = new Size(100, 100);
        DraggedPanel panel = new DraggedPanel();
        panel.Vertical = vertical;
        panel.Size = vertical ? new Size(100, 300) : new Size(300, 100);
        root.Controls.Add(panel);
        if (vertical)
            new SmoothScroll.VerticalScroller(panel, root);
        else
            new SmoothScroll.HorizontalScroller(panel, root);
        root.Show();
        return panel;
    }

    /// <summary>
    /// Lets the scroller's timer tick for the given time.
    /// </summary>
    private static void Run(int milliseconds)
    {
        // DoEvents lets the form's timer ticks run on this thread, and the short sleep keeps the
        // loop from spinning.
        DateTime end = DateTime.Now.AddMilliseconds(milliseconds);
        while (DateTime.Now < end)
        {
            Application.DoEvents();
            Thread.Sleep(5);
        }
    }

    /// <summary>
    /// Lets the timer tick until the panel moves, and gives the move.
    /// </summary>
    private static int NextMove(DraggedPanel panel)
    {
        // Waits at most one second, so a panel that has stopped gives 0 instead of hanging.
        int before = panel.Offset;
        DateTime end = DateTime.Now.AddSeconds(1);
        while (panel.Offset == before && DateTime.Now < end)
        {
            Application.DoEvents();
            Thread.Sleep(5);
        }
        return panel.Offset - before;
    }

    [Theory]
    [InlineData(true)]
    [InlineData(false)]
    public void ReleasedPanelGlidesSlowsAndRestsAtTheFarEdge(bool vertical)
    {
        using (Form root = new Form())
        {
            DraggedPanel panel = Scrolled(root, vertical);

            // The far edge is where the panel's end meets the form's, 100 - 300 = -200.
            int edge = (vertical ? root.ClientSize.Height : root.ClientSize.Width) - 300;

            // Dragging from 80 to 40 moves the panel by -40 at once. The moves that follow are
            // negative and shrinking, so the second is closer to zero than the first.
            panel.Drag(80, 40, -20);
            Assert.Equal(-40, panel.Offset);
            int first = NextMove(panel);
            int second = NextMove(panel);
            Assert.True(second < 0 && second > first, first + " then " + second);
            // After three seconds of ticks, the glide must have ended clamped at -200 rather than
            // beyond it.
            Run(3000);

            Assert.Equal(edge, panel.Offset);
        }
    }

    [Theory]
    [InlineData(true)]
    [InlineData(false)]
    public void PanelDraggedPastTheNearEdgeSnapsBackToZero(bool vertical)
    {
        using (Form root = new Form())
        {
            DraggedPanel panel = Scrolled(root, vertical);

            // Dragging from 20 to 60 pulls the panel 40 pixels past its start, and the snap-back
            // must bring it to 0 within two seconds.
            panel.Drag(20, 60, 10);
            Assert.Equal(40, panel.Offset);
            Run(2000);

            Assert.Equal(0, panel.Offset);
        }
    }

    [Fact]
    public void SettersRefuseValuesOutOfRange()
    {
        using (Panel panel = new Panel())
        using (Panel root = new Panel())
        {
            root.Controls.Add(panel);
            // No form is shown here. DragDistanceFactor and MaxVelocity accept 1 but not 0.9.
            // Across the two scrollers, DeAccelerationFactor and SnapBackFactor accept 0.5 but
            // refuse both 0 and 1.
            SmoothScroll.VerticalScroller vertical = new SmoothScroll.VerticalScroller(panel, root);
            SmoothScroll.HorizontalScroller horizontal = new SmoothScroll.HorizontalScroller(panel, root);

            vertical.DragDistanceFactor = 1f;
            vertical.MaxVelocity = 1f;
            vertical.DeAccelerationFactor = 0.5f;
            vertical.SnapBackFactor = 0.5f;
            Assert.Throws<ArgumentException>(() => vertical.DragDistanceFactor = 0.9f);
            Assert.Throws<ArgumentException>(() => vertical.MaxVelocity = 0.9f);
            Assert.Throws<ArgumentException>(() => vertical.DeAccelerationFactor = 1f);
            Assert.Throws<ArgumentException>(() => vertical.SnapBackFactor = 0f);
            Assert.Throws<ArgumentException>(() => horizontal.DragDistanceFactor = 0.9f);
            Assert.Throws<ArgumentException>(() => horizontal.MaxVelocity = 0.9f);
            Assert.Throws<ArgumentException>(() => horizontal.DeAccelerationFactor = 0f);
            Assert.Throws<ArgumentException>(() => horizontal.SnapBackFactor = 1f);
        }
    }
}
