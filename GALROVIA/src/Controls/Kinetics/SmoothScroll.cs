using System;
using System.Windows.Forms;
using System.Drawing;

namespace GALROVIA.Controls.Kinetics
{
    /// <summary>
    /// Holds two independent scrollers. Each moves a child control inside a root control by
    /// changing its position, driven by a timer that ticks every 50 ms.
    /// </summary>
    public class SmoothScroll
    {

        /// <summary>
        /// Moves _ctl by changing its Top. The resting position is Top 0, with the top edge aligned
        /// to the root. Content taller than the root's client area may go negative until its bottom
        /// meets the root's bottom.
        /// </summary>
        public class VerticalScroller
        {
            private Point previousPoint = new Point();
            private int draggedDistance = 0;
            private Control _ctl;
            private Control _root;
            private float velocity = 0;
            private bool mouseIsDown = false;
            private Timer t= new Timer();

            #region Configuration Properties

            /// <summary>
            /// This factor is multiplied by the mouse drag distance to determine
            /// an apppropriate mouse scrolls  the object based on mouse movement on mouse up,
            /// before deaccelerating. For a slow moving mouse, the scroll will not occur.
            /// Default value is 50.0f.
            /// </summary>
            public float DragDistanceFactor
            {
                set
                {
                    if (value < 1f)
                        throw new ArgumentException("DragDistanceFactor must be greater than or equal to 1.0", "value");
                    dragDistanceFactor = value;
                }
            }

            /// <summary>
            /// Each time the timer ticks, the velocity is used in calculating 
            /// the distance to scroll. A higher velocity results in large amounts of
            /// scroll. The maximum velocity cap at aesthetically pleasing value prevents
            /// the scroll from traveling too fast. Default value set to 9000.0f.
            /// </summary>
            public float MaxVelocity
            {
                set
                {
                    if (value < 1f)
                        throw new ArgumentException("MaxVelocity must be greater than or equal to 1.0", "value");
                    maxVelocity = value;
                }
            }

            /// <summary>
            /// After each timer tick, the velocity is deaccelerated using this factor.
            /// Default value is 0.9f
            /// </summary>
            public float DeAccelerationFactor
            {
                set
                {
                    // The range is exclusive: at 1 the glide would never slow, and at 0 it would
                    // stop at once. Any value in range shrinks velocity each tick and keeps its
                    // sign.
                    if (value <= 0 || value >= 1)
                        throw new ArgumentException("DeaccelerationFactor must fall within exclusive range 0.0 < value < 1.0", "value");
                    deaccelerationFactor = value;
                }
            }

            /// <summary>
            /// The factor is used to create a friction that reduces the rate
            /// of outward movement of the target object when the object is 
            /// dragged outwards. This also governs the rate of return when the
            /// object is dragged away from the edge and finally released.
            /// Default value is 0.2f
            /// </summary>
            public float SnapBackFactor
            {
                set
                {
                    // Below 1, a snap-back step can never exceed the remaining gap, so the control
                    // never overshoots the edge.
                    if (value <= 0 || value >= 1)
                        throw new ArgumentException("SnapBackFactor must fall within exclusive range 0.0 < value < 1.0", "value");
                    snapBackFactor = value;
                }
            }

            private float dragDistanceFactor = 50f;
            private float maxVelocity = 9000f;
            private float deaccelerationFactor = 0.9f;
            private float snapBackFactor = 0.2f;

            #endregion

            /// <summary>
            /// Creates a new VerticalScroller for the specified control.
            /// </summary>
            /// <param name="control">The control to which vertical scrolling effect
            /// is to be applied</param>
            /// <param name="root">The parent control of the container that would
            /// handle mouse scroller events afterwards</param>
            public VerticalScroller(Control control, Control root)
            {
                // The timer runs continuously, even when nothing moves, until the control is
                // disposed. Animate also reads this interval as the time step that turns velocity
                // into pixels.
                t.Interval = 50;
                t.Enabled = true;
                t.Tick += new EventHandler(t_Tick);

                // Resetting the location makes the origin the resting point that Animate snaps
                // back to.
                _ctl = control; _ctl.Location = new Point(0, 0);
                _ctl.MouseDown += new MouseEventHandler(_ctl_MouseDown);
                _ctl.MouseMove += new MouseEventHandler(_ctl_MouseMove);
                _ctl.MouseUp += new MouseEventHandler(_ctl_MouseUp);
                _ctl.Disposed += delegate { t.Dispose(); };
                _root = root;
            }

            void _ctl_MouseUp(object sender, MouseEventArgs e)
            {
                // draggedDistance holds only the last MouseMove delta, so the release speed comes
                // from the final step alone. Example: 12 px × 50 = 600, clamped to ±9000.
                velocity = Math.Min(Math.Max(dragDistanceFactor * draggedDistance,
                    -maxVelocity), maxVelocity);
                // Cleared so the next release with no movement gives no glide.
                draggedDistance = 0;
                Animate();
                mouseIsDown = false;
            }

            void _ctl_MouseMove(object sender, MouseEventArgs e)
            {
                if (e.Button == MouseButtons.Left)
                {
                    // Uses root-relative coordinates because _ctl moves under the pointer. A
                    // position relative to _ctl would shift with every scroll.
                    Point currentPoint = GetAbsolute(new Point(e.X, e.Y), _ctl, _root);
                    int distance = currentPoint.Y - previousPoint.Y;
                    draggedDistance = distance;
                    Scroll(distance);
                    previousPoint = currentPoint;
                }
            }

            /// <summary>
            /// mouseIsDown is set for any button and halts the glide, but previousPoint is taken
            /// only for the left button.
            /// </summary>
            void _ctl_MouseDown(object sender, MouseEventArgs e)
            {
                mouseIsDown = true;
                if (e.Button == MouseButtons.Left)
                {
                    previousPoint = GetAbsolute(new Point(e.X, e.Y), _ctl, _root);
                }
            }

            void t_Tick(object sender, EventArgs e)
            {
                Animate();
            }

            private void Animate()
            {
                if (!mouseIsDown)
                {
                    // Example with defaults: 600 becomes 540, and the move is 0.05 × 540 = 27 px.
                    // Once |velocity| drops below 20, moves under one pixel are skipped, though
                    // velocity keeps shrinking.
                    velocity = deaccelerationFactor * velocity;
                    float changeInSeconds = (t.Interval / 1000f);
                    float move = changeInSeconds * velocity;
                    if (Math.Abs(move) >= 1)
                    {
                        // The cast truncates toward zero.
                        Scroll((int)move);
                    }
                    // While the control is past an edge, the glide is cancelled and each tick
                    // closes a fraction of the gap.
                    if (_ctl.Top != 0)
                    {
                        if (_ctl.Top > 0)
                        {
                            velocity = 0;
                            // Example: Top 30 moves up by 6. Max(1, …) keeps the last pixels
                            // moving. Without it, Top 4 gives (int)0.8 = 0 and the control would
                            // stay off the edge.
                            Scroll(-Math.Max(1, (int)(snapBackFactor * _ctl.Top)));
                        }
                        else
                        {
                            // Taller content comes to rest with its bottom at the root's bottom.
                            // Shorter content is pulled back to Top 0.
                            if (_ctl.Height > _root.ClientSize.Height)
                            {
                                int bottom = _ctl.Top + _ctl.Height;
                                if (bottom < _root.ClientSize.Height)
                                {
                                    velocity = 0;
                                    Scroll(Math.Max(1, (int)(snapBackFactor * (_root.ClientSize.Height - bottom))));
                                }
                            }
                            else
                            {
                                velocity = 0;
                                // Top is negative here, so -(int)(snapBackFactor * Top) is a
                                // positive step toward 0.
                                Scroll(Math.Max(1, -(int)(snapBackFactor * _ctl.Top)));
                            }
                        }
                    }
                }
            }

            private void Scroll(int offset)
            {
                if (_ctl != null)
                    _ctl.Top += offset;
            }

            /// <summary>
            /// Adds the Left/Top of each control from sourceControl up to, but not including,
            /// rootControl, giving a point relative to rootControl. rootControl must be an
            /// ancestor. Otherwise the walk reaches a null Parent and c.Left throws
            /// NullReferenceException.
            /// </summary>
            private Point GetAbsolute(Point point, Control sourceControl,
                Control rootControl)
            {
                Point absolutePoint = new Point();
                for (Control c = sourceControl; c != rootControl;
                    c = c.Parent)
                {
                    absolutePoint.Offset(c.Left, c.Top);
                }
                absolutePoint.Offset(point.X, point.Y);
                return absolutePoint;
            }
        }

        /// <summary>
        /// Same behaviour as VerticalScroller along the X axis, using Left and Width in place of
        /// Top and Height.
        /// </summary>
        public class HorizontalScroller
        {
            private Point previousPoint = new Point();
            private int draggedDistance = 0;
            private Control _ctl;
            private Control _root;
            private float velocity = 0;
            private bool mouseIsDown = false;
            private Timer t = new Timer();

            #region Configuration Properties

            /// <summary>
            /// This factor is multiplied by the mouse drag distance to determine
            /// an apppropriate mouse scrolls  the object based on mouse movement on mouse up,
            /// before deaccelerating. For a slow moving mouse, the scroll will not occur.
            /// Default value is 50.0f.
            /// </summary>
            public float DragDistanceFactor
            {
                set
                {
                    if (value < 1f)
                        throw new ArgumentException("DragDistanceFactor must be greater than or equal to 1.0", "value");
                    dragDistanceFactor = value;
                }
            }

            /// <summary>
            /// Each time the timer ticks, the velocity is used in calculating 
            /// the distance to scroll. A higher velocity results in large amounts of
            /// scroll. The maximum velocity cap at aesthetically pleasing value prevents
            /// the scroll from traveling too fast. Default value set to 9000.0f.
            /// </summary>
            public float MaxVelocity
            {
                set
                {
                    if (value < 1f)
                        throw new ArgumentException("MaxVelocity must be greater than or equal to 1.0", "value");
                    maxVelocity = value;
                }
            }

            /// <summary>
            /// After each timer tick, the velocity is deaccelerated using this factor.
            /// Default value is 0.9f
            /// </summary>
            public float DeAccelerationFactor
            {
                set
                {
                    // The range is exclusive: at 1 the glide would never slow, and at 0 it would
                    // stop at once.
                    if (value <= 0 || value >= 1)
                        throw new ArgumentException("DeaccelerationFactor must fall within exclusive range 0.0 < value < 1.0", "value");
                    deaccelerationFactor = value;
                }
            }

            /// <summary>
            /// The factor is used to create a friction that reduces the rate
            /// of outward movement of the target object when the object is 
            /// dragged outwards. This also governs the rate of return when the
            /// object is dragged away from the edge and finally released.
            /// Default value is 0.2f
            /// </summary>
            public float SnapBackFactor
            {
                set
                {
                    // Below 1, a snap-back step can never exceed the remaining gap, so the control
                    // never overshoots.
                    if (value <= 0 || value >= 1)
                        throw new ArgumentException("SnapBackFactor must fall within exclusive range 0.0 < value < 1.0", "value");
                    snapBackFactor = value;
                }
            }

            private float dragDistanceFactor = 50f;
            private float maxVelocity = 9000f;
            private float deaccelerationFactor = 0.9f;
            private float snapBackFactor = 0.2f;

            #endregion

            /// <summary>
            /// Creates a new HorizontalScroller for the specified control.
            /// </summary>
            /// <param name="control">The control to which Horizontal scrolling effect
            /// is to be applied</param>
            /// <param name="root">The parent control of the container that would
            /// handle mouse scroller events afterwards</param>
            public HorizontalScroller(Control control, Control root)
            {
                t.Interval = 50;
                t.Enabled = true;
                t.Tick += new EventHandler(t_Tick);

                _ctl = control; _ctl.Location = new Point(0, 0);
                _ctl.MouseDown += new MouseEventHandler(_ctl_MouseDown);
                _ctl.MouseMove += new MouseEventHandler(_ctl_MouseMove);
                _ctl.MouseUp += new MouseEventHandler(_ctl_MouseUp);
                _ctl.Disposed += delegate { t.Dispose(); };
                _root = root;
            }

            void _ctl_MouseUp(object sender, MouseEventArgs e)
            {
                // Only the last MouseMove delta counts here. Example: 12 px × 50 = 600, clamped to
                // ±9000.
                velocity = Math.Min(Math.Max(dragDistanceFactor * draggedDistance,
                    -maxVelocity), maxVelocity);
                draggedDistance = 0;
                Animate();
                mouseIsDown = false;
            }

            void _ctl_MouseMove(object sender, MouseEventArgs e)
            {
                if (e.Button == MouseButtons.Left)
                {
                    // Root-relative, because _ctl moves under the pointer while it is dragged.
                    Point currentPoint = GetAbsolute(new Point(e.X, e.Y), _ctl, _root);
                    int distance = currentPoint.X - previousPoint.X;
                    draggedDistance = distance;
                    Scroll(distance);
                    previousPoint = currentPoint;
                }
            }

            void _ctl_MouseDown(object sender, MouseEventArgs e)
            {
                mouseIsDown = true;
                if (e.Button == MouseButtons.Left)
                {
                    previousPoint = GetAbsolute(new Point(e.X, e.Y), _ctl, _root);
                }
            }

            void t_Tick(object sender, EventArgs e)
            {
                Animate();
            }

            private void Animate()
            {
                if (!mouseIsDown)
                {
                    // Example with defaults: 600 becomes 540, moving 27 px. Moves under one pixel
                    // are skipped.
                    velocity = deaccelerationFactor * velocity;
                    float changeInSeconds = (t.Interval / 1000f);
                    float move = changeInSeconds * velocity;
                    if (Math.Abs(move) >= 1)
                    {
                        Scroll((int)move);
                    }
                    // While the control is past an edge, the glide is cancelled and each tick
                    // closes a fraction of the gap.
                    if (_ctl.Left != 0)
                    {
                        if (_ctl.Left > 0)
                        {
                            velocity = 0;
                            // Max(1, …) keeps the last pixels moving so Left reaches exactly 0.
                            Scroll(-Math.Max(1, (int)(snapBackFactor * _ctl.Left)));
                        }
                        else
                        {
                            // Wider content comes to rest with its right edge at the root's right.
                            // Narrower content returns to Left 0.
                            if (_ctl.Width > _root.ClientSize.Width)
                            {
                                int right = _ctl.Left + _ctl.Width;
                                if (right < _root.ClientSize.Width)
                                {
                                    velocity = 0;
                                    Scroll(Math.Max(1, (int)(snapBackFactor * (_root.ClientSize.Width - right))));
                                }
                            }
                            else
                            {
                                velocity = 0;
                                Scroll(Math.Max(1, -(int)(snapBackFactor * _ctl.Left)));
                            }
                        }
                    }
                }
            }

            private void Scroll(int offset)
            {
                if (_ctl != null)
                    _ctl.Left += offset;
            }

            /// <summary>
            /// rootControl must be an ancestor of sourceControl, or the walk reaches a null Parent
            /// and throws.
            /// </summary>
            private Point GetAbsolute(Point point, Control sourceControl,
                Control rootControl)
            {
                Point absolutePoint = new Point();
                for (Control c = sourceControl; c != rootControl;
                    c = c.Parent)
                {
                    absolutePoint.Offset(c.Left, c.Top);
                }
                absolutePoint.Offset(point.X, point.Y);
                return absolutePoint;
            }
        }

    }
}
